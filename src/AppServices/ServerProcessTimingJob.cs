/*
 * Calls the event processor over and over on a background task, passing null arguments and
 * ignoring the returned string.
 */
using System;
using System.Threading;

namespace VBECS.Services.Common.AppServices
{
    public class ServerProcessTimingJob : ServerProcessBaseAsync
    {
        public ServerProcessTimingJob(string name, IEventProcessor eventProcessor)
        {
            Name = name;
            EventProcessor = eventProcessor;
        }

        protected override void do_start(CancellationToken token)
        {
            while (true)
            {
                // The token is checked only here, so disposal waits for the current Process call
                // and the spin after it to finish.
                if (token.IsCancellationRequested)
                {
                    Console.WriteLine(@"Canceled while running.");
                    token.ThrowIfCancellationRequested();
                }
                EventProcessor.Process(null);
                Thread.SpinWait(500000000);
            }
        }
    }
}

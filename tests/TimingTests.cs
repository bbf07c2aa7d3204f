/*
 * Exercises the timing classes. SynchronousServer must raise TimeoutElapsed and stop promptly, and
 * ServerProcessTimingJob must call its processor with null arguments until disposed. Failures in
 * handlers or processors must reach the caller. Waits on reset events are capped at five seconds,
 * so a broken timer fails the test rather than hanging it.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using VBECS.Services.Common.AppServices;
using VBECS.Services.Common.Timing;
using Xunit;

namespace VBECS.Services.Common.Tests
{
    public class TimingTests
    {
        /// <summary>
        /// Adapts a lambda to IEventProcessor so each test can record or throw from Process.
        /// </summary>
        private class DelegateEventProcessor(Func<string[], string> process) : IEventProcessor
        {
            public string Process(string[] args) => process(args);
        }

        [Fact]
        public void synchronous_server_raises_timeout_elapsed_and_stops_promptly()
        {
            var server = new SynchronousServer(1);
            var elapsed = new ManualResetEventSlim();
            server.TimeoutElapsed += (sender, e) => elapsed.Set();
            server.Start();

            Assert.True(elapsed.Wait(5000));
            var watch = Stopwatch.StartNew();
            server.Stop();
            // Stop is expected to return within 900 ms.
            Assert.True(watch.ElapsedMilliseconds < 900);
        }

        [Fact]
        public void timing_job_processes_with_null_until_disposed()
        {
            var calls = new ConcurrentQueue<string[]>();
            var called = new ManualResetEventSlim();
            var job = new ServerProcessTimingJob("job", new DelegateEventProcessor(args =>
            {
                calls.Enqueue(args);
                called.Set();
                return null;
            }));
            job.Start();

            Assert.True(called.Wait(5000));
            job.Dispose();
            // Counted after Dispose and again 200 ms later, so any call made after Dispose fails
            // the test.
            var count = calls.Count;
            Thread.Sleep(200);
            Assert.Equal(count, calls.Count);
            // Every call is expected to have received null as its arguments.
            Assert.All(calls, Assert.Null);
        }

        [Fact]
        public void faults_reach_the_caller()
        {
            var server = new SynchronousServer(1);
            var fatal = new ManualResetEventSlim();
            Exception reported = null;
            // Throws on every timeout; the server is expected to report that exception, message
            // intact, through FatalErrorOccured.
            server.TimeoutElapsed += (sender, e) => throw new InvalidOperationException("handler");
            server.FatalErrorOccured += (sender, e) =>
            {
                reported = e.Exception;
                fatal.Set();
            };
            server.Start();
            Assert.True(fatal.Wait(5000));
            Assert.Equal("handler", reported.Message);

            var stopping = new SynchronousServer(1);
            var entered = new ManualResetEventSlim();
            stopping.TimeoutElapsed += (sender, e) =>
            {
                entered.Set();
                Thread.Sleep(300);
                throw new InvalidOperationException("while stopping");
            };
            stopping.Start();
            Assert.True(entered.Wait(5000));
            // Called while the handler still sleeps before throwing; the test only requires that
            // Stop returns and nothing is thrown on this thread.
            stopping.Stop();

            var processed = new ManualResetEventSlim();
            var job = new ServerProcessTimingJob("failing", new DelegateEventProcessor(args =>
            {
                processed.Set();
                throw new InvalidOperationException("process");
            }));
            job.Start();
            Assert.True(processed.Wait(5000));
            // The processor's exception is not thrown where it happens; Dispose throws it as the
            // inner exception of an AggregateException.
            var error = Assert.Throws<AggregateException>(() => job.Dispose());
            Assert.Equal("process", error.InnerException.Message);
        }
    }
}

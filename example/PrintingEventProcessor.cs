/*
 * Writes the current time each time the timing job hands it an event, and returns null as its
 * result.
 */
using System;
using VBECS.Services.Common.AppServices;

namespace Example
{
    public class PrintingEventProcessor : IEventProcessor
    {
        public string Process(string[] args)
        {
            Console.WriteLine($"Timing job processed an event at {DateTime.Now:T}");
            return null;
        }
    }
}

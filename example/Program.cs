/*
 * Console demo that starts the configured interface server and prints four HL7 parameters. It then
 * runs a timer that prints on each timeout and a timing job whose processor prints the time, until
 * Enter is pressed.
 */
using System;
using Example;
using VBECS.Services.Common;
using VBECS.Services.Common.AppServices;
using VBECS.Services.Common.Timing;

var context = GlobalContext.Instance();
Console.WriteLine($"{context.ServiceProperties.Name}: {context.ServiceProperties.Description}");
context.Server.Start();

Console.WriteLine($"VBECS_EmailAlertAddress = {Hl7ServerParameterNames.VBECS_EmailAlertAddress}");
Console.WriteLine($"VBECS_AckTimeout = {Hl7ServerParameterNames.VBECS_AckTimeout}");
Console.WriteLine($"VBECS_ReTransmitAttempts = {Hl7ServerParameterNames.VBECS_ReTransmitAttempts}");
Console.WriteLine($"VBECS_EndPoint = {Hl7ServerParameterNames.VBECS_EndPoint}");

var timer = new SynchronousServer(2);
timer.TimeoutElapsed += (sender, e) => Console.WriteLine($"Timeout elapsed at {DateTime.Now:T}");
timer.Start();
var job = new ServerProcessTimingJob("Example timing job", new PrintingEventProcessor());
job.Start();

Console.WriteLine("Press Enter to stop.");
Console.ReadLine();
// Shutdown stops the interface server, then the timer, then disposes the job; the timing tests
// expect Dispose to rethrow a processor failure as AggregateException.
context.Server.Stop();
timer.Stop();
job.Dispose();

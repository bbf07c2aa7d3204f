/*
 * Writes each log call to standard output as level, simple type name and message; Debug("x") on a
 * logger for TcpServer prints "DEBUG TcpServer: x".
 */
using System;

namespace gov.va.med.vbecs.Common.Log
{
    internal class ConsoleLogger : ILogger
    {
        private readonly string _typeName;

        public ConsoleLogger(Type type)
        {
            _typeName = type.Name;
        }

        public void Debug(string message) => write("DEBUG", message);

        public void Error(string message) => write("ERROR", message);

        private void write(string level, string message) => Console.WriteLine($"{level} {_typeName}: {message}");
    }
}

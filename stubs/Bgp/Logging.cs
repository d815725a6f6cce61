// Stand-in for Bgp logging, a Box library not held here.
using System;
using System.Diagnostics;

namespace Bgp
{
    public static class Logging
    {
        public enum LogLevel
        {
            Info,
            Error
        }

        public static void Log(string message)
        {
            Console.WriteLine(message);
        }

        public static void Error(string message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception, string source, LogLevel level, bool send)
        {
            Console.WriteLine($"{level}: {source}: {exception}");
        }

        public static string GetModuleAndMethodName()
        {
            var method = new StackFrame(1).GetMethod();
            return method.DeclaringType.Name + "." + method.Name;
        }
    }
}

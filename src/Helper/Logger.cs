/*
 * Thin static wrapper over a log4net logger; monitoringLogger must be assigned before any call,
 * because every method uses it directly and throws NullReferenceException while it is null.
 */
using log4net;
using System;

namespace Shared.Helper
{
    public class Logger
    {
        public static ILog monitoringLogger { get; set; }
        private static void DynamoDBLog(string data)
        {
        }
        public static void LogData(params string[] input)
        {
            // Joins the inputs with a comma and a space, so ("a", "b") logs "a, b".
            Info(string.Join(", ", input));
        }
        public static void Info(string message)
        {
            monitoringLogger.Info(message);
        }
        public static void Error(string message)
        {
            monitoringLogger.Error(message);
        }
        public static void Error(string message, Exception exception)
        {
            monitoringLogger.Error(message, exception);
        }
    }
}

using log4net;
using log4net.Appender;
using log4net.Config;
using Shared.Helper;
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using Xunit;

// The library keeps its settings and logger in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shared.Tests
{
    /// <summary>
    /// Sets the log4net logger the host would set, and keeps what the library logs.
    /// </summary>
    static class TestLog
    {
        static readonly MemoryAppender appender = new MemoryAppender();

        static TestLog()
        {
            BasicConfigurator.Configure(appender);
            Logger.monitoringLogger = LogManager.GetLogger("monitoring");
        }

        public static void Start() => appender.Clear();

        /// <summary>
        /// Runs the action with one appSettings value changed, then puts the old value back. Mono builds
        /// ConfigurationManager.AppSettings afresh on each read from the configuration it keeps, so the change
        /// goes there.
        /// </summary>
        public static void WithSetting(string key, string value, Action action)
        {
            var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var setting = ((Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system)).AppSettings.Settings[key];
            var old = setting.Value;
            setting.Value = value;
            try { action(); }
            finally { setting.Value = old; }
        }

        public static string Text => string.Join("\n", appender.GetEvents().Select(e => e.RenderedMessage + " " + e.ExceptionObject?.Message));
    }
}

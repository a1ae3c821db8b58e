using log4net;
using log4net.Appender;
using log4net.Config;
using Shared.Helper;
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web;
using Xunit;

// The library keeps its settings and logger in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shared.Tests
{
    /// <summary>
    /// The web host's part, done once: the log4net logger it sets on Logger.monitoringLogger, kept in memory
    /// here, and the hosted application path that "~/" redirects need under Mono.
    /// </summary>
    static class TestHost
    {
        static readonly MemoryAppender appender = new MemoryAppender();
        static readonly object configSystem;

        static TestHost()
        {
            BasicConfigurator.Configure(appender);
            Logger.monitoringLogger = LogManager.GetLogger("monitoring");
            // Mono's HttpRuntime, once started in a hosted domain, points ConfigurationManager at web.config
            // lookup; the tests keep reading their App.config.
            var field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            configSystem = field.GetValue(null);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            RuntimeHelpers.RunClassConstructor(typeof(HttpRuntime).TypeHandle);
            field.SetValue(null, configSystem);
        }

        public static void Start() => appender.Clear();

        /// <summary>
        /// Runs the action with one appSettings value changed, then puts the old value back. Mono builds
        /// ConfigurationManager.AppSettings afresh on each read from the configuration it keeps, so the change
        /// goes there.
        /// </summary>
        public static void WithSetting(string key, string value, Action action)
        {
            var configuration = (Configuration)configSystem.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(configSystem);
            var setting = configuration.AppSettings.Settings[key];
            var old = setting.Value;
            setting.Value = value;
            try { action(); }
            finally { setting.Value = old; }
        }

        public static string Text => string.Join("\n", appender.GetEvents().Select(e => e.RenderedMessage + " " + e.ExceptionObject?.Message));
    }
}

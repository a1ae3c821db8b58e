using log4net;
using log4net.Appender;
using log4net.Config;
using Shared.Helper;
using System.Linq;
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

        public static string Text => string.Join("\n", appender.GetEvents().Select(e => e.RenderedMessage + " " + e.ExceptionObject?.Message));
    }
}

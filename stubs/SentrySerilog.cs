// Stand-in for Sentry.Serilog, which the registry here does not serve: a Serilog sink that hands events
// and breadcrumbs to the real Sentry SDK, started with the options the plug-in sets.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    public class SentrySerilogOptions : SentryOptions
    {
        /// <summary>
        /// When unset, both levels stay Verbose here, so every entry goes out as an event and a
        /// breadcrumb. Sentry.Serilog defaults them to Information and Error.
        /// </summary>
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }

        public LogEventLevel MinimumEventLevel { get; set; }
    }
}

namespace Serilog
{
    public static class SentryLoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration sinkConfiguration, Action<SentrySerilogOptions> configure)
        {
            var options = new SentrySerilogOptions();
            configure(options);
            return sinkConfiguration.Sink(new SentrySink(options));
        }
    }

    internal sealed class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions options;
        private readonly IDisposable sdk;

        public SentrySink(SentrySerilogOptions options)
        {
            this.options = options;
            sdk = SentrySdk.Init(options);
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            if (logEvent.Level >= options.MinimumEventLevel)
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = ToLevel<SentryLevel>(logEvent.Level) });
            if (logEvent.Level >= options.MinimumBreadcrumbLevel)
                SentrySdk.AddBreadcrumb(message, level: ToLevel<BreadcrumbLevel>(logEvent.Level));
        }

        // Closing the SDK flushes what it has not sent yet.
        public void Dispose() => sdk.Dispose();

        // Serilog's Warning, Error and Fatal have the same names in Sentry's levels; below them stand Info and Debug.
        private static T ToLevel<T>(LogEventLevel level) => (T)Enum.Parse(typeof(T),
            level > LogEventLevel.Information ? level.ToString() : level == LogEventLevel.Information ? "Info" : "Debug");
    }
}

/*
 * Adds IikoSink() to Serilog's WriteTo chain, so a logger configuration can register the sink that
 * forwards events to the host log, optionally with a format provider.
 */
using System;
using Plugin.LogEventSinks;
using Serilog;

namespace Plugin.Extensions {
    public static class LoggerSinkConfigurationExtensions {
        public static LoggerConfiguration IikoSink(this Serilog.Configuration.LoggerSinkConfiguration
                                                             loggerConfiguration,
                                                             IFormatProvider formatProvider = null) {
            return loggerConfiguration.Sink(new IikoSink(formatProvider));
        }
    }
}

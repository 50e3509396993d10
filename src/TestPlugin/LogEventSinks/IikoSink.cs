/*
 * Forwards each Serilog event to the host's plugin log. It renders the message with the optional
 * format provider and maps the Serilog level to the host's Error, Info or Warn call.
 */
using System;
using Serilog.Core;
using Serilog.Events;
using Resto.Front.Api;

namespace Plugin.LogEventSinks {
    public class IikoSink : ILogEventSink {
        private readonly IFormatProvider _formatProvider;

        public IikoSink(IFormatProvider formatProvider) {
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent) {
            void PrintMessage()
            {
                var message = logEvent.RenderMessage(_formatProvider);
                // Errors keep their exception when one is attached. Information goes to Info, and
                // every other level, including Debug and Fatal, is written as a warning.
                if (logEvent.Level == LogEventLevel.Error)
                {
                    if (logEvent.Exception != null)
                    {
                        PluginContext.Log.Error(message, logEvent.Exception);
                        return;
                    }
                    PluginContext.Log.Error(message);
                    return;
                }
                
                if (logEvent.Level == LogEventLevel.Information)
                    PluginContext.Log.Info(message);
                else
                    PluginContext.Log.Warn(message);
            }

            PrintMessage();
        }
    }
}

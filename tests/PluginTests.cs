/*
 * Checks the plug-in against the host log. Each test sends console output to a buffer while it
 * runs, then asserts on the lines. One test covers a full start and stop, the other how IikoSink
 * turns Serilog events into levelled host lines.
 */
using System;
using System.IO;
using System.Linq;
using Plugin.Extensions;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    // One class, so that no two tests share the console (the host log) at once.
    public class PluginTests
    {
        private static string[] HostLog(Action action)
        {
            var log = new StringWriter();
            var console = Console.Out;
            // Output goes to the buffer only until finally restores the earlier writer, even if
            // the action throws.
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            // Empty entries are dropped, so the trailing newline adds no blank line.
            return log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void StartsAndStopsAsTheHostDoes()
        {
            var lines = HostLog(() => new EntryPoint().Dispose());

            Assert.Contains(lines, line => line.StartsWith("INFO ") && line.Contains("TestPlugin") && line.Contains("0.5.12"));
            // The stop message has to be the last line written.
            Assert.Equal("INFO Plugin stopped.", lines.Last());
        }

        [Fact]
        public void IikoSinkWritesEachEventToTheHostLogByLevel()
        {
            var logger = new LoggerConfiguration().WriteTo.IikoSink().CreateLogger();

            var lines = HostLog(() =>
            {
                logger.Error(new InvalidOperationException("boom"), "failed {Step}", 2);
                logger.Error("failed alone");
                logger.Information("ready");
                logger.Warning("slow");
            });

            // The expected lines append the exception after the rendered message, add nothing when
            // there is none, and map Information to INFO and Warning to WARN.
            Assert.Equal(new[] { "ERROR failed 2 System.InvalidOperationException: boom", "ERROR failed alone", "INFO ready", "WARN slow" }, lines);
        }
    }
}

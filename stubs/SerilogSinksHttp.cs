// Stand-in for Serilog.Sinks.Http, which the registry here does not serve: Serilog's own batching
// posts each batch to the request URI as one JSON array of the events.
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Json;

namespace Serilog
{
    public static class HttpLoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration Http(this LoggerSinkConfiguration sinkConfiguration, string requestUri) =>
            sinkConfiguration.Sink(new HttpSink(requestUri), new BatchingOptions());
    }

    internal sealed class HttpSink : IBatchedLogEventSink
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly JsonFormatter formatter = new JsonFormatter(closingDelimiter: ",", renderMessage: true);
        private readonly string requestUri;

        public HttpSink(string requestUri) => this.requestUri = requestUri;

        // A failed post throws here, and Serilog's batching retries it and reports to SelfLog.
        public async Task EmitBatchAsync(IReadOnlyCollection<LogEvent> batch)
        {
            var events = new StringWriter();
            foreach (var logEvent in batch)
                formatter.Format(logEvent, events);
            var body = "[" + events.ToString().TrimEnd(',') + "]";
            var response = await Client.PostAsync(requestUri, new StringContent(body, Encoding.UTF8, "application/json"));
            response.EnsureSuccessStatusCode();
        }

        public Task OnEmptyBatchAsync() => Task.CompletedTask;
    }
}

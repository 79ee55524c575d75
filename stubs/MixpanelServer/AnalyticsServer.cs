// Stands in for the analytics (Mixpanel) HTTP API server: POST /track, /engage, /groups with the
// body data=<base64 JSON>; records every accepted message and answers "1", or "0" when rejected.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace MixpanelServer;

public sealed record ReceivedMessage(string Endpoint, string Query, JsonElement Data);

public sealed class AnalyticsServer : IDisposable
{
    private readonly HttpListener _listener = new HttpListener();
    private readonly List<ReceivedMessage> _messages = new List<ReceivedMessage>();

    public int Port { get; }
    public string BaseUrl => $"http://127.0.0.1:{Port}";
    public Action<ReceivedMessage> Received { get; set; }

    /// <summary>Listens on 127.0.0.1:port; port 0 takes a free one.</summary>
    public AnalyticsServer(int port = 0)
    {
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Port = port;
        _listener.Prefixes.Add(BaseUrl + "/");
        _listener.Start();
        _ = Task.Run(ListenAsync);
    }

    public IReadOnlyList<ReceivedMessage> Messages
    {
        get { lock (_messages) return _messages.ToList(); }
    }

    /// <summary>Waits until at least count messages are recorded or the timeout ends.</summary>
    public IReadOnlyList<ReceivedMessage> WaitForMessages(int count, TimeSpan timeout)
    {
        var end = DateTime.UtcNow + timeout;
        lock (_messages)
        {
            while (_messages.Count < count && DateTime.UtcNow < end)
            {
                Monitor.Wait(_messages, end - DateTime.UtcNow);
            }
            return _messages.ToList();
        }
    }

    private async Task ListenAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception) when (!_listener.IsListening)
            {
                return;
            }
            catch (HttpListenerException)
            {
                return;
            }
            await HandleAsync(context);
        }
    }

    private async Task HandleAsync(HttpListenerContext context)
    {
        var endpoint = context.Request.Url.AbsolutePath.Trim('/');
        // Only POST is taken here; Mixpanel's ingestion endpoints also take GET with data in the
        // query string.
        if (context.Request.HttpMethod != "POST" || (endpoint != "track" && endpoint != "engage" && endpoint != "groups"))
        {
            context.Response.StatusCode = 404;
            context.Response.Close();
            return;
        }

        using var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8);
        var body = await reader.ReadToEndAsync();
        var accepted = Decode(endpoint, context.Request.Url.Query, body);
        lock (_messages)
        {
            _messages.AddRange(accepted);
            Monitor.PulseAll(_messages);
        }
        foreach (var message in accepted)
        {
            Received?.Invoke(message);
        }

        // Always a bare 1 or 0 here; Mixpanel answers JSON with status and error when the query
        // has verbose=1.
        var answer = Encoding.UTF8.GetBytes(accepted.Count > 0 ? "1" : "0");
        context.Response.ContentType = "text/plain";
        await context.Response.OutputStream.WriteAsync(answer);
        context.Response.Close();
    }

    /// <summary>Gives the messages of one body; none when the body is not valid data.</summary>
    private static List<ReceivedMessage> Decode(string endpoint, string query, string body)
    {
        var result = new List<ReceivedMessage>();
        var field = body.Split('&').FirstOrDefault(f => f.StartsWith("data=", StringComparison.Ordinal));
        if (field == null)
        {
            return result;
        }

        try
        {
            var json = Encoding.UTF8.GetString(Convert.FromBase64String(Uri.UnescapeDataString(field.Substring(5)).Replace(' ', '+')));
            using var document = JsonDocument.Parse(json);
            var items = document.RootElement.ValueKind == JsonValueKind.Array
                ? document.RootElement.EnumerateArray().ToList()
                : new List<JsonElement> { document.RootElement };
            foreach (var item in items)
            {
                if (!IsValid(endpoint, item))
                {
                    return new List<ReceivedMessage>();
                }
                result.Add(new ReceivedMessage(endpoint, query, item.Clone()));
            }
        }
        catch (Exception e) when (e is FormatException || e is JsonException)
        {
            result.Clear();
        }
        return result;
    }

    private static bool IsValid(string endpoint, JsonElement item)
    {
        if (item.ValueKind != JsonValueKind.Object)
        {
            return false;
        }
        if (endpoint == "track")
        {
            return HasText(item, "event") && item.TryGetProperty("properties", out var properties)
                && properties.ValueKind == JsonValueKind.Object && HasText(properties, "token");
        }
        return HasText(item, "$token") && (endpoint == "engage"
            ? HasText(item, "$distinct_id")
            : HasText(item, "$group_key") && item.TryGetProperty("$group_id", out _));
    }

    private static bool HasText(JsonElement item, string name)
    {
        return item.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String && value.GetString().Length > 0;
    }

    public void Dispose()
    {
        _listener.Close();
    }
}

// Stands in for the account's sign-in web pages: /signin (e-mail and password) and /activate (activation
// code) show a form and, on submit, redirect to the page's redirect_uri with ?code=; /privacy and /terms
// are plain pages. The account's sign-in service is not rebuilt: any filled form passes.
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace SignInPages;

public sealed class PagesServer : IDisposable
{
    private readonly HttpListener _listener = new HttpListener();

    public int Port { get; }
    public string BaseUrl => $"http://127.0.0.1:{Port}";
    public Action<string> Redirected { get; set; }

    /// <summary>Listens on 127.0.0.1:port; port 0 takes a free one.</summary>
    public PagesServer(int port = 0)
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
        var page = context.Request.Url.AbsolutePath.Trim('/');
        var fields = page == "signin" ? new[] { "email", "password" } : page == "activate" ? new[] { "code" } : null;
        string html;
        if (page == "privacy" || page == "terms")
        {
            html = $"<h1>{page}</h1><p>Stand-in {page} page.</p>";
        }
        else if (fields == null)
        {
            context.Response.StatusCode = 404;
            context.Response.Close();
            return;
        }
        else if (context.Request.HttpMethod != "POST")
        {
            html = Form(page, fields, context.Request.QueryString["redirect_uri"], null);
        }
        else
        {
            using var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8);
            var form = HttpUtility.ParseQueryString(await reader.ReadToEndAsync());
            var redirect = form["redirect_uri"];
            if (fields.Append("redirect_uri").Any(f => string.IsNullOrWhiteSpace(form[f])))
            {
                html = Form(page, fields, redirect, "Fill in every field.");
            }
            else
            {
                // Sign-in hands back a fresh code; activation hands back the code that was typed.
                var code = page == "signin" ? Convert.ToHexString(RandomNumberGenerator.GetBytes(16)) : form["code"].Trim();
                var location = redirect + "?code=" + Uri.EscapeDataString(code);
                Redirected?.Invoke(location);
                context.Response.Redirect(location);
                context.Response.Close();
                return;
            }
        }

        var answer = Encoding.UTF8.GetBytes($"<!DOCTYPE html><html><body>{html}</body></html>");
        context.Response.ContentType = "text/html; charset=utf-8";
        await context.Response.OutputStream.WriteAsync(answer);
        context.Response.Close();
    }

    private static string Form(string page, string[] fields, string redirect, string message)
    {
        var html = new StringBuilder($"<h1>{page}</h1>");
        if (message != null)
        {
            html.Append($"<p>{message}</p>");
        }
        html.Append($"<form method=\"post\" action=\"/{page}\"><input type=\"hidden\" name=\"redirect_uri\" value=\"{WebUtility.HtmlEncode(redirect)}\">");
        foreach (var field in fields)
        {
            html.Append($"<p><label>{field} <input name=\"{field}\" type=\"{(field == "password" ? "password" : "text")}\"></label></p>");
        }
        return html.Append("<button type=\"submit\">Continue</button></form>").ToString();
    }

    public void Dispose()
    {
        _listener.Close();
    }
}

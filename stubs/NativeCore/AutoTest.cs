// Stands in for the native meeting core, which cannot be had: the automation test hooks of the
// application controller. A test request (a URI or its parameters) reaches the host's delegate as
// onATDataUpdated; the host's reply goes to the test HTTP server the host registered.
using System.Web;
using Ixvalin;

namespace NativeCore;

[NativeBehaviour(typeof(IApplicationController))]
internal partial class ApplicationController : NativeObject
{
    private static long s_requests;

    /// <summary>
    /// The query of an absolute URI becomes the request's parameters, with a new requestId that
    /// is returned (the host names the reply by it); the URI's host is passed on. "" for no URI.
    /// </summary>
    public string handleATEventRequest(string uri)
    {
        if (!Uri.TryCreate(uri, UriKind.Absolute, out Uri request))
            return "";
        var query = HttpUtility.ParseQueryString(request.Query);
        Dictionary<string, string> values = query.AllKeys.Where(k => k != null).ToDictionary(k => k, k => query[k]);
        string requestId = values["requestId"] = Interlocked.Increment(ref s_requests).ToString();
        values["host"] = request.Host;
        pushATMockEvent(values);
        return requestId;
    }

    /// <summary>A request given as parameters; "host" names its host.</summary>
    public void pushATMockEvent(Dictionary<string, string> @params)
    {
        var values = new Dictionary<string, string>(@params ?? new());
        values.Remove("host", out string host);
        Core.Post(() => Notify<IApplicationControllerDelegate>(d => d.onATDataUpdated(host ?? "", values)));
    }

    public void replyATMockRequest(Dictionary<string, string> @params)
        => Kept<IAtHttpServerProvider>("HttpServerProvider")?.replyATMockRequest(@params);
}

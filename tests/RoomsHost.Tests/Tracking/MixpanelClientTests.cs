using MixpanelServer;
using RoomsHost.Tests.Common;
using RoomsHost.Tracking;
using Xunit;

namespace RoomsHost.Tests.Tracking;

/// <summary>
/// MixpanelConfig.Global is process-wide. Sharing this collection keeps these tests from running
/// alongside the provider tests.
/// </summary>
[Collection("Mixpanel")]
public class MixpanelClientTests
{
    [Theory]
    [InlineData("", "", "Check responseMessage error")]
    [InlineData("token", "/missing", "PostAsync failed")]
    public async Task AnAnswerOtherThanOneIsAFailureReportedToErrorLogFn(string token, string path, string logged)
    {
        var log = TestLog.Ensure();
        using var server = new AnalyticsServer();
        var errors = new List<string>();
        MixpanelConfig.Global.BaseUrl = server.BaseUrl + path;
        MixpanelConfig.Global.ErrorLogFn = (message, _) => errors.Add(message);

        var sent = await new MixpanelClient(token).TrackAsync("BELDAVO_RoomsHost_Exit", new Dictionary<string, object>());

        Assert.False(sent);
        Assert.Empty(server.Messages);
        Assert.Contains(errors, e => e.Contains("BELDAVO_RoomsHost_Exit"));
        Assert.Contains(log.Lines, l => l.StartsWith(logged));
    }
}

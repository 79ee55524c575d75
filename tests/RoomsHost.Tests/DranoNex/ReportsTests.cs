using Ixvalin;
using Ixvalin.Controllers;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class ReportsTests
{
    [Theory]
    [InlineData("{\"page\":\"home\",\"ms\":420}", true)]
    [InlineData("", false)]
    public void KibanaAcceptsAnEventWithABodyOnly(string body, bool accepted)
    {
        using var controller = new KibanaReportController();
        Assert.Equal(accepted, controller.reportEvent(KibanaEventType.PAGE_LOADING, body));
    }

    private sealed class Provider : IAnalyticsProvider
    {
        public readonly List<string> Calls = new();
        public void identify(string identity, Dictionary<string, string> traits) => Calls.Add("identify " + identity);
        public void track(string name, Dictionary<string, string> properties) => Calls.Add($"track {name} {properties.Count}");
        public void screen(string name, Dictionary<string, string> properties) => Calls.Add("screen " + name);
        public void group(string groupId, Dictionary<string, string> traits) => Calls.Add("group " + groupId);
        public void registerSuperProperties(Dictionary<string, string> properties) => Calls.Add("register");
        public void unregisterSuperProperty(string key) => Calls.Add("unregister " + key);
        public void alias(string newId) => Calls.Add("alias " + newId);
        public void flush() => Calls.Add("flush");
        public void reset() => Calls.Add("reset");
    }

    [Fact]
    public void AnalyticsReachTheProviderTheHostSet()
    {
        var provider = new Provider();
        using var common = new CommonProviderController();
        using var analytics = new AnalyticsController();

        common.setAnalyticsProvider(provider);
        analytics.track("home_shown", new Dictionary<string, string> { ["screen"] = "home" });
        analytics.screen("Home", new Dictionary<string, string>());
        analytics.flush();

        Assert.Equal(new[] { "track home_shown 1", "screen Home", "flush" }, provider.Calls);
    }

    [Fact]
    public void StatisticsArePulledThroughTheDelegateUntilClean()
    {
        using var controller = new HostStatisticsController();
        var triggers = new Calls<bool>();
        var pulls = new Calls<long>();
        controller.OnTriggerUpdated += triggers.Add;
        controller.OnProvideNetworkData += intervalMs =>
        {
            pulls.Add(intervalMs);
            return new StatisticsNetworkData();
        };

        controller.initialize();
        Assert.False(triggers.Next());
        Assert.True(pulls.Next() > 0);
        controller.clean();
        Assert.True(triggers.Next());
        Assert.Equal(2, controller.provideBuiltInParticipantData(new List<long> { 11, 12 }).Count);
    }
}

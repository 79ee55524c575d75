using RoomsHost.Tests.Common;
using RoomsHost.UserControls.WebView;
using RoomsHost.UserControls.WebView.Filter;
using Xunit;

namespace RoomsHost.Tests.App.UserControls;

public class WebViewFilterTests
{
    public WebViewFilterTests() => TestLog.Ensure();

    [Fact]
    public void TimeoutIsHandledOnlyForSupportedTargets()
    {
        var filter = new UriFilter4Timeout();
        // With no supported targets, nothing is blocked.
        Assert.False(filter.ShouldBlockStart(1, new Uri("https://any.example/")));

        filter.AddSupportedUri("https://sign.example/login");
        Assert.False(filter.ShouldBlockStart(2, new Uri("https://sign.example/login")));
        Assert.False(filter.ShouldBlockStop(2));
        // Once one target is supported, any other navigation is blocked at its start and at its
        // stop under the same ID. ID -1 never started, so its stop is not blocked.
        Assert.True(filter.ShouldBlockStart(3, new Uri("https://other.example/")));
        Assert.True(filter.ShouldBlockStop(3));
        Assert.False(filter.ShouldBlockStop(-1));
    }

    [Theory]
    [InlineData("https://sign.example/login?code=a1&state=b", true)]
    [InlineData("localhost", false)]
    [InlineData("", false)]
    public void NavigationNeedsADottedHost(string uri, bool allowed)
    {
        Assert.Equal(allowed, new UriVerifyNavigationFilter().AllowNavigation(uri));
    }

    // Expected types are given by name: theory rows holding a type of the WinExe are not discovered.
    [Theory]
    [InlineData("{\"messageId\":\"trackEvent\",\"payload\":{\"type\":\"notification\"}}", "DataTracking")]
    [InlineData("{\"messageId\":\"notification\",\"payload\":{\"type\":\"error\"}}", "Banner")]
    [InlineData("{\"messageId\":\"notification\",\"payload\":{\"type\":\"keyboardToggle\"}}", "KeyboardToggle")]
    [InlineData("{\"messageId\":\"other\",\"payload\":{\"type\":\"info\"}}", "None")]
    public void PageMessagesAreClassified(string json, string expected)
    {
        // The result is compared by name because the type sits in the WinExe.
        Assert.Equal(expected, new WebMessageHandler().CheckMessageType(json).ToString());
    }
}

using RoomsHost.Common.Helpers;
using RoomsHost.Common.Models;
using RoomsHost.Utils;
using Xunit;

namespace RoomsHost.Tests.Common;

public class HelperTests
{
    public HelperTests() => TestLog.Ensure();

    [Fact]
    public void CacheEntryIsKeptPerKey()
    {
        // The cache is a process-wide singleton, so entries persist across tests and each test
        // needs its own keys.
        var first = CacheHelper.Instance.GetCacheByKey("window-1");
        first.TurnOnCameraPreview = true;

        Assert.Same(first, CacheHelper.Instance.GetCacheByKey("window-1"));
        Assert.True(CacheHelper.Instance.GetCacheByKey("window-1").TurnOnCameraPreview);
        Assert.False(CacheHelper.Instance.GetCacheByKey("window-2").TurnOnCameraPreview);
    }

    /// <summary>
    /// The error parameter may be URL-encoded JSON whose code no_rc_teams_account means
    /// NON_RC_ACCOUNT, and any other code is UNKNOWN. An error_description starting OAU-233 means
    /// BRAND_NOT_SUPPORT, and a callback with no error is UNKNOWN.
    /// </summary>
    [Theory]
    [InlineData("https://sso.example/cb?error=%7B%22code%22%3A%22no_rc_teams_account%22%7D", ErrorType.NON_RC_ACCOUNT)]
    [InlineData("https://sso.example/cb?error={\"code\":\"other\"}", ErrorType.UNKNOWN)]
    [InlineData("https://sso.example/cb?error=denied&error_description=OAU-233:brand", ErrorType.BRAND_NOT_SUPPORT)]
    [InlineData("https://sso.example/cb?code=abc", ErrorType.UNKNOWN)]
    public void SignInErrorIsReadFromTheCallbackUri(string uri, ErrorType expected)
    {
        Assert.Equal(expected, SignInUriParserHelper.ParseValidationError(new Uri(uri)));
    }

    /// <summary>
    /// An empty body counts as an error on a real page but not on about:blank. Server-error text,
    /// the DNS failure page and an escaped JSON error list all count, while a body with content
    /// does not.
    /// </summary>
    [Theory]
    [InlineData("<html><body></body></html>", "https://room.example/", true)]
    [InlineData("<html><body></body></html>", "about:blank", false)]
    [InlineData("<h1>HTTP ERROR 500</h1>This page isn’t working", "https://room.example/", true)]
    [InlineData("DNS_PROBE_POSSIBLE Hmmm... can't reach this page", "https://room.example/", true)]
    [InlineData("{\\\"errors\\\":[{\\\"error\\\":1,\\\"errorCode\\\":\\\"X\\\",\\\"message\\\":\\\"m\\\"}]}", "https://room.example/", true)]
    [InlineData("<html><body><div>room</div></body></html>", "https://room.example/", false)]
    public void HtmlDomErrorPagesAreRecognised(string dom, string uri, bool hasError)
    {
        Assert.Equal(hasError, HtmlDomHelper.ValidaeHtmlDomHasError(dom, new Uri(uri)));
    }

    [Fact]
    public void ServerErrorCheckIgnoresBlankBody()
    {
        Assert.False(HtmlDomHelper.ValidaeHtmlDomHasServerError("<body></body>", "Test"));
        Assert.True(HtmlDomHelper.ValidaeHtmlDomHasServerError("HTTP ERROR 502 This page isn’t working", "Test"));
    }

    [Fact]
    public void NegativeValueIsNotZero()
    {
        // -0.001 is inside the zero tolerance and -1 is not, so a value is not counted as zero
        // merely for being negative.
        Assert.False(MathUtil.EqualZero(-1.0));
        Assert.False(MathUtil.EqualZero(-1f));
        Assert.True(MathUtil.EqualZero(-0.001));
    }

    /// <summary>
    /// 1920x1200 keeps 1920x1080 with y offset (1200-1080)/2 = 60. 2560x1080 keeps 1920x1080 with x
    /// offset (2560-1920)/2 = 320 added to the original 10.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 1920, 1080, 0, 0, 1920, 1080)]
    [InlineData(0, 0, 1920, 1200, 0, 60, 1920, 1080)]
    [InlineData(10, 0, 2560, 1080, 10 + 320, 0, 1920, 1080)]
    public void RectIsFittedTo16By9AndCentred(double x, double y, double w, double h, double ex, double ey, double ew, double eh)
    {
        var result = RatioRectHelper.GetRatioRect(new WinformsBounds(x, y, w, h));
        Assert.Equal(new WinformsBounds(ex, ey, ew, eh), result);
    }
}

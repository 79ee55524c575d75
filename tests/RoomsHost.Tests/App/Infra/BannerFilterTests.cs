using System.Reflection;
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.I18N;
using RoomsHost.Tests.Common;
using RoomsHost.Utils.Logger;
using Xunit;

namespace RoomsHost.Tests.App.Infra;

/// <summary>
/// xUnit runs the tests of one collection one at a time, so the changes this test makes to the
/// shared room state service do not interleave with other tests of the collection.
/// </summary>
[Collection("NativeCore")]
public class BannerFilterTests
{
    public BannerFilterTests() => TestLog.Ensure();

    private static BannerEntity Banner(string name, BannerSenderType sender = BannerSenderType.Native)
        => new(sender, new RoomsUiEvent { name = name, parameters = new() }, false);

    /// <summary>The banners the room service's interceptor leaves visible in the room's current state.</summary>
    private static (string, BannerSenderType)[] Visible(params BannerEntity[] banners)
    {
        // The interceptor is found by name. The true argument lets CreateInstance use a non-public
        // constructor.
        Type type = typeof(I18NKeys).Assembly.GetType("RoomsHost.Service.Banner.BannerInterceptor")!;
        object interceptor = Activator.CreateInstance(type, true)!;
        var cache = banners.ToList();
        type.GetMethod("UpdateLogic")!.Invoke(interceptor, new object[] { new LogTransInfo() });
        type.GetMethod("RefreshCacheBanners")!.Invoke(interceptor, new object[] { new LogTransInfo(), cache });
        // The result keeps the order the banners were given in, and Assert.Equal compares element
        // by element, so each expected array must list them in that order.
        return cache.Where(b => b.IsVisibleByCalculated).Select(b => (b.Name, b.BannerSender)).ToArray();
    }

    private static readonly (string, BannerSenderType) Signage = ("DIGITAL_SIGNAGE_URL_IS_EMPTY", BannerSenderType.Native);
    private static readonly (string, BannerSenderType) SdkUpgrade = ("FORCE_UPGRADE_COUNT_DOWN", BannerSenderType.Sdk);

    [Fact]
    public void ViewsAndModesChooseTheBannersShown()
    {
        var state = CommonServiceCenter.RoomsStateService;
        var lti = new LogTransInfo();
        // The upgrade banner comes from both senders. In every state below, only the Sdk one is
        // expected to be visible.
        BannerEntity[] banners =
        {
            Banner("FORCE_UPGRADE_COUNT_DOWN"), Banner("PAIR_SIGN_IN_NO_PAIR_CODE"), Banner("DIGITAL_SIGNAGE_URL_IS_EMPTY"),
            Banner("FORCE_UPGRADE_COUNT_DOWN", BannerSenderType.Sdk),
        };

        // The names the home view model and the pairing view set for a meeting room signing in.
        state.ChangeRoomsBusinessMode(lti, RoomsBusinessMode.Normal);
        state.ChangeRoomsMainView(lti, true, RoomsMainView.PairingCode);
        state.ChangeRoomsSubView(lti, true, RoomsSubView.SignInPanel);
        Assert.Equal(new[] { Signage, SdkUpgrade }, Visible(banners));

        // Only the main view changes here, and the sub view stays SignInPanel. Even so, the
        // pair-code banner becomes visible.
        state.ChangeRoomsMainView(lti, true, RoomsMainView.MeetingViewInMeeting);
        Assert.Equal(new[] { ("PAIR_SIGN_IN_NO_PAIR_CODE", BannerSenderType.Native), Signage, SdkUpgrade }, Visible(banners));

        // Signage mode hides the pair-code banner again, although the main view is still in the
        // meeting.
        state.ChangeRoomsBusinessMode(lti, RoomsBusinessMode.DigitalSignage);
        Assert.Equal(new[] { Signage, SdkUpgrade }, Visible(banners));
    }
}

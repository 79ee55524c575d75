using Ixvalin;
using Ixvalin.Controllers;
using Ixvalin.ViewModels;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class SettingsTests
{
    [Fact]
    public void FeatureFlagsAreReadyAfterInitializeAndUnknownFlagsGiveTheirDefault()
    {
        using var controller = new RoomsFeatureFlagController();
        var ready = new Calls<bool>();
        controller.OnPublicFeatureFlagReady += () => ready.Add(true);

        controller.initialize();
        Assert.True(ready.Next());
        Assert.True(controller.isPublicKeyReady());
        Assert.True(controller.isFeatureEnabledWithDefault("multiple_upcoming_meetings", false));
        Assert.False(controller.isFeatureEnabledWithDefault("black_screen_mode_unknown", false));
        Assert.True(controller.isFeatureEnabledWithDefault("black_screen_mode_unknown", true));
    }

    [Fact]
    public void AShownGuideLeavesTheListUntilANewExposureCycle()
    {
        using var controller = new RoomsUserGuideController();
        var calls = new Calls<string>();
        controller.OnGuideListUpdate += () => calls.Add("list");
        controller.OnNewExposureCycle += () => calls.Add("cycle");

        List<UserGuide> guides = controller.getGuides();
        Assert.NotEmpty(guides);
        Assert.NotEmpty(controller.getLocalizationString(guides[0].id, "xx-XX"));
        controller.exposureGuide(guides[0].id);
        Assert.Equal("list", calls.Next());
        Assert.DoesNotContain(controller.getGuides(), g => g.id == guides[0].id);
        controller.clearExposure();
        Assert.Equal("cycle", calls.Next());
        Assert.Equal(guides.Count, controller.getGuides().Count);
    }

    [Fact]
    public void DebugSettingsAreKeptAndReported()
    {
        using var viewModel = new DebugSettingViewModel();
        var intervals = new Calls<long>();
        viewModel.OnSensitiveLogActiveInterval += intervals.Add;

        viewModel.setSensitiveLogActiveInterval(90);
        Assert.Equal(90, intervals.Next());
        Assert.Equal(90, viewModel.getSensitiveLogActiveInterval());
    }

    [Fact]
    public void EachDisplayKeepsItsOwnLayoutMode()
    {
        using var controller = new LayoutModeSettingController();
        var updates = new Calls<string>();
        controller.OnLayoutModeUpdated += (viewModel, displayId) => updates.Add(displayId);
        ILayoutModeViewModel first = controller.getLayoutModeViewModel("display-1");
        ILayoutModeViewModel second = controller.getLayoutModeViewModel("display-2");

        first.setLayoutMode(ELayoutMode.FILM_STRIP, false);
        Assert.Equal("display-1", updates.Next());
        Assert.Equal(ELayoutMode.FILM_STRIP, controller.getLayoutModeViewModel("display-1").getLayoutModeInfo(false).mode);
        Assert.NotEqual(ELayoutMode.FILM_STRIP, second.getLayoutModeInfo(false).mode);
        first.setLayoutMode(ELayoutMode.CONTENT_ONLY, false);
        Assert.Equal(ELayoutMode.FILM_STRIP, first.getLayoutModeInfo(false).mode);
    }

    [Fact]
    public void SwitchingThemeLoadsItsColours()
    {
        using var controller = new SpringThemeController();
        var loads = new Calls<RSpringColorLoadResult>();
        controller.OnColorsLoaded += loads.Add;

        controller.switchTheme(ESpringThemeMode.DARK);
        RSpringColorLoadResult result = loads.Next();
        Assert.True(result.success);
        Assert.Equal(ESpringThemeMode.DARK, result.mode);
        string dark = controller.getColor(ESpringColorKey.PRIMARY_B).hex;
        controller.switchTheme(ESpringThemeMode.LIGHT);
        Assert.Equal(ESpringThemeMode.LIGHT, loads.Next().mode);
        Assert.NotEqual(dark, controller.getAllColors()[ESpringColorKey.PRIMARY_B].hex);
    }

    [Fact]
    public void BrandNamesFollowTheLocaleAndFallBackToEnglish()
    {
        using var controller = new DynamicBrandController();

        Assert.NotEqual(controller.getBrandName("en-US"), controller.getBrandName("de-DE"));
        Assert.Equal(controller.getBrandName("en-US"), controller.getBrandName("xx-XX"));
        Assert.NotEmpty(controller.getMeetingName("en-US"));
    }
}

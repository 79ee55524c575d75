using Ixvalin;
using Ixvalin.Controllers;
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
}

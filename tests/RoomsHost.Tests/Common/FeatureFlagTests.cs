using Ixvalin.ViewModels;
using RoomsHost.Common.Services;
using RoomsHost.Tests.DranoNex;
using RoomsHost.Utils.Logger;
using Xunit;

namespace RoomsHost.Tests.Common;

[Collection("NativeCore")]
public class FeatureFlagTests
{
    public FeatureFlagTests() => TestLog.Ensure();

    [Fact]
    public void FlagsTheAccountDoesNotNameKeepTheirGeneralReleaseDefault()
    {
        var service = new RoomsFeatureFlagService();
        service.Init();
        try
        {
            // With no account-specific flags, each flag keeps its general-release default.
            service.UpdateFeatureFlags(new LogTransInfo());
            // reuse_texture is released to all: on unless the account turns it off.
            Assert.True(service.IsEnableReuseTexture.Value);
        }
        finally
        {
            service.Clean();
        }
    }

    [Fact]
    public void MultipleUpcomingIsCompatibleOnceASignedInRoomExchangedItsFeatures()
    {
        var service = new FeatureCompatibleService();
        using var selectRoom = new SelectRoomViewModel();
        var changes = new Calls<bool>();
        // Attached before Init so no change of the flag is missed.
        service.IsSupportMultipleUpcoming.OnValueChanged += (_, value) => changes.Add(value);
        service.Init();
        try
        {
            // Signing in a room makes it exchange features, and that turns the flag on.
            selectRoom.loginViaRoomExtensionId(1001);
            Assert.True(changes.Next());
            Assert.True(service.IsSupportMultipleUpcoming.Value);
        }
        finally
        {
            // Only the service needs Clean; the select-room view model is disposed by its using.
            service.Clean();
        }
    }
}

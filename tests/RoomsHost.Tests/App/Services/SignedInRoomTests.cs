using DranoNex.ViewModels;
using Ixvalin;
using Ixvalin.ViewModels;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.Tests.Common;
using RoomsHost.Tests.DranoNex;
using RoomsHost.Utils.Logger;
using Xunit;

namespace RoomsHost.Tests.App.Services;

[Collection("NativeCore")]
public class SignedInRoomTests
{
    public SignedInRoomTests() => TestLog.Ensure();

    [Fact]
    public void TheApplicationNamesTheSignedInRoomAndASignageRoomEntersSignage()
    {
        var application = CommonServiceCenter.ApplicationService;
        var events = UIRoomApplicationViewModel.Instance;
        using var selectRoom = new SelectRoomViewModel();
        var rooms = new Calls<List<RoomInfo>>();
        var reports = new Calls<string>();
        global::DranoNex.IRoomApplicationViewModel.OnUserDisplayNameDelegate named = name => reports.Add("name " + name);
        global::DranoNex.IRoomApplicationViewModel.OnEnterDigtialsignageModeDelegate entered = url => reports.Add("signage " + url);
        global::DranoNex.IRoomApplicationViewModel.OnLeaveDigtialsignageModeDelegate left = () => reports.Add("signage off");
        selectRoom.OnRoomListUpdated += rooms.Add;
        events.OnUserDisplayName += named;
        events.OnEnterDigtialsignageMode += entered;
        events.OnLeaveDigtialsignageMode += left;
        try
        {
            selectRoom.loadRoomList("");
            RoomInfo room = rooms.Next().First(r => r.isDigital);
            selectRoom.loginViaRoomExtensionId(room.id);
            Assert.Equal("name " + room.displayName, reports.Next());
            Assert.Equal(room.displayName, application.CurrentRoomsName);
            Assert.True(application.IsDigitalSignageOnlyRoom);
            Assert.Equal("signage " + application.DigitalSignageMediaUrl, reports.Next());

            selectRoom.roomAdminSignOut();
            Assert.Equal("name ", reports.Next());
            Assert.Equal("signage off", reports.Next());
            Assert.Equal("", application.CurrentRoomsName);
            Assert.False(application.IsDigitalSignageOnlyRoom);
        }
        finally
        {
            events.OnUserDisplayName -= named;
            events.OnEnterDigtialsignageMode -= entered;
            events.OnLeaveDigtialsignageMode -= left;
        }
    }

    [Fact]
    public void MultipleUpcomingIsCompatibleOnceASignedInRoomExchangedItsFeatures()
    {
        var service = new FeatureCompatibleService();
        using var selectRoom = new SelectRoomViewModel();
        var changes = new Calls<bool>();
        service.IsSupportMultipleUpcoming.OnValueChanged += (_, value) => changes.Add(value);
        service.Init();
        try
        {
            selectRoom.loginViaRoomExtensionId(1001);
            Assert.True(changes.Next());
            Assert.True(service.IsSupportMultipleUpcoming.Value);
        }
        finally
        {
            service.Clean();
        }
    }
}

using DranoNex.ViewModels;
using Ixvalin;
using Ixvalin.Controllers;
using Ixvalin.ViewModels;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class StartTests
{
    [Fact]
    public void SplashFollowsTheSignInStateAndTheMeeting()
    {
        using var splash = new RoomSplashViewModel();
        using var selectRoom = new SelectRoomViewModel();
        using var admin = new RoomAdminViewModel();
        using var controller = new RoomsBeldavoMeetingController();
        var screens = new Calls<string>();
        splash.OnShowPairUi += () => screens.Add("pair");
        splash.OnShowSelectRoomUi += () => screens.Add("select room");
        splash.OnShowHomeUi += () => screens.Add("home");
        splash.OnShowRecoverMeetingUi += () => screens.Add("meeting");

        selectRoom.roomAdminSignOut();
        Assert.Equal("pair", screens.Next());
        splash.checkNextStep();
        Assert.Equal("pair", screens.Next());
        admin.loginViaAuthcode("Xa9-2bQ", "", "");
        Assert.Equal("select room", screens.Next());
        selectRoom.loginViaRoomExtensionId(1002);
        Assert.Equal("home", screens.Next());

        Assert.True(controller.joinMeeting("1234567890"));
        splash.checkNextStep();
        Assert.Equal("meeting", screens.Next());
        controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION);
        Assert.Equal("home", screens.Next());
    }
}

using DranoNex;
using Ixvalin;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.Tests.Common;
using RoomsHost.Tests.DranoNex;
using RoomsHost.Tests.App.ViewModels;
using RoomsHost.UIController;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using Xunit;

namespace RoomsHost.Tests.App.Services;

/// <summary>
/// The home's services that hold WPF types (ScreenSaverService, RoomHostPairingCodeService,
/// WirelessSharingService's start) are followed through the controllers they call.
/// </summary>
[Collection("NativeCore")]
public class HomeTests
{
    public HomeTests() => TestLog.Ensure();

    /// <summary>
    /// The instance is shared. Every handler added here is removed in finally, so later tests do
    /// not hear this test's events.
    /// </summary>
    private static UIRoomApplicationViewModel Application => UIRoomApplicationViewModel.Instance;

    [Fact]
    public void TheHomeNamesTheRoomThatSignedIn()
    {
        var names = new Calls<string>();
        // The delegate is held in a local so that the same instance can be removed with -=.
        IRoomApplicationViewModel.OnUserDisplayNameDelegate named = names.Add;
        Application.OnUserDisplayName += named;
        try
        {
            // The home reads the name from the application service when the event comes.
            SignInTests.SignInRoom(signage: false);
            // Empty names are passed over. The first non-empty one is the signed-in room's.
            string name = names.Next(n => n.Length > 0);
            Assert.Equal(name, CommonServiceCenter.ApplicationService.CurrentRoomsName);
        }
        finally
        {
            Application.OnUserDisplayName -= named;
        }
    }

    [Fact]
    public void ASignageRoomEntersSignageModeUntilItSignsOut()
    {
        using var selectRoom = new UISelectRoomViewModel();
        var modes = new Calls<string>();
        IRoomApplicationViewModel.OnEnterDigtialsignageModeDelegate entered = _ => modes.Add("enter");
        IRoomApplicationViewModel.OnLeaveDigtialsignageModeDelegate left = () => modes.Add("leave");
        Application.OnEnterDigtialsignageMode += entered;
        Application.OnLeaveDigtialsignageMode += left;
        try
        {
            SignInTests.SignInRoom(signage: true);
            // Entering must come before signing out, and leaving only after it.
            Assert.Equal("enter", modes.Next());
            selectRoom.roomAdminSignOut();
            Assert.Equal("leave", modes.Next());
        }
        finally
        {
            Application.OnEnterDigtialsignageMode -= entered;
            Application.OnLeaveDigtialsignageMode -= left;
        }
    }

    [Fact]
    public void TheScreenDimsAfterTheIdleTimeAndWakesOnActivity()
    {
        var states = new Calls<string>();
        IRoomApplicationViewModel.OnDimDelegate dim = () => states.Add("dim");
        IRoomApplicationViewModel.OnAwakeDelegate awake = () => states.Add("awake");
        Application.OnDim += dim;
        Application.OnAwake += awake;
        try
        {
            // ScreenSaverService.SetAttractTimer, then RoomsActive.
            Application.setAttractModeTimer(1);
            Assert.Equal("dim", states.Next());
            Application.active();
            Assert.Equal("awake", states.Next());
        }
        finally
        {
            // The timer goes back to 0 so a later test is not dimmed by this test's setting.
            Application.setAttractModeTimer(0);
            Application.OnDim -= dim;
            Application.OnAwake -= awake;
        }
    }

    [Fact]
    public void ADialledMeetingIdIsCheckedThenJoined()
    {
        var service = JoinedPartsTests.Meeting(out var inMeeting);
        using var panel = new UITouchHomeControlPanelController();
        var valid = new Calls<bool>();
        panel.ShowValidMeetingId += () => valid.Add(true);
        try
        {
            // JoinMeetingDial checks the number, then joins it once the check accepts it.
            panel.checkMeetingId("1234567890");
            // The check is answered before the join is asked for, as the dial pad does it.
            Assert.True(valid.Next());
            panel.joinMeeting("1234567890");
            Assert.True(inMeeting.Next());
            Assert.True(service.IsInMeeting);
            panel.leaveMeeting();
            Assert.False(inMeeting.Next());
        }
        finally
        {
            service.Clean();
        }
    }

    [Fact]
    public void TheAirPlayServerGivesThePairingCodeViewItsCodeWhileItRuns()
    {
        using var sharing = new UIWirelessSharingController();
        using var pairing = new UIRoomHostPairingCodeViewModel();
        var codes = new Calls<string>();
        pairing.OnAirplayPairingCode += codes.Add;

        // What WirelessSharingService starts and stops.
        Assert.True(sharing.StartServer(WirelessSharingType.Airplay, false));
        // The code is non-empty while the server runs and is sent as empty once it stops.
        Assert.NotEmpty(codes.Next());
        Assert.True(sharing.StopServer(WirelessSharingType.Airplay));
        Assert.Empty(codes.Next());
    }

    [Fact]
    public void TheHomeCameraPreviewRunsOnTheRoomsCamera()
    {
        var preview = new CameraPreviewViewModel();
        var states = new Calls<bool>();
        preview.ViewModelController.OnVideoStateUpdated += states.Add;
        // Init and Start must come before the preview is asked for. Clean in finally undoes both.
        preview.Init(new LogTransInfo());
        preview.Start(new LogTransInfo());
        try
        {
            // What the home's camera preview container asks for when shown and hidden.
            preview.ViewModelController.startCameraPreview();
            Assert.True(states.Next());
            preview.ViewModelController.stopCameraPreview();
            Assert.False(states.Next());
        }
        finally
        {
            preview.Clean(new LogTransInfo());
        }
    }
}

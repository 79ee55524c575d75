using DranoNex;
using DranoNex.ViewModels;
using Ixvalin;
using Ixvalin.Controllers;
using Ixvalin.ViewModels;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class HomeSettingsAnswersTests
{
    [Fact]
    public void UpcomingListComesOnInitAndAgainAfterAReservation()
    {
        using var upcoming = new RoomUpcomingInfoViewModel();
        using var scheduler = new SchedulerHomeViewModel();
        var lists = new Calls<List<RoomUpcomingInfoSource>>();
        upcoming.OnUpcomingInfoList += lists.Add;

        upcoming.Init();
        int count = lists.Next().Count;
        Assert.True(count > 0);
        TimeSlot slot = scheduler.getNextQuarterHourAvailableSlot();
        scheduler.reserve(slot.startTime, slot.endTime, "Stand-up", "", false, new List<InviteAttendeeInfo>());
        Assert.Equal(count + 1, lists.Next().Count);
        scheduler.cancelReserve(new ScheduleCheckInController().getCheckInStatus().Single(e => e.startTime == slot.startTime).id);
    }

    [Fact]
    public void PasscodeIsAskedOnlyWhenSetAndAWrongOneFails()
    {
        using var home = new RoomHomeViewModel();
        using var settings = new TsHomeSettingViewModel();
        var results = new Calls<string>();
        home.OnVerfyResult += ok => results.Add("home " + ok);
        settings.OnVerifyPasscodeResult += (ok, token) => results.Add(token + " " + ok);

        Assert.False(home.isShouldPassCode());
        Environment.SetEnvironmentVariable("ROOMSHOST_PASSCODE", "2468");
        try
        {
            Assert.True(home.isShouldPassCode());
            Assert.True(settings.isShouldPassCode());
            home.verifyPassCode("1357");
            Assert.Equal("home False", results.Next());
            home.verifyPassCode("2468");
            Assert.Equal("home True", results.Next());
            settings.verifyPassCode("2468", "welcome");
            Assert.Equal("welcome True", results.Next());
        }
        finally
        {
            Environment.SetEnvironmentVariable("ROOMSHOST_PASSCODE", null);
        }
    }

    [Fact]
    public void WirelessSharingServerRunsWithACodeTheHomeGuideShows()
    {
        using var pairing = new RoomHostPairingCodeViewModel();
        using var sharing = new WirelessSharingController();
        using var guide = new ShareActionUiController();
        using var home = new RoomHomeViewModel();
        var codes = new Calls<string>();
        var guides = new Calls<(ShareGuideType, string, bool, string)>();
        pairing.OnAirplayPairingCode += codes.Add;
        home.OnShowShareGuide += (id, pac, isTab, type, password, hdmi, wireless, code) => guides.Add((type, pac, hdmi, code));

        Assert.True(pairing.enableOutOfMeetingAirplayFC());
        Assert.True(sharing.StartServer(WirelessSharingType.Airplay, false));
        string code = codes.Next();
        Assert.Matches("^[0-9]{4}$", code);
        guide.showShareGuide(EShareGuideTab.HDMI);
        Assert.Equal((ShareGuideType.HDMISHARING, pairing.getPACPairingCode(), true, code), guides.Next());
        Assert.True(sharing.StopServer(WirelessSharingType.Airplay));
        Assert.Equal("", codes.Next());
        Assert.Equal("", pairing.getAirplayPairingCode());
    }

    [Fact]
    public void ScreenDimsAfterTheIdleTimeAndAwakesOnActivity()
    {
        using var application = new RoomApplicationViewModel();
        var states = new Calls<string>();
        application.OnDim += () => states.Add("dim");
        application.OnAwake += () => states.Add("awake");

        application.setAttractModeTimer(1);
        try
        {
            Assert.Equal("dim", states.Next());
            Assert.True(application.isDim());
            application.active();
            Assert.Equal("awake", states.Next());
            Assert.False(application.isDim());
        }
        finally
        {
            application.setAttractModeTimer(0);
        }
    }

    [Fact]
    public void CameraPreviewReportsItsStateOnTheRoomsCamera()
    {
        using var preview = new ShareCameraPreviewViewModel();
        var states = new Calls<bool>();
        preview.OnVideoStateUpdated += states.Add;

        preview.startCameraPreview();
        Assert.True(states.Next());
        preview.stopCameraPreview();
        Assert.False(states.Next());
    }
}

using DranoNex;
using DranoNex.ViewModels;
using Ixvalin.Controllers;
using Xunit;
using EJoinAction = DranoNex.EJoinAction;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class HomeTests
{
    [Fact]
    public void QrJoinCodeCarriesTheRoomsRidWhileTheSettingIsOn()
    {
        using var qr = new BleQrController();
        var rids = new Calls<string>();
        qr.OnBleQrRidReady += rids.Add;

        qr.initialize();
        string rid = rids.Next();
        Assert.Matches("^[0-9a-f]{32}$", rid);
        Assert.True(qr.isSmartQrJoinFeatureEnabled());
        qr.setSmartQrJoinEnabled(false);
        Assert.Equal("", rids.Next());
        Assert.Equal("", qr.getBleQrRid());
        qr.setSmartQrJoinEnabled(true);
        Assert.Equal(rid, rids.Next());
    }

    [Fact]
    public void ACalendarCardOfAnotherServiceJoinsThroughSipUntilTheToolbarLeaves()
    {
        using var panel = new TsHomeControlPanelViewModel();
        using var upcoming = new RoomUpcomingInfoViewModel();
        using var sip = new SipMeetingViewModel();
        using var home = new RoomHomeViewModel();
        using var toolbar = new TsInMeetingControlPanelViewModel();
        var events = new Calls<string>();
        home.OnJoinSipMeeting += id => events.Add("join " + id);
        sip.OnInSipMeeting += () => events.Add("in");
        sip.OnLeaveSipMeeting += () => events.Add("left");

        string id = upcoming.getUpcomingInfoList().Single(m => m.sipProvider.Length > 0).meetingId;
        IJoinNowEvent card = panel.getCardViewEventList().Single(c => c.getConferenceData() == id);
        Assert.Equal(EJoinAction.EJoinActionShow, panel.getJoinActionByEvent(card));
        panel.joinScheduleList(card);
        Assert.Equal("join " + id, events.Next());
        Assert.Equal("in", events.Next());
        Assert.Equal("ZOOM", sip.getCurrentSipMeetingType());
        toolbar.leaveMeeting();
        Assert.Equal("left", events.Next());
    }

    [Fact]
    public void ThePanelDialsACallThatTheSoftphoneShowsUntilHangUp()
    {
        using var panel = new TsHomeControlPanelViewModel();
        using var phone = new RoomSoftphoneViewModel();
        var calls = new Calls<string>();
        panel.ShowInvalidMeetingId += () => calls.Add("invalid");
        phone.OnCalleeNameUpdate += name => calls.Add("callee " + name);
        phone.OnManagedCallUpdate += on => calls.Add("call " + on);

        panel.joinMeeting("12ab");
        Assert.Equal("invalid", calls.Next());
        panel.makePhoneCall("+1 (650) 555-0102");
        Assert.Equal("callee Raj Patel", calls.Next());
        Assert.Equal("call True", calls.Next());
        Assert.True(phone.getIsManagedCalling());
        panel.endPhoeCall();
        Assert.Equal("call False", calls.Next());
    }

    [Theory]
    [InlineData("0.9.0.0", EVerifyUpgradeResult.FORCE_UPGRADE, EForceUpgradeReason.MINI_VERSION)]
    public void UpgradeChecksTheHostsVersionAgainstTheAccounts(string version, EVerifyUpgradeResult expected, EForceUpgradeReason reason)
    {
        using var host = new TestHost(version);
        using var upgrade = new UpgradeViewModel();
        var results = new Calls<(EVerifyUpgradeResult, EForceUpgradeReason)>();
        upgrade.OnVerifyUpgradeInfo += (controller, hostStatus, hostReason) => results.Add((hostStatus, hostReason));

        upgrade.init();
        Assert.Equal((expected, reason), results.Next());
    }
}

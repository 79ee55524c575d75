using DranoNex.ViewModels;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.Service;
using RoomsHost.Tests.Common;
using RoomsHost.Tests.DranoNex;
using RoomsHost.Utils.Logger;
using SipMeetingViewModel = RoomsHost.ViewModels.Sip.SipMeetingViewModel;
using Xunit;

namespace RoomsHost.Tests.App.Services;

[Collection("NativeCore")]
public class JoinedServicesTests
{
    public JoinedServicesTests() => TestLog.Ensure();

    [Fact]
    public void AHostBelowTheAccountsMinimumVersionShowsTheForcedUpgrade()
    {
        using var host = new TestHost("0.9.0.0");
        var service = new UpgradeService();
        var shown = new Calls<bool>();
        // The handler is added before Init so a change raised while Init runs is caught.
        service.OnShowForceUpgradeStatusChanged += (_, e) => shown.Add(e.Data);
        service.Init();
        try
        {
            Assert.True(shown.Next());
            Assert.True(service.IsShowForceUpgrade);
        }
        finally
        {
            service.Clean();
        }
    }

    [Fact]
    public void ACalendarCardOfAnotherServiceIsASipCallUntilTheToolbarLeaves()
    {
        var service = new SipMeetingService();
        var view = new SipMeetingViewModel();
        var states = new Calls<string>();
        // This object only keys the handler, so RemoveHandler(left) in finally drops it.
        var left = new object();
        service.RegiestViewModel(new LogTransInfo(), view);
        service.OnSipMeetingStateChanged += (_, e) => states.Add(e.Data.ToString());
        RoomsEventManager.AddHandler(left, RoomsEventType.LeaveSipMeetingCompletedMessage, (_, _) => states.Add("left"));
        using var panel = new TsHomeControlPanelViewModel();
        using var upcoming = new RoomUpcomingInfoViewModel();
        using var toolbar = new TsInMeetingControlPanelViewModel();
        try
        {
            // The one upcoming meeting with a SIP provider. Its card is found by conference data
            // equal to the meeting ID.
            string id = upcoming.getUpcomingInfoList().Single(m => m.sipProvider.Length > 0).meetingId;
            panel.joinScheduleList(panel.getCardViewEventList().Single(c => c.getConferenceData() == id));
            // States before InMeeting are passed over.
            states.Next(s => s == nameof(SipMeetingState.InMeeting));
            Assert.Equal(SipMeetingState.InMeeting, service.CurrentSipMeetingState);
            toolbar.leaveMeeting();
            Assert.Equal("left", states.Next());
            Assert.Equal(SipMeetingState.NotInMeeting, service.CurrentSipMeetingState);
        }
        finally
        {
            RoomsEventManager.RemoveHandler(left);
            service.RemoveViewModel(new LogTransInfo(), view);
        }
    }

    [Fact]
    public void ACallDialledFromThePanelIsTheRoomsManagedCallUntilHangUp()
    {
        var service = new RoomSoftphoneService();
        var statuses = new Calls<PhoneCallStatus>();
        service.Init();
        service.OnPhoneCallStatusChange += (_, e) => statuses.Add(e.Data);
        using var panel = new TsHomeControlPanelViewModel();
        try
        {
            panel.makePhoneCall("+1 (650) 555-0102");
            Assert.Equal(PhoneCallStatus.ManagedCall, statuses.Next());
            panel.endPhoeCall();
            Assert.Equal(PhoneCallStatus.None, statuses.Next());
        }
        finally
        {
            service.Clean();
        }
    }

    [Fact]
    public void MeetingFiguresComeFromTheCoreOnlyWhileTheMeetingIsShown()
    {
        // Not initialised: its CPU counter (System.Diagnostics.PerformanceCounter) loads on Windows
        // only. The core pulls these figures through the service's delegate methods.
        var service = new HostStatisticsService();
        var state = CommonServiceCenter.RoomsStateService;
        try
        {
            state.ChangeRoomsMainView(new LogTransInfo(), true, RoomsMainView.HomeView);
            // On the home view there are no meeting video figures. In the meeting view fps is
            // filled.
            Assert.Null(service.onProvideMeetingVideoData().fps);
            state.ChangeRoomsMainView(new LogTransInfo(), true, RoomsMainView.BELDAVOWithVideoAudioContent);
            Assert.NotNull(service.onProvideMeetingVideoData().fps);
        }
        finally
        {
            // The main view goes back to home so later tests start there.
            state.ChangeRoomsMainView(new LogTransInfo(), true, RoomsMainView.HomeView);
        }
    }
}

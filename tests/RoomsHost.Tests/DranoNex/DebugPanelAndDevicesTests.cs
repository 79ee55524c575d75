using DranoNex;
using DranoNex.ViewModels;
using Ixvalin;
using Ixvalin.Controllers;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class DebugPanelAndDevicesTests
{
    [Fact]
    public void DebugPanelJoinsByNumberAsTheHomeDoesAndLeaves()
    {
        using var debug = new DebugPanelViewModel();
        using var home = new RoomHomeViewModel();
        using var controller = new RoomsBeldavoMeetingController();
        var joined = new Calls<string>();
        var stages = new Calls<EAppMainStage>();
        home.OnMeetingJoin += joined.Add;
        controller.OnMeetingStageUpdate += (old, now) => stages.Add(now.getMainStage());

        debug.joinMeeting("12-34");
        debug.joinMeeting("1234567890");
        Assert.Equal("1234567890", joined.Next());
        Assert.Equal(EAppMainStage.K_CONNECTING, stages.Next());
        Assert.Equal(EAppMainStage.K_IN_MEETING, stages.Next());
        debug.leaveMeeting();
        Assert.Equal(EAppMainStage.K_IDEL, stages.Next());
    }

    [Fact]
    public void LayoutsShowTheRoomsOwnTileAndItsShare()
    {
        using var debug = new DebugPanelViewModel();
        using var inMeeting = new InmeetingViewModel();
        using var toolbar = new TsInMeetingControlPanelViewModel();
        using var share = new ShareContentViewModel();
        var shared = new Calls<IViewPortViewModel>();
        share.OnShareViewPort += shared.Add;

        debug.joinMeeting("1234567890");
        using var gallery = new GalleryViewModel();
        var lists = new Calls<List<IViewPortViewModel>>();
        gallery.OnViewPortList += lists.Add;
        gallery.init();
        IParticipantViewModel room = lists.Next().Single().getViewPortParticiant();
        Assert.True(room.isMe());
        using var participant = new ParticipantViewModel(room);
        var audio = new Calls<EAudioStatus>();
        participant.OnAudioUpdate += audio.Add;
        toolbar.setAudioMuteStatus(true);
        Assert.Equal(EAudioStatus.AUDIO_MUTE, audio.Next());
        toolbar.setAudioMuteStatus(false);

        debug.startHDMISharing();
        Assert.True(inMeeting.isLocalSharing());
        Assert.True(shared.Next().getViewPortParticiant().isScreenSharing());
        debug.leaveMeeting();
        Assert.False(inMeeting.isLocalSharing());
    }

    [Fact]
    public void ASipViewModelRegisteringDuringTheCallIsToldItsState()
    {
        using var panel = new TsHomeControlPanelViewModel();
        using var upcoming = new RoomUpcomingInfoViewModel();
        using var toolbar = new TsInMeetingControlPanelViewModel();
        using var early = new SipMeetingViewModel();
        var inCall = new Calls<bool>();
        early.OnInSipMeeting += () => inCall.Add(true);

        string id = upcoming.getUpcomingInfoList().Single(m => m.sipProvider.Length > 0).meetingId;
        panel.joinScheduleList(panel.getCardViewEventList().Single(c => c.getConferenceData() == id));
        Assert.True(inCall.Next());
        using var late = new SipMeetingViewModel();
        var events = new Calls<string>();
        late.OnJoinSipMeeting += meetingId => events.Add("join " + meetingId);
        late.OnInSipMeeting += () => events.Add("in");
        late.OnLeaveSipMeeting += () => events.Add("left");
        late.init();
        Assert.Equal("join " + id, events.Next());
        Assert.Equal("in", events.Next());
        toolbar.leaveMeeting();
        Assert.Equal("left", events.Next());
    }
}

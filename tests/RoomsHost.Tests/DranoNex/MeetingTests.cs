using DranoNex.ViewModels;
using Ixvalin;
using Ixvalin.Controllers;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class MeetingTests
{
    [Fact]
    public void JoinKeepsMuteAndShareThenLeaveEndsTheMeeting()
    {
        using var controller = new RoomsBeldavoMeetingController();
        using var panel = new TsInMeetingControlPanelViewModel();
        using var inMeeting = new InmeetingViewModel();
        var stages = new Calls<(EAppMainStage, EAppMainStage)>();
        var panelCalls = new Calls<string>();
        controller.OnMeetingStageUpdate += (old, now) => stages.Add((old.getMainStage(), now.getMainStage()));
        panel.OnMeetingId += id => panelCalls.Add("id " + id);
        panel.OnAudioMuteStatus += muted => panelCalls.Add("muted " + muted);
        panel.OnMeetingEnd += () => panelCalls.Add("end");

        Assert.True(panel.MicDeviceConnectStatus && panel.VideoDeviceConnectStatus);
        Assert.False(controller.joinMeeting("not a number"));
        Assert.True(controller.joinMeeting("1234567890"));
        Assert.Equal((EAppMainStage.K_IDEL, EAppMainStage.K_CONNECTING), stages.Next());
        Assert.Equal((EAppMainStage.K_CONNECTING, EAppMainStage.K_IN_MEETING), stages.Next());
        Assert.Equal("id 1234567890", panelCalls.Next());
        Assert.Equal("1234567890", controller.getMeetingModel().getMeetingId());
        Assert.False(controller.joinMeeting("555"));

        panel.setAudioMuteStatus(true);
        Assert.Equal("muted True", panelCalls.Next());
        Assert.True(inMeeting.isMute());
        controller.startLocalShare();
        Assert.True(panel.isShowStopShareText());

        Assert.True(controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION));
        Assert.Equal((EAppMainStage.K_IN_MEETING, EAppMainStage.K_IDEL), stages.Next());
        Assert.Equal("end", panelCalls.Next());
        Assert.Equal(ELeaveMeetingReason.K_BY_ACTION, controller.getMeetingModel().getLeaveMeetingReason());
        Assert.False(panel.isShowStopShareText());
        Assert.False(controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION));
        inMeeting.setAudioMuteStatus(false);
    }

    [Fact]
    public void ACreatedMeetingMakesTheRoomItsHostAndEndsForAll()
    {
        using var controller = new RoomsBeldavoMeetingController();
        var stages = new Calls<EAppMainStage>();
        controller.OnMeetingStageUpdate += (old, now) => stages.Add(now.getMainStage());

        controller.createMeeting();
        Assert.Equal(EAppMainStage.K_CONNECTING, stages.Next());
        Assert.Equal(EAppMainStage.K_IN_MEETING, stages.Next());
        Assert.Equal(ERoomParticipantRole.HOST, controller.getCurrentUserRole());
        Assert.True(controller.getMeetingModel().isMeetingCreateBySelf());

        controller.endMeeting(ELeaveMeetingReason.K_BY_ACTION);
        Assert.Equal(EAppMainStage.K_IDEL, stages.Next());
        Assert.Equal(ELeaveMeetingReason.K_END_MEETING, controller.getMeetingModel().getLeaveMeetingReason());
    }
}

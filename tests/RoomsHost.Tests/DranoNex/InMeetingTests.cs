using DranoNex;
using DranoNex.ViewModels;
using Ixvalin;
using Ixvalin.Controllers;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class InMeetingTests
{
    [Fact]
    public void ReactionsSentIntoTheMeetingReachItsViews()
    {
        using var controller = new RoomsBeldavoMeetingController();
        var added = new Calls<BulletReaction>();
        controller.OnBulletReactionAdd += reactions => added.Add(reactions.Single());
        var early = new BulletReaction { id = "r0", code = "🎉" };
        var sent = new BulletReaction { id = "r1", code = "😀", isMe = true };

        controller.pushBulletReaction("controller", new() { early });
        Assert.True(controller.joinMeeting("1234567890"));
        controller.pushBulletReaction("controller", new() { sent });
        Assert.Same(sent, added.Next());
        controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION);
    }

    [Fact]
    public void ParticipantListHoldsTheRoomWithItsMuteState()
    {
        using var controller = new RoomsBeldavoMeetingController();
        using var participants = new TsMeetingParticipantsOperationViewModel();
        using var toolbar = new TsInMeetingControlPanelViewModel();
        var counts = new Calls<int>();
        participants.OnParticipantsCount += counts.Add;

        Assert.True(controller.joinMeeting("1234567890"));
        Assert.Equal(1, counts.Next());
        Assert.True(participants.getParticipantsByPageIndex(0, 1).Single().isMe());
        toolbar.setAudioMuteStatus(true);
        Assert.Equal(1, counts.Next());
        Assert.True(participants.getParticipantsByPageIndex(0, 1).Single().isAudioMute());
        toolbar.setAudioMuteStatus(false);
        Assert.Equal(1, counts.Next());
        controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION);
        Assert.Equal(0, counts.Next());
    }

    [Fact]
    public void AssigningNoModeratorLeavesTheMeetingTheRoomIsAloneIn()
    {
        using var controller = new RoomsBeldavoMeetingController();
        using var moderators = new TsMeetingAssignModeratorViewModel();
        var stages = new Calls<EAppMainStage>();
        var assigned = new Calls<bool>();
        controller.OnMeetingStageUpdate += (old, now) => stages.Add(now.getMainStage());
        moderators.OnAssignModerator += assigned.Add;

        controller.createMeeting();
        Assert.Equal(EAppMainStage.K_CONNECTING, stages.Next());
        Assert.Equal(EAppMainStage.K_IN_MEETING, stages.Next());
        Assert.True(moderators.isCurrentUserHostOrModerator());
        Assert.Equal(0, moderators.count());
        moderators.assignModerators();
        Assert.False(assigned.Next());
        moderators.assignNoModerator();
        Assert.Equal(EAppMainStage.K_IDEL, stages.Next());
    }

    [Fact]
    public void InvitationsFindColleaguesAndNameTheMeeting()
    {
        using var controller = new RoomsBeldavoMeetingController();
        using var company = new TsRoomInviteByCompanyViewModel();
        using var email = new TsRoomInviteByEmailViewModel();
        var found = new Calls<int>();
        var contents = new Calls<string>();
        company.OnSearchResultReady += found.Add;
        email.OnContent += contents.Add;

        company.search("patel");
        Assert.Equal(1, found.Next());
        Assert.Equal("Raj Patel", company.getSearchResultList(0, 10).Single().getDisplayName());
        Assert.True(controller.joinMeeting("1234567890"));
        email.getEmailTemplateAsync();
        Assert.Contains("Meeting ID: 1234567890", contents.Next());
        controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION);
    }

    [Fact]
    public void MeetingEventsRaiseTheirBanners()
    {
        using var controller = new RoomsBeldavoMeetingController();
        using var banners = new BannerViewModel();
        var shown = new Calls<(string, bool)>();
        banners.OnRoomsUiEvent += (uiEvent, hidden) => shown.Add((uiEvent.name, hidden));

        Assert.True(controller.joinMeeting("1234567890"));
        Assert.Equal(("JoinLoading", false), shown.Next());
        Assert.Equal(("JoinLoading", true), shown.Next());
        controller.startLocalShare();
        controller.stopPresentation();
        Assert.Equal((nameof(BeldavoEventName.BeldavoEventLocalParticipantStopSharing), false), shown.Next());
        controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION);
    }
}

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
    public void InMeetingViewShowsTheLayoutItsDisplayKeeps()
    {
        using var settings = new LayoutModeSettingController();
        using var controller = new RoomsBeldavoMeetingController();
        using var view = new InmeetingViewModel();
        var layouts = new Calls<EHostMeetingLayoutType>();
        view.OnMeetingLayoutModeChanged += (layout, isWhiteboardOpen) => layouts.Add(layout);
        view.bindDisplayInfo("layout-display");
        settings.getLayoutModeViewModel("layout-display").setLayoutMode(ELayoutMode.ACTIVE_SPEAKER, false);

        Assert.True(controller.joinMeeting("1234567890"));
        Assert.Equal(EHostMeetingLayoutType.ACTIVE_SPEAKER_VIEW, layouts.Next());
        settings.getLayoutModeViewModel("other-display").setLayoutMode(ELayoutMode.FILM_STRIP, false);
        settings.getLayoutModeViewModel("layout-display").setLayoutMode(ELayoutMode.CONTENT_ONLY, true);
        controller.startLocalShare();
        Assert.Equal(EHostMeetingLayoutType.CONTENT_ONLY_VIEW, layouts.Next());
        controller.cancelLocalShare();
        Assert.Equal(EHostMeetingLayoutType.ACTIVE_SPEAKER_VIEW, layouts.Next());
        controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION);
    }

    [Fact]
    public void ReactionSummaryCountsTheReactionsSentIntoTheMeeting()
    {
        using var controller = new RoomsBeldavoMeetingController();
        using var view = new InmeetingViewModel();
        var summaries = new Calls<(int, int, int)>();
        view.OnReactionSummary += (raiseHand, speedUp, slowDown) => summaries.Add((raiseHand, speedUp, slowDown));
        var reactions = new Reactions { [Ixvalin.EReactionAction.RAISE_HAND] = 2, [Ixvalin.EReactionAction.SLOW_DOWN] = 1 };

        controller.pushReactionChanged("controller", reactions);
        Assert.True(controller.joinMeeting("1234567890"));
        controller.pushReactionChanged("controller", reactions);
        Assert.Equal((2, 0, 1), summaries.Next());
        Assert.Equal(2, view.getReactionSummary(global::DranoNex.EReactionAction.RAISE_HAND));
        controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION);
        Assert.Equal((0, 0, 0), summaries.Next());
    }

    private sealed class Reactions : Dictionary<Ixvalin.EReactionAction, int>, IMeetingReactionModel
    {
        public int getReactionCountByAction(Ixvalin.EReactionAction action, bool includeMyself) => this.GetValueOrDefault(action);
        public Dictionary<Ixvalin.EReactionAction, int> getAllReactionsCount() => this;
        public Dictionary<string, int> getAggregatedReactions() => new();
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

using Ixvalin;
using RoomsHost.Common.UIControllers;
using RoomsHost.UIController;
using RoomsHost.Tests.App.ViewModels;
using RoomsHost.Tests.Common;
using RoomsHost.Tests.DranoNex;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Toolbar.Invite;
using Xunit;

namespace RoomsHost.Tests.App.Services;

[Collection("NativeCore")]
public class InMeetingTests
{
    public InMeetingTests() => TestLog.Ensure();

    [Fact]
    public void TheDebugPanelsJoinPutsTheRoomInTheMeetingAndItsLeaveTakesItOut()
    {
        var service = JoinedPartsTests.Meeting(out var inMeeting);
        using var debug = new UIDebugPanelViewModel();
        try
        {
            // The 004 debug panel's JoinMeeting and LeaveMeeting.
            debug.joinMeeting("1234567890");
            Assert.True(inMeeting.Next());
            Assert.True(service.IsInMeeting);
            debug.leaveMeeting();
            Assert.False(inMeeting.Next());
            Assert.False(service.IsInMeeting);
        }
        finally
        {
            service.Clean();
        }
    }

    [Fact]
    public void AReactionModelPushedIntoTheMeetingReachesTheMeetingServicesController()
    {
        var service = JoinedPartsTests.Meeting(out var inMeeting);
        var changed = new Calls<IMeetingReactionModel>();
        service.Controller.OnReactionChanged += changed.Add;
        // RAISE_HAND has a count of 2. Every other action reads as 0 through GetValueOrDefault.
        var reactions = new Reactions { [EReactionAction.RAISE_HAND] = 2 };
        try
        {
            Assert.True(service.Controller.joinMeeting("1234567890"));
            Assert.True(inMeeting.Next());
            // The model the reactions' emoji container reads its aggregated reactions from.
            service.Controller.pushReactionChanged("controller", reactions);
            // The very object pushed arrives, not a copy of it.
            Assert.Same(reactions, changed.Next());
        }
        finally
        {
            service.Controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION);
            service.Clean();
        }
    }

    /// <summary>
    /// A minimal model: includeMyself is ignored and there are no aggregated reactions.
    /// </summary>
    private sealed class Reactions : Dictionary<EReactionAction, int>, IMeetingReactionModel
    {
        public int getReactionCountByAction(EReactionAction action, bool includeMyself) => this.GetValueOrDefault(action);
        public Dictionary<EReactionAction, int> getAllReactionsCount() => this;
        public Dictionary<string, int> getAggregatedReactions() => new();
    }

    [Fact]
    public void InAMeetingTheDirectoryTabMayInviteAndSearches()
    {
        var service = JoinedPartsTests.Meeting(out var inMeeting);
        var company = new RoomInviteByCompanyViewModel();
        var allowed = new Calls<bool>();
        var found = new Calls<int>();
        company.ViewModelController.OnIsAllowInvite += allowed.Add;
        company.ViewModelController.OnSearchResultReady += found.Add;
        try
        {
            // The meeting is joined before the tab starts, so the first invite permission the tab
            // raises is the in-meeting one.
            Assert.True(service.Controller.joinMeeting("1234567890"));
            Assert.True(inMeeting.Next());
            company.Init(new LogTransInfo());
            company.Start(new LogTransInfo());
            Assert.True(allowed.Next());
            Assert.True(company.ViewModelController.IsAllowInvite);
            // The directory tab's search bar, then the page of results it loads.
            company.ViewModelController.search("ann");
            Assert.Equal(1, found.Next());
            // Page 0 of up to 20 results holds exactly the one match.
            Assert.Equal("Ann Lee", Assert.Single(company.ViewModelController.getSearchResultList(0, 20)).getDisplayName());
        }
        finally
        {
            // The tab is cleaned before the meeting is left, and the service is cleaned last.
            company.Clean(new LogTransInfo());
            service.Controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION);
            service.Clean();
        }
    }

    [Fact]
    public void AWebinarJoinedByItsLinkIsPreJoinedThenReportedUntilLeft()
    {
        // WebinarAttendeeMeetingService holds WPF types: its controller is what it hears from.
        using var controller = new UIWebinarAttendeeController();
        var events = new Calls<string>();
        controller.OnPreJoinAttendee += _ => events.Add("prejoin");
        controller.OnWebinarStatusUpdated += _ => events.Add("status");
        controller.OnLeaveFromController += () => events.Add("left");

        // The debug panel's join by link, then its leave.
        controller.MockJoinWebinarByUrl("https://webinar.example.invalid/w/98765");
        Assert.Equal("prejoin", events.Next());
        Assert.Equal("status", events.Next());
        controller.MockLeaveWebinar();
        // Status events that arrive before "left" are passed over.
        events.Next(e => e == "left");
    }
}

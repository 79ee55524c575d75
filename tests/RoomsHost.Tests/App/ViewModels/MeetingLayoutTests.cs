using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Tests.Common;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using Xunit;

namespace RoomsHost.Tests.App.ViewModels;

public class MeetingLayoutTests
{
    [Theory]
    [InlineData(EHostMeetingLayoutType.ASSIGNMENT, EHostMeetingLayoutType.MIX, true)]
    [InlineData(EHostMeetingLayoutType.GALLERY_VIEW, EHostMeetingLayoutType.GALLERY_VIEW, true)]
    [InlineData(EHostMeetingLayoutType.ASSIGNMENT, EHostMeetingLayoutType.GALLERY_VIEW, false)]
    public void AssignmentAndMixCountAsOneLayout(EHostMeetingLayoutType? current, EHostMeetingLayoutType next, bool same)
    {
        // IsEqual treats ASSIGNMENT and MIX as the same layout; any other pair is equal only when
        // the values match.
        Assert.Equal(same, current.IsEqual(next));
    }

    [Fact]
    public void AHiddenReactionShowsAgainWhenItIsSentAgain()
    {
        TestLog.Ensure();
        var reactions = new ReactionsViewModel();
        reactions.UpdateReactionFeedback(new LogTransInfo(), EFeedbackType.RAISE_HAND);
        reactions.HideReactions(new LogTransInfo());
        // Sending the same reaction after hiding must set it again instead of being skipped as
        // unchanged.
        reactions.UpdateReactionFeedback(new LogTransInfo(), EFeedbackType.RAISE_HAND);
        Assert.Equal(EFeedbackType.RAISE_HAND, reactions.FeedbackType);
    }
}

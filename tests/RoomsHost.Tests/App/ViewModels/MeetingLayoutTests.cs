using DranoNex;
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
        Assert.Equal(same, current.IsEqual(next));
    }
}

using Ixvalin;
using Ixvalin.Controllers;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class WebinarTests
{
    [Fact]
    public void JoiningAndLeavingMoveTheWebinarStatus()
    {
        using var controller = new WebinarAttendeeController();
        var statuses = new Calls<WebinarStatus>();
        var errors = new Calls<WebinarCode>();
        controller.OnWebinarStatusUpdated += statuses.Add;
        controller.OnWebinarErrorCodeUpdated += errors.Add;
        controller.OnLeaveFromController += () => statuses.Add(WebinarStatus.UNKNOWN);

        controller.joinWebinarByUrl("not a link");
        Assert.Equal(WebinarCode.URLERROR, errors.Next());
        controller.joinWebinarByUrl("https://webinar.example.invalid/w/98765");
        Assert.Equal(WebinarStatus.CONNECTING, statuses.Next());
        Assert.Equal(WebinarStatus.WAITING_HOST_START, statuses.Next());
        Assert.True(controller.getIsJoined());
        Assert.Equal("98765", controller.getWebinarMeetingId());

        Assert.Equal(WebinarIxvalinCode.EMAILFORMATINVALID, controller.joinWithEmail("not-an-address"));
        Assert.Equal(WebinarIxvalinCode.SUCCESS, controller.joinWithEmail("ann@example.com"));
        Assert.Equal(WebinarStatus.CONNECTING, statuses.Next());
        Assert.Equal(WebinarStatus.WAITING_HOST_START, statuses.Next());

        controller.leaveWebinar();
        Assert.Equal(WebinarStatus.LEAVEBEFOREENDED, statuses.Next());
        Assert.Equal(WebinarStatus.UNKNOWN, statuses.Next());
        Assert.False(controller.getIsJoined());
    }
}

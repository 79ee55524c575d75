using Ixvalin;
using Ixvalin.Controllers;
using Ixvalin.ViewModels;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class CalendarTests
{
    [Fact]
    public void SchedulerReservesAFreeSlotOnceAndCancelsIt()
    {
        using var scheduler = new SchedulerHomeViewModel();
        using var checkIn = new ScheduleCheckInController();
        var reserved = new Calls<bool>();
        var cancelled = new Calls<bool>();
        scheduler.OnReserveRoomsResult += reserved.Add;
        scheduler.OnCancelRoomsResult += cancelled.Add;

        TimeSlot slot = scheduler.getNextQuarterHourAvailableSlot();
        Assert.False(scheduler.checkReserveConflict(slot.startTime, slot.endTime));
        scheduler.reserve(slot.startTime, slot.endTime, "Ad hoc", scheduler.generatePwd(), false, new List<InviteAttendeeInfo>());
        Assert.True(reserved.Next());
        Assert.True(scheduler.checkReserveConflict(slot.startTime, slot.endTime));
        scheduler.reserve(slot.startTime, slot.endTime, "Twice", "", false, new List<InviteAttendeeInfo>());
        Assert.False(reserved.Next());

        string id = checkIn.getCheckInStatus().Single(e => e.startTime == slot.startTime).id;
        scheduler.cancelReserve(id);
        Assert.True(cancelled.Next());
        Assert.False(scheduler.checkReserveConflict(slot.startTime, slot.endTime));
        scheduler.cancelReserve(id);
        Assert.False(cancelled.Next());
    }

    [Fact]
    public void CheckInAndCheckOutChangeTheEventsState()
    {
        using var controller = new ScheduleCheckInController();
        var checkIns = new Calls<(string, bool)>();
        var checkOuts = new Calls<(string, bool)>();
        controller.OnCheckInResult += (id, success) => checkIns.Add((id, success));
        controller.OnCheckOutResult += (id, success) => checkOuts.Add((id, success));

        string open = controller.getCheckInStatus().First(e => e.status == ECheckInStatus.AVAILABLE).id;
        controller.checkOut(open);
        Assert.Equal((open, false), checkOuts.Next());
        controller.checkIn("no-such-event", false);
        Assert.Equal(("no-such-event", false), checkIns.Next());

        controller.checkIn(open, false);
        Assert.Equal((open, true), checkIns.Next());
        Assert.Equal(ECheckInStatus.CHECKEDIN, controller.getCheckInStatus().Single(e => e.id == open).status);
        controller.checkOut(open);
        Assert.Equal((open, true), checkOuts.Next());
        Assert.NotEqual(ECheckInStatus.CHECKEDIN, controller.getCheckInStatus().Single(e => e.id == open).status);
    }
}

using Ixvalin;
using Ixvalin.Controllers;
using Ixvalin.ViewModels;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

/// <summary>
/// The scheduler and the check-in controller have no caller in 004 or 005: their work starts at
/// these 003 classes, whose results come as their own events.
/// </summary>
[Collection("NativeCore")]
public class CalendarTests
{
    [Fact]
    public void SchedulerReservesAFreeSlotAndCancelsIt()
    {
        using var scheduler = new SchedulerHomeViewModel();
        using var checkIn = new ScheduleCheckInController();
        // Results arrive on the core's thread. Next waits for them or fails after five seconds.
        var reserved = new Calls<bool>();
        var cancelled = new Calls<bool>();
        scheduler.OnReserveRoomsResult += reserved.Add;
        scheduler.OnCancelRoomsResult += cancelled.Add;

        // The next quarter-hour slot is free, so reserving it must succeed.
        TimeSlot slot = scheduler.getNextQuarterHourAvailableSlot();
        scheduler.reserve(slot.startTime, slot.endTime, "Ad hoc", scheduler.generatePwd(), false, new List<InviteAttendeeInfo>());
        Assert.True(reserved.Next());
        // The reserve result carries no id, so the event is found by its start time. Single fails
        // unless exactly one event starts then.
        scheduler.cancelReserve(checkIn.getCheckInStatus().Single(e => e.startTime == slot.startTime).id);
        Assert.True(cancelled.Next());
    }

    [Fact]
    public void CheckInAndCheckOutReportTheirEvent()
    {
        using var controller = new ScheduleCheckInController();
        var results = new Calls<(string, string, bool)>();
        controller.OnCheckInResult += (id, success) => results.Add(("in", id, success));
        controller.OnCheckOutResult += (id, success) => results.Add(("out", id, success));

        // Check-in needs an AVAILABLE event. First throws if there is none.
        string open = controller.getCheckInStatus().First(e => e.status == ECheckInStatus.AVAILABLE).id;
        controller.checkIn(open, false);
        Assert.Equal(("in", open, true), results.Next());
        controller.checkOut(open);
        Assert.Equal(("out", open, true), results.Next());
    }
}

// Stands in for the native meeting core, which cannot be had: the room's calendar (upcoming
// meetings, the scheduler's reservations, check-in and check-out).
using DranoNex;
using Ixvalin;

namespace NativeCore;

/// <summary>One meeting of the room's calendar; the scheduler hands it out as its upcoming info.</summary>
internal sealed class CalendarEvent : UpcomingInfoViewModel
{
    public string id;
    public string meetingId;
    public string title;
    public string organizer;
    /// <summary>Another service's meeting (ZOOM, TEAMS...), joined through its SIP gateway.</summary>
    public string meetingType;
    public string sipProvider;
    /// <summary>Minutes from the moment the stand-in starts, as calendar.json gives them.</summary>
    public int start;
    public int end;
    /// <summary>Unix time in seconds.</summary>
    public long startTime;
    public long endTime;
    public long checkInTime;
}

/// <summary>The room's calendar for the day (calendar.json), shared by the calendar objects.</summary>
internal static class Calendar
{
    private sealed class CalendarData
    {
        public int checkInAdvanceMinutes;
        public int checkInTimeoutMinutes;
        public List<CalendarEvent> events;
    }

    private static readonly List<CalendarEvent> s_events;
    private static readonly Timer s_next = new(_ => Core.Post(Changed));
    private static int s_nextId;

    static Calendar()
    {
        CalendarData data = Core.Data<CalendarData>("calendar.json");
        long now = Now;
        s_events = data.events;
        s_events.ForEach(e => (e.startTime, e.endTime) = (now + e.start * 60L, now + e.end * 60L));
        AdvanceMinutes = data.checkInAdvanceMinutes;
        TimeoutMinutes = data.checkInTimeoutMinutes;
        WakeAtNextChange();
    }

    /// <summary>The calendar changes again when its next meeting starts or ends.</summary>
    private static void WakeAtNextChange()
    {
        long now = Now, next = Day.SelectMany(e => new[] { e.startTime, e.endTime }).Where(t => t > now).DefaultIfEmpty(0).Min();
        s_next.Change(next > 0 ? TimeSpan.FromSeconds(next - now) : Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
    }

    public static int AdvanceMinutes { get; set; }
    public static int TimeoutMinutes { get; set; }

    public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    /// <summary>The day's meetings, in order.</summary>
    public static List<CalendarEvent> Day
    {
        get { lock (s_events) { return s_events.OrderBy(e => e.startTime).ToList(); } }
    }

    /// <summary>The meetings that have not ended yet.</summary>
    public static List<UpcomingInfoViewModel> Upcoming => Day.Where(e => e.endTime > Now).Cast<UpcomingInfoViewModel>().ToList();

    public static CalendarEvent Find(string id) => Day.FirstOrDefault(e => e.id == id);

    /// <summary>Joins a meeting of the calendar: the room's own, or another service's through SIP.</summary>
    public static bool Join(CalendarEvent e) => string.IsNullOrEmpty(e.sipProvider) ? Meeting.Join(e.meetingId, "", false) : Calls.JoinSip(e);

    /// <summary>The touch panel's cards: the meetings that have not ended yet.</summary>
    public static List<IJoinNowEvent> Cards()
    {
        long now = Now;
        return Day.Where(e => e.endTime > now).Select(e => NativeObject.Make<IJoinNowEvent>(("EventIdentifier", e.id), ("Title", e.title),
            ("Organizer", e.organizer), ("OrganizerName", e.organizer), ("StartTime", e.startTime), ("EndTime", e.endTime), ("ConferenceData", e.meetingId),
            ("EventStatus", e.startTime <= now ? EJoinNowEventStatus.ONGOING : e.startTime - now <= 15 * 60 ? EJoinNowEventStatus.UPCOMING : EJoinNowEventStatus.IDLE)))
            .ToList();
    }

    public static bool Conflicts(long start, long end)
    {
        lock (s_events) { return s_events.Any(e => e.startTime < end && start < e.endTime); }
    }

    public static bool Reserve(long start, long end, string title)
    {
        lock (s_events)
        {
            if (start >= end || end <= Now || Conflicts(start, end))
                return false;
            s_events.Add(new CalendarEvent { id = "res-" + ++s_nextId, meetingId = Meeting.NewMeetingId(), title = title, organizer = Account.Room?.displayName ?? "", startTime = start, endTime = end });
        }
        Changed();
        return true;
    }

    public static bool Cancel(string id)
    {
        bool removed;
        lock (s_events) { removed = s_events.RemoveAll(e => e.id == id) > 0; }
        if (removed)
            Changed();
        return removed;
    }

    /// <summary>The first time from start on when the room is free for length seconds.</summary>
    public static long FirstFree(long start, long length)
    {
        while (true)
        {
            long busyUntil = Day.Where(e => e.startTime < start + length && start < e.endTime).Select(e => e.endTime).DefaultIfEmpty(start).Max();
            if (busyUntil <= start)
                return start;
            start = busyUntil;
        }
    }

    public static ECheckInStatus CheckInStatus(CalendarEvent e)
    {
        long now = Now;
        if (e.checkInTime > 0 && now < e.endTime)
            return ECheckInStatus.CHECKEDIN;
        bool open = now >= e.startTime - AdvanceMinutes * 60L && now < Math.Min(e.endTime, e.startTime + TimeoutMinutes * 60L);
        return open ? ECheckInStatus.AVAILABLE : ECheckInStatus.UNAVAILBLE;
    }

    public static List<CheckInEventInfo> CheckInList()
        => Day.Select(e => new CheckInEventInfo { id = e.id, status = CheckInStatus(e), startTime = e.startTime, endTime = e.endTime, checkInTime = e.checkInTime }).ToList();

    public static ESchedulerRoomStatus RoomStatus()
    {
        List<CalendarEvent> day = Day;
        if (day.Any(e => e.startTime <= Now && Now < e.endTime))
            return ESchedulerRoomStatus.KBUSY;
        return day.Any(e => CheckInStatus(e) == ECheckInStatus.AVAILABLE) ? ESchedulerRoomStatus.KWAITING : ESchedulerRoomStatus.KAVAILABLE;
    }

    /// <summary>The longest quick reservation that fits before the next meeting.</summary>
    public static ESchedulerReserveStatus ReserveStatus()
    {
        long now = Now;
        if (FirstFree(now, 1) > now)
            return ESchedulerReserveStatus.KRESERVE;
        long next = Day.Where(e => e.startTime > now).Select(e => e.startTime).DefaultIfEmpty(long.MaxValue).Min();
        long free = (next - now) / 60;
        return free >= 60 ? ESchedulerReserveStatus.KRESERVE60M : free >= 45 ? ESchedulerReserveStatus.KRESERVE45M
            : free >= 30 ? ESchedulerReserveStatus.KRESERVE30M : free >= 15 ? ESchedulerReserveStatus.KRESERVE15M : ESchedulerReserveStatus.KRESERVE;
    }

    public static List<RoomUpcomingInfoSource> Sources()
    {
        long now = Now;
        return Day.Where(e => e.endTime > now).Select((e, i) => new RoomUpcomingInfoSource
        {
            meetingId = e.meetingId, title = e.title, organizer = e.organizer, startTime = e.startTime, endTime = e.endTime,
            status = e.startTime <= now ? "ONGOING" : e.startTime - now <= 15 * 60 ? "UPCOMING" : "IDLE",
            isHighlight = e.startTime <= now, isCardView = i == 0, meetingType = e.meetingType ?? "", meetingActionType = "", sipProvider = e.sipProvider ?? "", fullDailInNumber = "",
            meetingDisplayStyle = ERoomsUpcomingEventDisplayStyle.TITLE_START_END_TIME,
        }).ToList();
    }

    /// <summary>Tells every calendar view that the calendar changed.</summary>
    public static void Changed()
    {
        List<UpcomingInfoViewModel> upcoming = Upcoming;
        NativeObject.Broadcast<IRoomUpcomingInfoViewModelSink>(s => s.onUpcomingInfoListUpdated(Sources()));
        NativeObject.Broadcast<ISchedulerTodayUpcomingViewModelControllerDelegate>(d => d.onUpcomingMeetingListUpdate(upcoming));
        NativeObject.Broadcast<ISchedulerHomeViewModelControllerDelegate>(d =>
        {
            d.onUpcomingMeetingListUpdate(upcoming);
            d.onRoomsStatusUpdate(RoomStatus());
        });
        NativeObject.Broadcast<IScheduleCheckInControllerDelegate>(d => d.onCheckInStatusUpdate(CheckInList()));
        NativeObject.Broadcast<ITsHomeControlPanelViewModelSink>(s => s.onCardViewEventUpdated(Cards()));
        WakeAtNextChange();
    }
}

[NativeBehaviour(typeof(IRoomUpcomingInfoViewModel))]
internal class RoomUpcomingInfo : NativeObject
{
    /// <summary>The day's list comes on init; it comes again whenever the calendar changes.</summary>
    public void init() => loadUpcomingInfo();

    public void loadUpcomingInfo() => Core.Post(() => Notify<IRoomUpcomingInfoViewModelSink>(s => s.onUpcomingInfoListUpdated(Calendar.Sources())));

    public List<RoomUpcomingInfoSource> getUpcomingInfoList() => Calendar.Sources();

    public void joinScheduledMeetingById(string meetingId)
    {
        if (Calendar.Day.FirstOrDefault(e => e.meetingId == meetingId) is { } e)
            Calendar.Join(e);
        else
            Meeting.Join(meetingId, "", false);
    }
}

[NativeBehaviour(typeof(ISchedulerTodayUpcomingViewModelController))]
internal class SchedulerTodayUpcomingController : NativeObject
{
    public void loadUpcomingInfoViewModel()
        => Core.Post(() => Notify<ISchedulerTodayUpcomingViewModelControllerDelegate>(d => d.onUpcomingMeetingListUpdate(Calendar.Upcoming)));

    public List<UpcomingInfoViewModel> getUpcomingInfoViewModelList() => Calendar.Upcoming;

    public void cancelReserve(string eventId)
        => Core.Post(() => Notify<ISchedulerTodayUpcomingViewModelControllerDelegate>(d => d.onCancelRoomsResult(Calendar.Cancel(eventId))));
}

[NativeBehaviour(typeof(ISchedulerHomeViewModelController))]
internal class SchedulerHomeController : NativeObject
{
    private void Result(Action<ISchedulerHomeViewModelControllerDelegate> call) => Core.Post(() => Notify(call));

    public void loadUpcomingInfoViewModel() => Result(d =>
    {
        d.onUpcomingMeetingListUpdate(Calendar.Upcoming);
        d.onRoomsStatusUpdate(Calendar.RoomStatus());
        d.onReserveStatusUpdate(Calendar.ReserveStatus());
    });

    public ESchedulerRoomStatus getRoomsStatus() => Calendar.RoomStatus();

    public ESchedulerReserveStatus getReserveStatus() => Calendar.ReserveStatus();

    public string generatePwd() => Random.Shared.Next(1000000).ToString("D6");

    public long getNextFreeStartTime() => Calendar.FirstFree(Calendar.Now, 1);

    public bool checkReserveConflict(long startTime, long endTime) => Calendar.Conflicts(startTime, endTime);

    public void quickReserve(ESchedulerReserveStatus status, string title)
    {
        int minutes = 15 * (int)status;
        long now = Calendar.Now;
        Result(d =>
        {
            bool success = minutes > 0 && Calendar.Reserve(now, now + minutes * 60L, title);
            d.onReserveRoomsResult(success);
            if (!success)
                d.onBookOtherStartTime(Calendar.FirstFree(now, minutes * 60L));
        });
    }

    public void reserve(long startTime, long endTime, string title, string pwd, bool waitingRoom, List<InviteAttendeeInfo> attendees)
        => Result(d => d.onReserveRoomsResult(Calendar.Reserve(startTime, endTime, title)));

    public void cancelReserve(string eventId) => Result(d => d.onCancelRoomsResult(Calendar.Cancel(eventId)));

    /// <summary>The first half hour, starting on a quarter hour from now, that the calendar leaves free.</summary>
    public TimeSlot getNextQuarterHourAvailableSlot()
    {
        long start = (Calendar.Now + 899) / 900 * 900;
        while (Calendar.FirstFree(start, 1800) != start)
            start += 900;
        return new TimeSlot { startTime = start, endTime = start + 1800 };
    }
}

[NativeBehaviour(typeof(IScheduleCheckInController))]
internal class ScheduleCheckInController : NativeObject
{
    public List<CheckInEventInfo> getCheckInStatus() => Calendar.CheckInList();

    public void checkIn(string eventId, bool isAuto) => Core.Post(() =>
    {
        CalendarEvent e = Calendar.Find(eventId);
        bool success = e != null && Calendar.CheckInStatus(e) == ECheckInStatus.AVAILABLE;
        if (success)
            e.checkInTime = Calendar.Now;
        Notify<IScheduleCheckInControllerDelegate>(d => d.onCheckInResult(eventId, success));
        if (success)
            Calendar.Changed();
    });

    /// <summary>Checking out releases the room: the meeting ends now.</summary>
    public void checkOut(string eventId) => Core.Post(() =>
    {
        CalendarEvent e = Calendar.Find(eventId);
        bool success = e != null && Calendar.CheckInStatus(e) == ECheckInStatus.CHECKEDIN;
        if (success)
        {
            Notify<IScheduleCheckInControllerDelegate>(d => d.onCheckOutStarting(eventId, false));
            e.endTime = Calendar.Now;
        }
        Notify<IScheduleCheckInControllerDelegate>(d => d.onCheckOutResult(eventId, success));
        if (success)
            Calendar.Changed();
    });

    public int getCheckinAdvanceTime() => Calendar.AdvanceMinutes;

    public int getCheckinTimeout() => Calendar.TimeoutMinutes;

    public void setCheckinAdvanceTime(int durationInMin)
    {
        Calendar.AdvanceMinutes = durationInMin;
        Keep("CheckinAdvanceTime", durationInMin);
    }

    public void setCheckinTimeout(int durationInMin)
    {
        Calendar.TimeoutMinutes = durationInMin;
        Keep("CheckinTimeout", durationInMin);
    }
}

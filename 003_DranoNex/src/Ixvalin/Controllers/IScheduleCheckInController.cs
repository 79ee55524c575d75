using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;
/// <summary>
/// Controller for schedule check-in management.
/// </summary>
public partial interface IScheduleCheckInController : IModel
{
    /// <summary>
    /// When show is false, countDownSeconds carries no meaning and the countdown UI is cleared;
    /// when show is true it holds the seconds left.
    /// </summary>
    public delegate void OnAutoReleaseWarningUpdateDelegate([MarshalAs(UnmanagedType.U1)] Boolean show, Int32 countDownSeconds);
    public delegate void OnCheckInFeatureEnabledChangedDelegate([MarshalAs(UnmanagedType.U1)] Boolean enabled);
    public delegate void OnCheckInResultDelegate(String id, [MarshalAs(UnmanagedType.U1)] Boolean success);
    /// <summary>
    /// Delivers the full current list rather than a change set, so handlers replace their data
    /// instead of merging it.
    /// </summary>
    public delegate void OnCheckInStatusUpdateDelegate(List<CheckInEventInfo> list);
    public delegate void OnCheckOutResultDelegate(String id, [MarshalAs(UnmanagedType.U1)] Boolean success);
    /// <summary>
    /// Raised before OnCheckOutResult; isAuto separates an automatic release from a user's
    /// check-out.
    /// </summary>
    public delegate void OnCheckOutStartingDelegate(String id, [MarshalAs(UnmanagedType.U1)] Boolean isAuto);
    /// <summary>
    /// Value is in minutes and matches what setCheckinAdvanceTime stored.
    /// </summary>
    public delegate void OnCheckinAdvanceTimeUpdatedDelegate(int durationInMin);
    /// <summary>
    /// Value is in minutes and matches what setCheckinTimeout stored.
    /// </summary>
    public delegate void OnCheckinTimeoutUpdatedDelegate(int durationInMin);
    /// <summary>
    /// Notify that check-in with given event id has been done.
    /// </summary>
    event OnCheckInResultDelegate OnCheckInResult;

    /// <summary>
    /// Notify that check-out with given event id has been done.
    /// </summary>
    event OnCheckOutResultDelegate OnCheckOutResult;

    /// <summary>
    /// Notify status changed.
    /// </summary>
    event OnCheckInStatusUpdateDelegate OnCheckInStatusUpdate;

    /// <summary>
    /// Notify AEM meetingCheckIn feature enabled status changed.
    /// </summary>
    event OnCheckInFeatureEnabledChangedDelegate OnCheckInFeatureEnabledChanged;

    /// <summary>
    /// Notify that auto-release timer was changed.
    /// If the show value is false, clear the countdown ui.
    /// </summary>
    event OnAutoReleaseWarningUpdateDelegate OnAutoReleaseWarningUpdate;

    /// <summary>
    /// Fires after the advance time changes, including changes made through setCheckinAdvanceTime.
    /// </summary>
    event IScheduleCheckInController.OnCheckinAdvanceTimeUpdatedDelegate OnCheckinAdvanceTimeUpdated;

    event IScheduleCheckInController.OnCheckinTimeoutUpdatedDelegate OnCheckinTimeoutUpdated;

    event OnCheckOutStartingDelegate OnCheckOutStarting;

    /// <summary>
    /// Pairs with clean; check-in events are raised only between the two.
    /// </summary>
    void initialize();
    void clean();
    /// <summary>
    /// A single delegate slot; a later call replaces the earlier one.
    /// </summary>
    void setDelegate(IScheduleCheckInControllerDelegate @delegate);
    /// <summary>
    /// Message -> RSP
    /// Check-In event with given id should be completed.
    /// </summary>
    /// <param name="eventId">Event id that is going to be checked in.</param>
    void checkIn(String eventId, [MarshalAs(UnmanagedType.U1)] Boolean isAuto);

    /// <summary>
    /// Check-In with an Url(e.g RoomMgrCard scanned Url).
    /// </summary>
    /// <param name="meetingLink">Url string that is going to be checked in.</param>
    void checkInWithMeetingLink(String meetingLink);
    /// <summary>
    /// Message -> RSP
    /// Check-Out event with given id should be completed.
    /// </summary>
    /// <param name="eventId">Event id that is going to be checked out.</param>
    void checkOut(String eventId);

    /// <summary>
    /// Check-Out with an Url(e.g RoomMgrCard scanned Url).
    /// </summary>
    /// <param name="meetingLink">Url string that is going to be checked out.</param>
    void checkOutWithMeetingLink(String meetingLink);

    /// <summary>
    /// Check the feature enabled value of MeetingCheckIn in AEM.
    /// </summary>
    /// <returns>
    /// true if Check-In feature is enabled.
    /// </returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean getCheckInFeatureEnabled();

    /// <summary>
    /// Set the check-in advance time limit.
    /// </summary>
    /// <param name="durationInMin">The interval time in minute.</param>
    void setCheckinAdvanceTime(Int32 durationInMin);

    /// <summary>
    /// Set the check-in timeout.
    /// </summary>
    /// <param name="durationInMin">The interval time in minute.</param>
    void setCheckinTimeout(Int32 durationInMin);

    /// <summary>
    /// Get the check-in advance time limit.
    /// </summary>
    /// <returns>The interval time in minute.</returns>
    Int32 getCheckinAdvanceTime();

    /// <summary>
    /// Get the check-in timeout.
    /// </summary>
    /// <returns>The interval time in minute.</returns>
    Int32 getCheckinTimeout();

    /// <summary>
    /// Returns the same list shape that OnCheckInStatusUpdate delivers, so it can seed the UI
    /// before the first event arrives.
    /// </summary>
    List<CheckInEventInfo> getCheckInStatus();

    /// <summary>
    /// Message -> RSP
    /// Get auto release count down seconds of a meeting instance.
    /// </summary>
    /// <returns>
    /// countDownSeconds in positive means auto-release timer is in progress.
    /// </returns>
    Int32 getAutoReleaseCountDown();
}

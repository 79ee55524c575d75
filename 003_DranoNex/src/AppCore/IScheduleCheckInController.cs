/*
 * Check-in and check-out by event id or by meeting link, plus the same settings as
 * IScheduleCheckInConnector and an auto-release countdown. The check-in and check-out calls return
 * void. The delegate has matching onCheckInResult and onCheckOutResult callbacks keyed by id.
 */
using System.Runtime;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IScheduleCheckInController
  {
    void initialize();
    void clean();
    void setDelegate(IScheduleCheckInControllerDelegate @delegate);
    /// <summary>
    /// isAuto separates automatic from manual check-in and crosses to native code as one byte.
    /// </summary>
    void checkIn(string eventId,  [MarshalAs(UnmanagedType.U1)] bool isAuto);
    void checkInWithMeetingLink(string meetingLink);
    void checkOut(string eventId);
    void checkOutWithMeetingLink(string meetingLink);
    [return: MarshalAs(UnmanagedType.U1)]
    bool getCheckInFeatureEnabled();
    void setCheckinAdvanceTime(int durationInMin);
    void setCheckinTimeout(int durationInMin);
    int getCheckinAdvanceTime();
    int getCheckinTimeout();
    List<CheckInEventInfo> getCheckInStatus();
    int getAutoReleaseCountDown();
  }
}

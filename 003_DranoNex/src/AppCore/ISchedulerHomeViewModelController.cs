/*
 * Room scheduling from the home screen: loads upcoming meetings, reports room and reserve status,
 * and reserves, quick-reserves, cancels or reschedules events by id. Times are passed as 64-bit
 * longs. A collection of ignored event ids is changed through add, remove and clear.
 */
using System;
using System.Runtime;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface ISchedulerHomeViewModelController
  {
    void initialize();
    void clean();
    void setDelegate(ISchedulerHomeViewModelControllerDelegate @delegate);
    void loadUpcomingInfoViewModel();
    ESchedulerRoomStatus getRoomsStatus();
    String generatePwd();
    long getNextFreeStartTime();
    ESchedulerReserveStatus getReserveStatus();
    void quickReserve(ESchedulerReserveStatus status, String title);
    void cancelReserve(String eventId);
    /// <summary>
    /// The start and end times are longs, waitingRoom crosses as a one-byte bool, and attendees is
    /// a list of InviteAttendeeInfo.
    /// </summary>
    void reserve(long startTime, long endTime, String title, String pwd, [MarshalAs(UnmanagedType.U1)] bool waitingRoom, List<InviteAttendeeInfo> attendees);
    [return: MarshalAs(UnmanagedType.U1)]
    bool checkReserveConflict(long startTime, long endTime);
    void updateEventTime(String eventId, long startTime, long endTime);
    void addIgnoredEventId(String eventId);
    void removeIgnoredEventId(String eventId);
    void clearIgnoredEventIds();
    TimeSlot getNextQuarterHourAvailableSlot();
  }
}

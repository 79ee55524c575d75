/*
 * Home screen callbacks: the upcoming meeting list, room and reserve status, one-byte success
 * flags for reserve, cancel and time update, and a start time passed as a long.
 */
using System.Runtime;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface ISchedulerHomeViewModelControllerDelegate
  {
    void onUpcomingMeetingListUpdate(List<UpcomingInfoViewModel> datalist);
    void onRoomsStatusUpdate(ESchedulerRoomStatus status);
    void onReserveStatusUpdate(ESchedulerReserveStatus status);
    void onReserveRoomsResult([MarshalAs(UnmanagedType.U1)] bool success);
    void onCancelRoomsResult([MarshalAs(UnmanagedType.U1)] bool success);
    void onBookOtherStartTime(long startTime);
    void onUpdateEventTimeResult([MarshalAs(UnmanagedType.U1)] bool success);
  }
}

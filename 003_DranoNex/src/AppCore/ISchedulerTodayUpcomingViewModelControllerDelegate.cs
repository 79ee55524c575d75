/*
 * Receives the upcoming meeting list, and a one-byte success flag after a cancellation.
 */
using System.Runtime;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface ISchedulerTodayUpcomingViewModelControllerDelegate
  {
    void onUpcomingMeetingListUpdate(List<UpcomingInfoViewModel> datalist);
    void onCancelRoomsResult([MarshalAs(UnmanagedType.U1)] bool success);
  }
}

/*
 * Check-in results and status: success flags for check-in and check-out keyed by id, the status
 * list, the enabled flag, and setting updates in minutes. It also reports an auto-release warning
 * and the start of a check-out with its isAuto flag.
 */
using System.Runtime;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IScheduleCheckInControllerDelegate
  {
    void onCheckInResult(string id,  [MarshalAs(UnmanagedType.U1)] bool success);
    void onCheckOutResult(string id,  [MarshalAs(UnmanagedType.U1)] bool success);
    void onCheckInStatusUpdate(List<CheckInEventInfo> list);
    void onCheckInFeatureEnabledChanged( [MarshalAs(UnmanagedType.U1)] bool enabled);
    /// <summary>
    /// show toggles the warning and countDownSeconds is in seconds, while the check-in settings are
    /// in minutes.
    /// </summary>
    void onAutoReleaseWarningUpdate( [MarshalAs(UnmanagedType.U1)] bool show,  int countDownSeconds);
    void onCheckinAdvanceTimeUpdated(int durationInMin);
    void onCheckinTimeoutUpdated(int durationInMin);
    void onCheckOutStarting(string id,  [MarshalAs(UnmanagedType.U1)] bool isAuto);
  }
}

/*
 * Receives the status list, the enabled flag as one byte, and new advance and timeout values in
 * minutes, matching the connector's getters.
 */
using System.Runtime;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IScheduleCheckInConnectorDelegate
  {
    void onCheckInStatusUpdate(List<CheckInEventInfo> list);
    void onCheckInFeatureEnabledChanged( [MarshalAs(UnmanagedType.U1)] bool enabled);
    void onCheckinAdvanceTimeUpdated(int durationInMin);
    void onCheckinTimeoutUpdated(int durationInMin);
  }
}

/*
 * Check-in settings and status: the enabled flag as a one-byte bool, the advance time and timeout
 * as whole minutes, and the CheckInEventInfo list. The delegate reports changes to each of these.
 */
using System.Runtime;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IScheduleCheckInConnector
  {
    void initialize();
    void clean();
    void setDelegate(IScheduleCheckInConnectorDelegate @delegate);
    [return: MarshalAs(UnmanagedType.U1)]
    bool getCheckInFeatureEnabled();
    void setCheckinAdvanceTime(int durationInMin);
    void setCheckinTimeout(int durationInMin);
    int getCheckinAdvanceTime();
    int getCheckinTimeout();
    List<CheckInEventInfo> getCheckInStatus();
    void refreshCheckInFeature();
  }
}

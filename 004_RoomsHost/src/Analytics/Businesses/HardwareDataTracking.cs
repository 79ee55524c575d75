/*
 * Tracks monitor plug and unplug events. It compares the window manager's current monitor list
 * with the count seen on the previous call, so a change is reported only when this is called after
 * it.
 */
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Extension;
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class HardwareDataTracking
    {
        /// <summary>
        /// Holds the last monitor count seen; 0 means there is no baseline yet, so the next
        /// differing count is stored without sending an event.
        /// </summary>
        private int _currentMonitorCount;

        public void TrackingAdjustMonitor()
        {
            System.Collections.Concurrent.ConcurrentDictionary<string, object> concurrentDictionary = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
            System.Collections.Generic.List<RoomsMonitor> roomsMonitors = RoomsHost.Utils.Windows.WindowManager.Instance.RoomsMonitors;
            // A null list or an unchanged count sends nothing.
            if (roomsMonitors != null)
            {
                if (_currentMonitorCount != roomsMonitors.Count)
                {
                    // Trace: a change from 0 to 2 only stores a baseline; 2 to 3 sends plug; 3 to
                    // 0 sends unplug and stores 0, so a later 0 to 1 is treated as a baseline
                    // again and sends nothing.
                    if (_currentMonitorCount == 0)
                    {
                        _currentMonitorCount = roomsMonitors.Count;
                        RoomsHost.Utils.Logger.Log.Instance.Info($"first time get _currentMonitorCount={_currentMonitorCount}");
                        return;
                    }
                    if (_currentMonitorCount < roomsMonitors.Count)
                    {
                        concurrentDictionary.AddValue("action", "plug ");
                        _currentMonitorCount = roomsMonitors.Count;
                    }
                    else
                    {
                        concurrentDictionary.AddValue("action", "unplug");
                        _currentMonitorCount = roomsMonitors.Count;
                    }
                    concurrentDictionary.AddValue("source", CommonServiceCenter.RoomsStateService.IsInMeetingView ? "in-meeting" : "out of meeting");
                    DataTracking.Track("BELDAVO_RoomsHost_adjustMonitor", concurrentDictionary);
                    RoomsHost.Utils.Logger.Log.Instance.Info($"_currentMonitorCount changed={_currentMonitorCount}");
                }
            }
        }
    }
}

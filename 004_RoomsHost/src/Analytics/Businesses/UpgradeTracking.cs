/*
 * Sends one upgrade-retry event with fixed software, device and times values; only outcome varies,
 * set to "Success" or "Failure" from isSuccess.
 */
using RoomsHost.Extension;
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class UpgradeTracking
    {
        public void TrackUpgrade(bool isSuccess)
        {
            System.Collections.Concurrent.ConcurrentDictionary<string, object> concurrentDictionary = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
            concurrentDictionary.AddValue("software", "Application");
            concurrentDictionary.AddValue("device", "Host");
            // times is always the literal "N/A"; no retry count is passed in.
            concurrentDictionary.AddValue("times", "N/A");
            concurrentDictionary.AddValue("outcome", isSuccess ? "Success" : "Failure");
            DataTracking.Track("BELDAVO_Room_upgrade_retry", concurrentDictionary);
        }
    }
}

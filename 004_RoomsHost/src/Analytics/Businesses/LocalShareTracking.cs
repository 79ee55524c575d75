/*
 * Maps the two local-share actions to their own event names and sends each one with no properties
 * through the public TapButton.
 */
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class LocalShareTracking
    {
        public void ConvertToMeeting()
        {
            TapButton("BELDAVO_RoomsHost_joinMeetingButton");
        }

        public void StopSharing()
        {
            TapButton("BELDAVO_RoomsHost_cancelProximityShare");
        }

        public void TapButton(string eventName)
        {
            DataTracking.Track(eventName);
        }
    }
}

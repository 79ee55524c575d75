/*
 * Each method sends one fixed, property-less event through DataTracking; only the event name tells
 * the three in-meeting prompts apart.
 */
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class InMeetingTracking
    {
        public void NeedPassword()
        {
            DataTracking.Track("BELDAVO_RoomsHost_password");
        }

        public void JoinBeforeHost()
        {
            DataTracking.Track("BELDAVO_RoomsHost_joinBeforeHost");
        }

        public void WaitingRoom()
        {
            DataTracking.Track("BELDAVO_RoomsHost_waitingRoom");
        }
    }
}

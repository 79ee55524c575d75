/*
 * Sends one property-less event through DataTracking when a breakout room is entered.
 */
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class BreakoutRoomTracking
    {
        public void EnterBreakoutRoom()
        {
            DataTracking.Track("BELDAVO_RoomsHost_participateBreakoutRoom");
        }
    }
}

/*
 * Records waiting-room outcomes: being put back uses its own event, while admitted and denied
 * share waitingResult and differ only in the type property.
 */
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class WaitingRoomTracking
    {
        public void PutBacktoWaiting()
        {
            DataTracking.Track("BELDAVO_RoomsHost_isPutBacktoWaiting");
        }

        public void WaitingResultAdmitted()
        {
            DataTracking.Track("BELDAVO_RoomsHost_waitingResult", "type", "Admitted");
        }

        public void WaitingResultDenied()
        {
            DataTracking.Track("BELDAVO_RoomsHost_waitingResult", "type", "Denied");
        }
    }
}

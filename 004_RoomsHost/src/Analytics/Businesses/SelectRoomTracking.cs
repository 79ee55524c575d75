/*
 * Both methods send the identical property-less selectRooms event, so their calls cannot be told
 * apart.
 */
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class SelectRoomTracking
    {
        public void SelectRooms()
        {
            DataTracking.Track("BELDAVO_RoomsHost_selectRooms");
        }

        public void TouchSelectRooms()
        {
            DataTracking.Track("BELDAVO_RoomsHost_selectRooms");
        }
    }
}

/*
 * Reports every thumbnail adjustment as a single thumbnailSetting event, whose action property
 * holds a fixed label for each method: four corner positions, two sizes, minimize and expand. Each
 * method passes its label through the key/value Track overload, which wraps it in a one-entry
 * dictionary before forwarding it.
 */
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class ThumbnailTracking
    {
        public void MoveToLeftTop()
        {
            DataTracking.Track("BELDAVO_RoomsHost_thumbnailSetting", "action", "move to left top");
        }

        public void MoveToLeftBottom()
        {
            DataTracking.Track("BELDAVO_RoomsHost_thumbnailSetting", "action", "move to left bottom");
        }

        public void MoveToRightTop()
        {
            DataTracking.Track("BELDAVO_RoomsHost_thumbnailSetting", "action", "move to right top");
        }

        public void MoveToRightBottom()
        {
            DataTracking.Track("BELDAVO_RoomsHost_thumbnailSetting", "action", "move to right bottom");
        }

        public void SetSize1X()
        {
            DataTracking.Track("BELDAVO_RoomsHost_thumbnailSetting", "action", "size 1x");
        }

        public void SetSize2X()
        {
            DataTracking.Track("BELDAVO_RoomsHost_thumbnailSetting", "action", "size 2x");
        }

        public void Minimize()
        {
            DataTracking.Track("BELDAVO_RoomsHost_thumbnailSetting", "action", "minimize");
        }

        public void Expand()
        {
            DataTracking.Track("BELDAVO_RoomsHost_thumbnailSetting", "action", "expand");
        }
    }
}

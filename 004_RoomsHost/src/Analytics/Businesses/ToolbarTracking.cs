/*
 * Records in-meeting toolbar taps: each button method passes a fixed label to TapButton. TapButton
 * sends that label under the tapButton property of the activeMeetingButton event, the same event
 * InviteTracking.EnterInvite uses. Share-guide tab choices go to a separate shareGuide event, with
 * the tab name as its type.
 */
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class ToolbarTracking
    {
        public void Mute()
        {
            TapButton("mute");
        }

        public void Unmute()
        {
            TapButton("unmute");
        }

        public void VideoOn()
        {
            TapButton("video on");
        }

        public void VideoOff()
        {
            TapButton("video off");
        }

        public void EndMeeting()
        {
            TapButton("end meeting");
        }

        public void LeaveMeeting()
        {
            TapButton("leave meeting");
        }

        public void View()
        {
            TapButton("change view");
        }

        public void ParticipantList()
        {
            TapButton("participant list");
        }

        public void ScreenSharing()
        {
            TapButton("share");
        }

        public void StopSharing()
        {
            TapButton("stop sharing");
        }

        /// <summary>
        /// Public, so callers can send labels beyond the ones listed here; the label is sent
        /// exactly as given.
        /// </summary>
        public void TapButton(string name)
        {
            DataTracking.Track("BELDAVO_RoomsHost_inMeeting_activeMeetingButton", "tapButton", name);
        }

        public void ShareUsingBrowser()
        {
            ShareGuide("Browser");
        }

        public void ShareUsingApp()
        {
            ShareGuide("App");
        }

        private void ShareGuide(string tab)
        {
            DataTracking.Track("BELDAVO_RoomsHost_shareGuide", "type", tab);
        }
    }
}

/*
 * Sends four fixed, property-less events for the pairing-code and sign-in screens. Unlike
 * HomeViewTracking, the pairing-code view is sent through Track with a screen-style event name,
 * not through Screen.
 */
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class PairingCodeTracking
    {
        public void DisplayPairingCode()
        {
            DataTracking.Track("Viewed BELDAVO_RoomsHost_displayPairingCode Screen");
        }

        public void SignInButtonClick()
        {
            DataTracking.Track("BELDAVO_RoomsHost_SignInButton");
        }

        public void TouchDisplayPairingCode()
        {
            DataTracking.Track("BELDAVO_RoomsHost_touchDisplayPairingCode");
        }

        public void TouchSignInScreen()
        {
            DataTracking.Track("BELDAVO_RoomsHost_signInScreen");
        }
    }
}

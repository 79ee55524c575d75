/*
 * Sends settings-related passcode events through DataTracking. PasscodeChallenge maps the bool to
 * "correct" or "incorrect" under a type property, matching HomeViewTracking.VerfyPasscode's event.
 * The stay-unlocked and timeout events carry no properties.
 */
using RoomsHost.Tracking;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Analytics.Businesses
{
    public class SettingsTracking
    {
        public void StayUnlockedPasscode()
        {
            DataTracking.Track("BELDAVO_RoomsHost_stayUnlockedPasscode");
        }

        public void PasscodeTimeout()
        {
            DataTracking.Track("BELDAVO_RoomsHost_passcodeTimeout");
        }

        public void PasscodeChallenge(bool isSuccess)
        {
            DataTracking.Track("BELDAVO_RoomsHost_passcodeChallenge", "type", isSuccess ? "correct" : "incorrect");
        }

        public void ToggleWelcomeMessage(bool status)
        {
            new LogTransInfo();
        }
    }
}

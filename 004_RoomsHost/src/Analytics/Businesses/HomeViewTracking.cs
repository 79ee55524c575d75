/*
 * Records home-screen analytics: passcode results, the force-upgrade screen and its reason, and
 * taps on home and upcoming-meeting buttons. Button taps go through two private helpers that fix
 * the event name and store the button label under a tapButton property.
 */
using DranoNex;
using RoomsHost.Extension;
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class HomeViewTracking
    {
        /// <summary>
        /// Uses the same event name and values as SettingsTracking.PasscodeChallenge, so both
        /// report into one event.
        /// </summary>
        public void VerfyPasscode(bool isSuccess)
        {
            DataTracking.Track("BELDAVO_RoomsHost_passcodeChallenge", "type", isSuccess ? "correct" : "incorrect");
        }

        /// <summary>
        /// Records the screen view first and then the reason as a separate event; a NONE reason
        /// yields the screen view only.
        /// </summary>
        public void ShowForceUpgradeScreen(EForceUpgradeReason hostForceUpgradeReason)
        {
            DataTracking.Screen("BELDAVO_RoomsHost_forceUpgrade");
            ForceUpgradeReason(hostForceUpgradeReason);
        }

        public void ForceUpgradeReason(EForceUpgradeReason hostForceUpgradeReason)
        {
            if (hostForceUpgradeReason == EForceUpgradeReason.NONE)
            {
                RoomsHost.Utils.Logger.Log.Instance.Info("ForceUpgradeReason is NONE, no need track reason!");
                return;
            }
            // Reasons other than OLD_VERSION and MIN_REQUIRED reach Track with this dictionary
            // still empty.
            System.Collections.Concurrent.ConcurrentDictionary<string, object> concurrentDictionary = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
            if (hostForceUpgradeReason == EForceUpgradeReason.OLD_VERSION)
            {
                concurrentDictionary.AddValue("reason", "old version");
            }
            else if (hostForceUpgradeReason == EForceUpgradeReason.MIN_REQUIRED)
            {
                concurrentDictionary.AddValue("reason", "mini version");
            }
            DataTracking.Track("BELDAVO_RoomsHost_forceUpgradeReason", concurrentDictionary);
        }

        public void TapMeetingNow()
        {
            tapButton("start");
        }

        public void TapJoin()
        {
            tapButton("join");
        }

        public void TapUpcomingJoin()
        {
            tapButton("upcoming join");
        }

        public void TapUpcomingShowToday()
        {
            tapUpcoming("show");
        }

        public void TapUpcomingShowHide()
        {
            tapUpcoming("hide");
        }

        private void tapButton(string name)
        {
            DataTracking.Track("BELDAVO_RoomsHost_HomeButton", "tapButton", name);
        }

        /// <summary>
        /// Uses the same tapButton key as tapButton, but under the upcoming-meeting list event.
        /// </summary>
        private void tapUpcoming(string name)
        {
            DataTracking.Track("BELDAVO_RoomsHost_upcomingMeetingListButton", "tapButton", name);
        }
    }
}

/*
 * Records host lifecycle analytics: sign-in, logout, exit, home screen views and network loss or
 * recovery. Each method maps its input to property values, mostly with a switch, and sends one
 * event through DataTracking. Exit is the only one with state: the public ExitType field lets
 * earlier code fix the exit reason through SetExitType, and Exit then prefers that stored value
 * over its own argument.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Extension;
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class RoomHostStatusTracking
    {
        /// <summary>
        /// Keeps the exit reason between calls; while it is None, Exit adopts its argument,
        /// otherwise the stored value wins. Only SetExitType and Exit assign it here.
        /// </summary>
        public ExitType ExitType;

        /// <summary>
        /// Logs the raw enum value before mapping it to the sent label.
        /// </summary>
        public void SignedIn(SignInType signInType)
        {
            RoomsHost.Utils.Logger.Log.Instance.Info($"[RoomHostStatusTracking],Tracking,signInType={signInType}");
            System.Collections.Concurrent.ConcurrentDictionary<string, object> concurrentDictionary = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
            string value = "manual sign in";
            // Any SignInType not listed below keeps the "manual sign in" default.
            switch (signInType)
            {
                case SignInType.Manual:
                    value = "manual sign in";
                    break;

                case SignInType.Pair:
                    value = "pair sign in";
                    break;

                case SignInType.ActivationCode:
                    value = "activation code";
                    break;
            }
            concurrentDictionary.AddValue("type", value);
            DataTracking.Track("BELDAVO_RoomsHost_SignedIn", concurrentDictionary);
        }

        public void Logout(LogoutType logoutType)
        {
            System.Collections.Concurrent.ConcurrentDictionary<string, object> concurrentDictionary = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
            // The type property is "manual" for every logout type.
            concurrentDictionary.AddValue("type", "manual");
            RoomsHost.Utils.Logger.Log.Instance.Info($"[RoomHostStatusTracking],Tracking,logoutType={logoutType}");
            // Only Home and SelectedRoom add a reason; other values send the event with type
            // alone.
            switch (logoutType)
            {
                case LogoutType.Home:
                    concurrentDictionary.AddValue("reason", "by home screen");
                    break;

                case LogoutType.SelectedRoom:
                    concurrentDictionary.AddValue("reason", "by select room screen");
                    break;
            }
            DataTracking.Track("BELDAVO_RoomsHost_Logout", concurrentDictionary);
        }

        public void SetExitType(ExitType exitType)
        {
            ExitType = exitType;
        }

        public void Exit(ExitType exitType)
        {
            // Example: after SetExitType(ForceUpgrade), Exit(ManualExit) still sends "force
            // upgrade". With no earlier call, Exit(ManualExit) stores and sends "manual exit", and
            // a later Exit call reuses it.
            if (ExitType == ExitType.None)
            {
                ExitType = exitType;
            }
            System.Collections.Concurrent.ConcurrentDictionary<string, object> concurrentDictionary = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
            string value = "Other";
            switch (ExitType)
            {
                case ExitType.DebugPanelMockRestart:
                    value = "debugpanel mock restart";
                    break;

                case ExitType.SetUpWizardManualRestart:
                    value = "sw manual restart";
                    break;

                case ExitType.SetUpWizardScheduleRestart:
                    value = "sw schedule restart";
                    break;

                case ExitType.SetUpWizardManualUpdate:
                    value = "sw manual update";
                    break;

                case ExitType.SetUpWizardScheduleUpdate:
                    value = "sw schedule update";
                    break;

                case ExitType.InAppManualUpdate:
                    value = "in-app manual update";
                    break;

                case ExitType.ForceUpgrade:
                    value = "force upgrade";
                    break;

                case ExitType.SystemEndSessionExit:
                    value = "system end session exit";
                    break;

                case ExitType.ManualExit:
                    value = "manual exit";
                    break;

                case ExitType.ClrRuntimeEixt:
                    value = "clr runtime eixt";
                    break;

                // None and any value not matched above send "Other".
                default:
                    value = "Other";
                    break;
            }
            concurrentDictionary.AddValue("type", value);
            DataTracking.Track("BELDAVO_RoomsHost_Exit", concurrentDictionary);
        }

        /// <summary>
        /// HomeScreen and TouchHomeScreen send the same screen name, so the two cannot be told
        /// apart in the data.
        /// </summary>
        public void HomeScreen()
        {
            DataTracking.Screen("BELDAVO_RoomsHost_homeScreen");
        }

        public void TouchHomeScreen()
        {
            DataTracking.Screen("BELDAVO_RoomsHost_homeScreen");
        }

        /// <summary>
        /// Called with no argument, this reports the network as unavailable.
        /// </summary>
        public void NetworkChanged(bool isConnected = false)
        {
            if (isConnected)
            {
                DataTracking.Track("BELDAVO_RoomsHost_recoverFromNetworkUnavailable");
            }
            else
            {
                DataTracking.Track("BELDAVO_RoomsHost_networkUnavailable");
            }
        }
    }
}

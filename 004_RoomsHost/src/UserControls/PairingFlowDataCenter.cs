/*
 * Holds the current sign-in flow message in one shared instance and sends it out through
 * SignFlowMessageUpdated. A message comes either from an I18NKeys value or from a fixed string
 * when no key is set. A key is localized again on every broadcast, so a culture change resends the
 * text in the new language. SetSignFlowMessageKey, HideAll and ShowEmpty each replace the state
 * and then broadcast at once. HideAll sends the DefaultVlaue sentinel and ShowEmpty sends an empty
 * string.
 */
using RoomsHost.I18N;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System.Globalization;

namespace RoomsHost.UserControls
{
    public class PairingFlowDataCenter : RoomsBaseClass
    {
        public static PairingFlowDataCenter Instance = new();
        /// <summary>
        /// Sentinel message meaning "nothing to show"; SignInFlowIndicator collapses itself when it
        /// receives exactly this string.
        /// </summary>
        public const string DefaultVlaue = "PairingFlowDataCenter_DefaultVlaue";
        private I18NKeys? signFlowMessageKey;
        private string message = string.Empty;
        private PairingFlowDataCenter()
        {
            // The singleton subscribes once for the life of the process and never unsubscribes.
            I18NManager.Culture.CultureChanged += I18NManager_CultureChanged;
            message = DefaultVlaue;
        }

        private void I18NManager_CultureChanged(object? sender, CultureInfo e)
        {
            TriggerSignFlowMessageUpdated();
        }

        public event EventHandler<string>? SignFlowMessageUpdated;
        public void TriggerSignFlowMessageUpdated()
        {
            // With no key set, the stored string is sent as is: DefaultVlaue from construction or
            // HideAll, or empty from ShowEmpty.
            if (signFlowMessageKey != null)
            {
                message = signFlowMessageKey.Value.GetLocalizationString();
            }
            SignFlowMessageUpdated?.Invoke(this, message);
        }

        public void SetSignFlowMessageKey(LogTransInfo logTransInfo, I18NKeys i18NKeys)
        {
            LogTransInfo newLogTransInfo = new(logTransInfo);
            LogInfo($"Start,{nameof(i18NKeys)}={i18NKeys}", newLogTransInfo);
            message = $"Not Found SignFlowMessageKey={i18NKeys}";
            signFlowMessageKey = i18NKeys;
            TriggerSignFlowMessageUpdated();
            LogInfo("End", newLogTransInfo);
        }

        public void HideAll(LogTransInfo logTransInfo)
        {
            LogTransInfo newLogTransInfo = new(logTransInfo);
            LogInfo("Start", newLogTransInfo);
            message = DefaultVlaue;
            // Clearing the key here and in ShowEmpty is what stops later culture changes from
            // bringing back the previous localized message.
            signFlowMessageKey = null;
            TriggerSignFlowMessageUpdated();
            LogInfo("End", newLogTransInfo);
        }
        public void ShowEmpty(LogTransInfo logTransInfo)
        {
            LogTransInfo newLogTransInfo = new(logTransInfo);
            LogInfo($"Start", newLogTransInfo);
            message = string.Empty;
            signFlowMessageKey = null;
            TriggerSignFlowMessageUpdated();
            LogInfo($"End", newLogTransInfo);
        }
    }
}

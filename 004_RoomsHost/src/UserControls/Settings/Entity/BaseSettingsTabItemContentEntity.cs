/*
 * Base for one entry inside a settings tab. It keeps a UI automation id derived from the
 * subclass's AutomationKey and holds the controller given through InitSource. Its ExcuteAction
 * wraps a change in the controller's authority check using the subclass's VerifyMode. The
 * constructor builds the automation id and calls UpdateI18NKey, so both abstract members are used
 * before derived constructors run.
 */
using RoomsHost.Utils;
using RoomsHost.ViewModels;
namespace RoomsHost.UserControls.Settings.Entity
{
    public abstract class BaseSettingsTabItemContentEntity : ViewModelBase
    {
        private string _automationId = "ST_Item";
        public string AutomationId
        {
            get { return _automationId; }
            private set
            {
                OnPropertyChanged(ref _automationId, value);
            }
        }
        public abstract SettingsTabItemContentType Type { get; }

        public abstract VerifyAuthorityMode VerifyMode { get; }

        public RoomsSettingsContoller SettingsContoller { get; private set; }

        public abstract string AutomationKey { get;}

        public BaseSettingsTabItemContentEntity()
        {
            UpdateAutomationId(string.Empty);
            UpdateI18NKey();
        }

        public void InitSource(RoomsSettingsContoller roomsSettingsContoller)
        {
            SettingsContoller = roomsSettingsContoller;
        }

        public void ExcuteAction(Utils.Logger.LogTransInfo logTransInfo, string propertyName,Action passAction,string log = "")
        {
            Utils.Logger.LogTransInfo transInfo = new Utils.Logger.LogTransInfo(logTransInfo);
            LogInfo($"{log},VerifyAuthorityMode={VerifyMode},Start",transInfo);
            // The token joins the type name, hash code, property name and four GUID characters,
            // for example "Foo-12345-_selectedItem-3f2a". The random part usually gives repeated
            // requests for the same property distinct tokens.
            string appendValue = Guid.NewGuid().ToString().Substring(0, 4);
            string token = $"{GetType().Name}-{GetHashCode()}-{propertyName}-{appendValue}";
            // Whether and when passAction runs is decided by the controller's
            // VerifyAuthorityAndInvoke.
            SettingsContoller.VerifyAuthorityAndInvoke(transInfo, VerifyMode, SettingPanelAction.Settings, token, passAction);
            LogInfo($"settingId={token},End", transInfo);
        }

        /// <summary>
        /// A null or empty value yields "ST_Item_&lt;key&gt;". Any other value yields
        /// "ST_Item_&lt;key&gt;_&lt;value&gt;", so key Volume with value High gives
        /// ST_Item_Volume_High.
        /// </summary>
        protected void UpdateAutomationId(string settingsValue)
        {
            if (string.IsNullOrEmpty(settingsValue))
            {
                AutomationId = "ST_Item_" + AutomationKey;
            }
            else
            {

               AutomationId = "ST_Item_" + AutomationKey + "_" + settingsValue;
            }
        }

        protected abstract void UpdateI18NKey();
    }
}

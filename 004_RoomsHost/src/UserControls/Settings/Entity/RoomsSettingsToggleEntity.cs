/*
 * Base for a settings toggle row that keeps user-driven changes apart from changes made by code.
 * Setting Checked logs the old and new values under one LogTransInfo and runs UserChangedState
 * through ExcuteAction. That method turns animation on, stores the value and then calls the
 * subclass's OnUserChangedState. UpdateCheckedState and SetDefaultValue instead turn animation off
 * and store the value without calling OnUserChangedState. All of these paths end in
 * UpdateCheckedValue.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using RoomsHost.I18N;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System.ComponentModel;
using System.Web;

namespace RoomsHost.UserControls.Settings.Entity
{
    public abstract class RoomsSettingsToggleEntity : BaseSettingsTabItemContentEntity
    {
        public override SettingsTabItemContentType Type => SettingsTabItemContentType.Toggle;

        protected override void UpdateI18NKey()
        {
            TipsI18NKey.BindingExpression(this, x => x.Tips);
        }

        private string _tips = string.Empty;
        public string Tips
        {
            get => _tips;
            private set => OnPropertyChanged(ref _tips, value);
        }

        private bool _supportAnimation;
        public abstract I18NKeys TipsI18NKey { get; }
        public bool SupportAnimation
        {
            get => _supportAnimation;
            private set => OnPropertyChanged(ref _supportAnimation, value);
        }

        private bool _checked;
        public bool Checked
        {
            get => _checked;
            // The setter never writes _checked itself. The store happens inside the action handed
            // to ExcuteAction, so Checked changes only when that action runs.
            set
            {
                var oldValue = _checked;
                var newValue = value;

                string info = $"Old={oldValue},New={newValue}";

                var logTransInfo = new LogTransInfo();

                LogInfo("Start," + info, logTransInfo);
                
                ExcuteAction(logTransInfo, nameof(Checked), () =>
                {
                    UserChangedState(newValue);
                }, info);

                LogInfo("End", logTransInfo);
            }
        }

        private void UserChangedState(bool isChecked)
        {
            LogInfo($"{nameof(isChecked)}={isChecked},Start");
            // SupportAnimation is raised before the value changes, so the Checked notification
            // already finds animation enabled.
            SupportAnimation = true;
            UpdateCheckedValue(isChecked);

            OnUserChangedState(isChecked);

            LogInfo("End");

        }

        protected void UpdateCheckedState(bool isChecked)
        {
            LogInfo($"{nameof(isChecked)}={isChecked},Start");
            SupportAnimation = false;
            UpdateCheckedValue(isChecked);

            LogInfo("End");

        }

        /// <summary>
        /// Writes the field directly and raises Checked by name, which skips the logging setter. It
        /// then sets the automation id to "True" or "False".
        /// </summary>
        private void UpdateCheckedValue(bool isChecked)
        {
            _checked = isChecked;
            OnPropertyChanged(nameof(Checked));
            UpdateAutomationId(isChecked.ToString());
        }

        protected void SetDefaultValue(bool isChecked)
        {
            LogInfo($"Start");
            UpdateCheckedState(isChecked);
            Log.Instance.Debug($"{KeyWord},DefaultValue={isChecked},End");
        }

        protected abstract void OnUserChangedState(bool isChecked);
    }
}

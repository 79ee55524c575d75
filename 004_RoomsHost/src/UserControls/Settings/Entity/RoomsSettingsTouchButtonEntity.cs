/*
 * Base for a settings row shown as a touch button. The label is bound from ButtonTextI18NKey to
 * ButtonText in UpdateI18NKey. Click wraps the subclass's OnClicked in Start and End logs that
 * share one LogTransInfo. It also hands the current ButtonText to ExcuteAction as the action's
 * label.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using RoomsHost.I18N;
using RoomsHost.Utils.Logger;

namespace RoomsHost.UserControls.Settings.Entity
{
    public abstract class RoomsSettingsTouchButtonEntity : BaseSettingsTabItemContentEntity
    {
        public abstract I18NKeys ButtonTextI18NKey { get;  }
        public override SettingsTabItemContentType Type => SettingsTabItemContentType.TouchButton;
        protected override void UpdateI18NKey()
        {
            ButtonTextI18NKey.BindingExpression(this, x => x.ButtonText);
        }

        private string _buttonText = string.Empty;
        public string ButtonText
        {
            get => _buttonText;
            private set => OnPropertyChanged(ref _buttonText, value);
        }

        public void Click()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);

            ExcuteAction(logTransInfo, ButtonText, OnClicked);

            LogInfo("End", logTransInfo);
        }
        protected abstract void OnClicked();
    }
}

/*
 * Touch settings page for the home screen. The constructor builds a SettingsList around the
 * container panel, passing false where the in-meeting page passes true, and hands it to the
 * roomsSetting control. OnInitialize sets the back-button text, attaches the cancel and moveable
 * handlers, then initializes the list. OnClean detaches them before cleaning the list and panel.
 * Cancel runs the callback given at construction; exit and sign-out go to the settings controller.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Settings;
using RoomsHost.Views.Bases;
using System;

namespace RoomsHost.Views.Touch.Settings
{
    /// <summary>
    /// Interaction logic for HomeRoomsSettings.xaml
    /// </summary>
    public partial class HomeRoomsSettings : RoomsUserControl
    {
        SettingsList settingsList;
        /// <summary>
        /// Supplied by whoever creates the page; if null, cancel only logs.
        /// </summary>
        private Action _cancelButtonClicked;

        public HomeRoomsSettings(Action cancelButtonClicked)
        {
            InitializeComponent();
            // Created in the constructor rather than OnInitialize because roomsSetting.InitControl
            // needs it right away.
            settingsList = new SettingsList(false, touchContainerPanel);

            roomsSetting.InitControl(settingsList);

            _cancelButtonClicked = cancelButtonClicked;
        }

        protected override void OnInitialize(Utils.Logger.LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            touchContainerPanel.SetButtonText(I18N.I18NKeys.TouchSettingsBackButton);
            touchContainerPanel.CancelButtonClicked += TouchContainerPanel_CancelButtonClicked;

            // Attached before settingsList.Init, so a moveable change raised during initialization
            // already reaches the panel.
            settingsList.SettingsController.MoveableChanging += SettingsController_MoveableChanging;

            settingsList.Init(logTransInfo);
        }

        protected override void OnClean(Utils.Logger.LogTransInfo logTransInfo)
        {
            touchContainerPanel.CancelButtonClicked -= TouchContainerPanel_CancelButtonClicked;
            settingsList.SettingsController.MoveableChanging -= SettingsController_MoveableChanging;

            settingsList.Clean(logTransInfo);
            touchContainerPanel.Clean(logTransInfo);

            base.OnClean(logTransInfo);
        }

        private void SettingsController_MoveableChanging(object? sender, bool isMoveable)
        {
            Log.Instance.Info($"{KeyWord},touchContainerPanel.IsMoveable = {isMoveable}");
            // The flag is passed straight through to the panel.
            touchContainerPanel.IsMoveable = isMoveable;
        }

        private void TouchContainerPanel_CancelButtonClicked(object? sender, EventArgs e)
        {
            Log.Instance.Warn($"{KeyWord}");

            _cancelButtonClicked?.Invoke();
        }

        private void Exit_Click(object? sender, Common.Helpers.InputDeviceEventArgs e)
        {
            Log.Instance.Info($"{KeyWord},Exit_Click");
            settingsList.SettingsController.ApplicationExit();
        }

        private void signOut_Click(object? sender, Common.Helpers.InputDeviceEventArgs e)
        {
            Log.Instance.Info($"{KeyWord},signOut_Click");
            settingsList.SettingsController.ApplicationLogOut();
        }
    }
}

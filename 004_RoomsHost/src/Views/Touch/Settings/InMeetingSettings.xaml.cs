/*
 * Touch settings page shown inside the meeting toolbar. Unlike the home page, it initializes
 * itself on its first Loaded event. While it is open, toolbar debounce is switched off, and
 * OnClean switches it back on. Moveable changes from the settings controller toggle the toolbar's
 * moveability rather than the panel's. Cancel closes the page through the hosting
 * ToolbarTabControl.
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.UserControls;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Settings;
using RoomsHost.Views.Bases;
using RoomsHost.Views.Toolbar;
using System;
using System.Windows;


namespace RoomsHost.Views.Touch.Settings
{
    /// <summary>
    /// Interaction logic for InMeetingSettings.xaml
    /// </summary>
    public partial class InMeetingSettings : RoomsUserControl, IRoomsViewLifecycle, IRoomsBase
    {
        SettingsList settingsList;

        public InMeetingSettings()
        {
            InitializeComponent();
            settingsList = new SettingsList(true, touchContainerPanel);
            roomsSetting.InitControl(settingsList);
            Loaded += InMeetingSettings_Loaded;
        }

        private void InMeetingSettings_Loaded(object sender, RoutedEventArgs e)
        {
            var logTransInfo = new Utils.Logger.LogTransInfo();
            LogInfo("Start", logTransInfo);
            // Unsubscribing first means a later Loaded event, such as after re-adding the control
            // to the tree, does not initialize it again.
            Loaded -= InMeetingSettings_Loaded;
            Initialize(logTransInfo);
            LogInfo("End", logTransInfo);
        }

        protected override void OnInitialize(Utils.Logger.LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            // The toolbar instance may be null, in which case the null-conditional call is
            // skipped; the matching EnableDebounce is in OnClean.
            RoomsToolbar.Instance?.DisableDebounce();
            touchContainerPanel.SetButtonText(I18N.I18NKeys.TouchSettingsBackButton);
            touchContainerPanel.CancelButtonClicked += TouchContainerPanel_CancelButtonClicked;

            settingsList.SettingsController.MoveableChanging += SettingsContoller_MoveableChanging;
            settingsList.Init(logTransInfo);
        }

        protected override void OnClean(Utils.Logger.LogTransInfo logTransInfo)
        {
            touchContainerPanel.CancelButtonClicked -= TouchContainerPanel_CancelButtonClicked;
            settingsList.SettingsController.MoveableChanging -= SettingsContoller_MoveableChanging;

            settingsList.Clean(logTransInfo);
            touchContainerPanel.Clean(logTransInfo);

            RoomsToolbar.Instance?.EnableDebounce();

            base.OnClean(logTransInfo);
        }

        private void SettingsContoller_MoveableChanging(object? sender, bool isMoveable)
        {
            // true calls EnableMoveable and false calls DisableMoveable on the toolbar, if one
            // exists.
            if (isMoveable)
            {
                RoomsToolbar.Instance?.EnableMoveable();
            }
            else
            {
                RoomsToolbar.Instance?.DisableMoveable();
            }
        }


        private void TouchContainerPanel_CancelButtonClicked(object? sender, EventArgs e)
        {
            Log.Instance.Warn($"{KeyWord}");
            // Walks up the visual tree; if no ToolbarTabControl ancestor is found, cancel only
            // logs.
            if (VisualTreeUtil.GetVisualParent<ToolbarTabControl>(this) is ToolbarTabControl tabControl)
            {
                // Setting the host's PanelSelectedIndex to -1 is the only action cancel takes
                // here.
                tabControl.PanelSelectedIndex = -1;
            }
        }
    }
}

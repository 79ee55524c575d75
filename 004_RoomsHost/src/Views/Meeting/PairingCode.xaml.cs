/*
 * Runs the non-touch pairing code screen. The view reports itself as the PairingCode main view and
 * hands display binding, initialization and cleanup on to its child controls. On first load in the
 * primary window, it forces the pairing code hidden and stops the wireless sharing service; a
 * secondary window only logs a warning. After that it calls CheckAndRestartRooms. The sign-in
 * button shows the sign-in panel and the panel's cancel hides it again, and each change is
 * reported as a sub view.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Services;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.UserControls;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using RoomsHost.ViewModels.PairingCode;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Views.Meeting
{
    public partial class PairingCode : RoomsViewLifecycle<PairingCodeViewModel>
    {
        public PairingCode()
        {
            InitializeComponent();
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // The sign-out control is bound to the same display's device id as this view.
            signOut.BindDisplayInfo(logTransInfo,deviceId);
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);

            CommonServiceCenter.RoomsStateService.ChangeRoomsMainView(logTransInfo, IsPrimaryWindow, RoomsMainView.PairingCode);

            // Only the primary window stops the shared service, so a secondary window loading this
            // screen does not stop it.
            if (IsPrimaryWindow)
            {
                LogInfo("Primary window detected, stopping Airplay service.", logTransInfo);
                RoomHostPairingCodeService.ForceHiddenPairingCode(logTransInfo);
                WirelessSharingService.StopAirplayService(logTransInfo);
            }
            else
            {
                LogWarn("Secondary window detected, skipping Airplay service stop.", logTransInfo);
            }

            RoomsApplication.Instance.CheckAndRestartRooms();
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            // The handler attached here is detached in OnClean before the panel is cleaned.
            SignInContent.CancelButtonClicked += SignInContent_CancelButtonClicked;
            SignInContent.Initialize(logTransInfo);
            pairingCodeIpAddress.Initialize(logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            SignInContent.CancelButtonClicked -= SignInContent_CancelButtonClicked;
            SignInContent.Clean(logTransInfo);
            pairingCodeIpAddress.Clean(logTransInfo);
            base.OnClean(logTransInfo);
        }

        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            LogTransInfo logTransInfo = new();
            LogInfo("Start", logTransInfo);
            SignInContent.Show();

            // The sub view is reported after the panel is shown, so the state service reflects
            // what is on screen.
            CommonServiceCenter.RoomsStateService.ChangeRoomsSubView(logTransInfo, IsPrimaryWindow, RoomsSubView.SignInPanel);
            LogInfo("End", logTransInfo);
        }

        private void SignOut_ExitClick(object sender, RoutedEventArgs e)
        {
            // If no view model is bound, the exit click does nothing.
            ViewModel?.Exit();
        }

        private void SignInContent_CancelButtonClicked(object sender, EventArgs e)
        {
            LogTransInfo logTransInfo = new();
            LogInfo("Start", logTransInfo);
            SignInContent.Hide();

            CommonServiceCenter.RoomsStateService.ChangeRoomsSubView(logTransInfo, IsPrimaryWindow, RoomsSubView.SignInButton);
            LogInfo("End", logTransInfo);
        }
    }
}

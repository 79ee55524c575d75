/*
 * Runs the touch pairing code screen. It shows one of three panels: the first panel, the pairing
 * code panel, or the sign-in panel. Every button handler, sign-in cancel and first load goes
 * through DisplayContent, which sets the visibility of the panels and the basic info grid and
 * reports the matching sub view. Lifecycle calls hand display binding, initialization and cleanup
 * on to the child controls in the same way as the non-touch screen. Unlike that screen, first load
 * here does not stop any service or call CheckAndRestartRooms.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Services;
using RoomsHost.Event;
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
    public partial class PairingCodeTouch : RoomsViewLifecycle<PairingCodeViewModel>
    {

        //定义一个枚举，表示当前状态
        enum PairingCodeTouchState
        {
            /// <summary>
            /// The screen's starting state: the first panel and the basic info grid are visible,
            /// and the sign-in panel is hidden.
            /// </summary>
            FirstPanel,
            /// <summary>
            /// Replaces the first panel with the pairing code panel while the basic info grid stays
            /// visible.
            /// </summary>
            PairingCodePanel,
            /// <summary>
            /// Hides every other part, including the basic info grid, so only the sign-in content
            /// is shown.
            /// </summary>
            SignInPanel
        }

        public PairingCodeTouch()
        {
            InitializeComponent();
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            signOut.BindDisplayInfo(logTransInfo,deviceId);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            SignInContent.CancelButtonClicked += SignInContent_CancelButtonClicked;
            SignInContent.Initialize(logTransInfo);
            pairingCodeIpAddress.Initialize(logTransInfo);
           
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);

            // The first panel is shown both before and after the main view is reported, so the
            // screen ends in the FirstPanel state with the DefaultView sub view reported.
            DisplayContent(logTransInfo, PairingCodeTouchState.FirstPanel);

            CommonServiceCenter.RoomsStateService.ChangeRoomsMainView(logTransInfo, IsPrimaryWindow, RoomsMainView.PairingCode);

            DisplayContent(logTransInfo, PairingCodeTouchState.FirstPanel);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Detaching the cancel handler first means a cancel raised during cleanup no longer
            // calls DisplayContent.
            SignInContent.CancelButtonClicked -= SignInContent_CancelButtonClicked;
            SignInContent.Clean(logTransInfo);
            pairingCodeIpAddress.Clean(logTransInfo);
            base.OnClean(logTransInfo);
        }

        //BackButton事件处理函数
        private void BackButton_Click(object sender, InputDeviceEventArgs e)
        {
            LogTransInfo logTransInfo = new();
            LogInfo("Start", logTransInfo);

            // Back always returns to the first panel, whichever panel was open.
            DisplayContent(logTransInfo, PairingCodeTouchState.FirstPanel);
            LogInfo("End", logTransInfo);
        }

        //PairingCodeButton事件处理函数
        private void PairingCodeButton_Click(object sender, InputDeviceEventArgs e)
        {
            LogTransInfo logTransInfo = new();
            LogInfo("Start", logTransInfo);

            DisplayContent(logTransInfo, PairingCodeTouchState.PairingCodePanel);
            LogInfo("End", logTransInfo);

        }

        //SignButton事件处理函数
        private void SignButton_Click(object sender, InputDeviceEventArgs e)
        {
            LogTransInfo logTransInfo = new();
            LogInfo("Start", logTransInfo);

            DisplayContent(logTransInfo, PairingCodeTouchState.SignInPanel);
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

            // Cancelling sign-in returns to the first panel rather than to the pairing code panel.
            DisplayContent(logTransInfo, PairingCodeTouchState.FirstPanel);
            LogInfo("End", logTransInfo);
        }

        private void DisplayContent(LogTransInfo logTransInfo, PairingCodeTouchState state)
        {
            // A child LogTransInfo is built from the caller's, so these log lines are grouped
            // under the caller's transaction.
            LogTransInfo newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,PairingCodeTouchState={state}", newLogTransInfo);

            // Each case sets every visibility it depends on, so the result depends only on the
            // target state, not on the previous one. For example, going from SignInPanel to
            // PairingCodePanel shows the basic info grid again and hides the sign-in content.
            switch (state)
            {
                case PairingCodeTouchState.FirstPanel:
                    FirstPanel.Visibility = Visibility.Visible;
                    BasicInfoGrid.Visibility = Visibility.Visible;
                    PairingCodePanel.Visibility = Visibility.Collapsed;
                    SignInContent.Hide();
                    CommonServiceCenter.RoomsStateService.ChangeRoomsSubView(newLogTransInfo, IsPrimaryWindow, RoomsSubView.DefaultView);
                    break;
                case PairingCodeTouchState.PairingCodePanel:
                    FirstPanel.Visibility = Visibility.Collapsed;
                    PairingCodePanel.Visibility = Visibility.Visible;
                    BasicInfoGrid.Visibility = Visibility.Visible;
                    SignInContent.Hide();
                    CommonServiceCenter.RoomsStateService.ChangeRoomsSubView(newLogTransInfo, IsPrimaryWindow, RoomsSubView.PairingCodePanel);
                    break;
                case PairingCodeTouchState.SignInPanel:
                    FirstPanel.Visibility = Visibility.Collapsed;
                    PairingCodePanel.Visibility = Visibility.Collapsed;
                    BasicInfoGrid.Visibility = Visibility.Collapsed;
                    SignInContent.Show();
                    CommonServiceCenter.RoomsStateService.ChangeRoomsSubView(newLogTransInfo, IsPrimaryWindow, RoomsSubView.SignInPanel);
                    break;
                default:
                    // Only reached for a value outside the three named states; the panels are left
                    // unchanged and no sub view is reported.
                    LogWarn("PairingCodeTouchState is invalid", newLogTransInfo);
                    break;
            }
            LogInfo("End", newLogTransInfo);
        }
    }
}

/*
 * Provides a sign-in panel with three modes: a menu, account sign-in and activation-code sign-in,
 * tracked in _signStatus. EnterAccount and EnterActivationCode set the mode, bind a localized
 * title, mark the cancel button as BACK and host a new SignInWebView through
 * MutualContainerManager. EnterMenuMode clears the title, marks the button as CANCEL and releases
 * the web view. The cancel button reads _signStatus, so it returns to the menu from a sign-in mode
 * and raises CancelButtonClicked from the menu. OnInitialize subscribes to spinner and auto-test
 * events, and OnClean undoes those subscriptions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Messaging;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.Service;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils;
using RoomsHost.Utils.Loading;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.VirtualKeyboard;
using RoomsHost.ViewModels.SignIn;
using RoomsHost.Views.Bases;
using RoomsHost.Views.WebView;

namespace RoomsHost.Views.Meeting
{
    /// <summary>
    /// SignInContent.xaml 的交互逻辑
    /// </summary>
    public partial class SignInContent : RoomsUserControl
    {
        /// <summary>
        /// Null in menu mode. InitWebView sets it and CleanWebView clears it, and its
        /// OnUpdateButtonInfo handler stays attached only while this field holds it.
        /// </summary>
        private SignInWebView _signInWebView;
        /// <summary>
        /// Owns what WebViewHost displays, through ShowContent and ClearContent.
        /// </summary>
        private MutualContainerManager _mutualContainerManager;
        /// <summary>
        /// Values UpdateCancelButtonInfo writes to CancelButton.Tag: CANCEL in menu mode, BACK in
        /// the sign-in modes.
        /// </summary>
        public const string ButtonCancel = "CANCEL";
        public const string ButtonBack = "BACK";
        /// <summary>
        /// Raised only when the cancel button is clicked in menu mode, with null event args.
        /// </summary>
        public event EventHandler CancelButtonClicked;
        /// <summary>
        /// Selects the cancel button's action in CancelButton_Click.
        /// </summary>
        private SigninStatus _signStatus = SigninStatus.Menu;

        public SignInContent()
        {
            Log.Instance.Info(KeyWord + ",Start");
            InitializeComponent();
            // The constructor opens in menu mode. No web view exists yet, so the CleanWebView call
            // inside EnterMenuMode returns early.
            _mutualContainerManager = new MutualContainerManager(WebViewHost);
            EnterMenuMode();
            Log.Instance.Info(KeyWord + ",End");
        }

        public void Show()
        {
            // Pushes the current culture name to the application before the panel becomes visible.
            RoomsApplication.Instance.UpdateCLWLanguage(I18NManager.Culture.CurrentCultureName);
            Visibility = Visibility.Visible;
        }

        public void Hide()
        {
            Visibility = Visibility.Collapsed;
        }

        #region Override ILifetimeRunner

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            UpdateTouchKeyboardIconButtonVisibility();
            // Unsubscribed in OnClean. The handler hides the cancel button while the spinner
            // shows.
            LoadingHelper.LoadingSpinnerStatusChanged += LoadingHelper_VisibilityChanged;
            // Lets automated test commands open the account or activation-code page without a real
            // click.
            ServiceCenter.MockAutoTestService.AddRegisterAutoTestEvent(logTransInfo, this, MockAutoTestCommand.PluginAccount, OnMockAutoTestNavigateToEnterAccountView);
            ServiceCenter.MockAutoTestService.AddRegisterAutoTestEvent(logTransInfo, this, MockAutoTestCommand.PluginActivationCode, OnMockAutoTestNavigateToEnterActivationCodeView);
        }


        /// <summary>
        /// Reverses OnInitialize, then clears the web view before base cleanup runs.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            LoadingHelper.LoadingSpinnerStatusChanged -= LoadingHelper_VisibilityChanged;
            ServiceCenter.MockAutoTestService.RemoveRegisterEvent(logTransInfo, this);
            // The keyboard is only offered in touch mode, so it is only hidden there.
            if (RoomsApplication.Instance.IsTouchMode)
            {
                VirtualKeyboardHelper.HideVirtualKeyboard();
            }
            CleanWebView(logTransInfo);
            base.OnClean(logTransInfo);
        }

        #endregion

        #region Mock Auto Test Event
        private void OnMockAutoTestNavigateToEnterAccountView(object sender, TransEntity<MockAutoTestCommandEntity> e)
        {
            LogTransInfo logTransInfo = new LogTransInfo(e.LogTransInfo);

            LogInfo("Start", logTransInfo);

            Show();
            // Passes null event args, which the click handler never reads.
            EnterAccountButton_Click(this, null);

            LogInfo("End", logTransInfo);
        }

        private void OnMockAutoTestNavigateToEnterActivationCodeView(object sender, TransEntity<MockAutoTestCommandEntity> e)
        {
            LogTransInfo logTransInfo = new LogTransInfo(e.LogTransInfo);

            LogInfo("Start", logTransInfo);

            Show();
            EnterActivationCodeButton_Click(this, null);

            LogInfo("End", logTransInfo);
        }
        #endregion


        #region Button Event

        private void EnterAccountButton_Click(object sender, RoutedEventArgs e)
        {
            Log.Instance.Info(KeyWord + ",Start");
            
            // Shows the spinner before navigating. Through LoadingHelper_VisibilityChanged this
            // also hides the cancel button.
            LoadingHelper.Show();

            EnterAccount();

            Log.Instance.Info(KeyWord + ",End");
        }

        private void EnterActivationCodeButton_Click(object sender, RoutedEventArgs e)
        {
            Log.Instance.Info(KeyWord + ",Start");

            LoadingHelper.Show();

            EnterActivationCode();

            Log.Instance.Info(KeyWord + ",End");
        }

        #endregion

        #region WebView
        private void InitWebView(LogTransInfo logTransInfo, SigninControllerType type)
        {
            var transInfo = new LogTransInfo(logTransInfo);
            Log.Instance.Info(KeyWord + ",Start", transInfo);

            // Each entry creates a fresh web view for the given controller type. The subscription
            // lets the page switch the cancel button between CANCEL and BACK.
            _signInWebView = new SignInWebView(type);
            _signInWebView.OnUpdateButtonInfo += SignInWebView_OnUpdateButtonInfo;
            _mutualContainerManager.ShowContent(transInfo, _signInWebView);

            Log.Instance.Info(KeyWord + ",End", transInfo);
        }

        private void CleanWebView(LogTransInfo logTransInfo)
        {
            var transInfo = new LogTransInfo(logTransInfo);
            Log.Instance.Info(KeyWord + ",Start", transInfo);

            // In menu mode, or after an earlier clean, the method returns without touching the
            // container, so a repeated call does nothing.
            if (_signInWebView == null)
            {
                return;
            }
            // Detaches before clearing, so the removed view can no longer change the button tag.
            _signInWebView.OnUpdateButtonInfo -= SignInWebView_OnUpdateButtonInfo;

            _mutualContainerManager.ClearContent(transInfo);
            _signInWebView = null;

            Log.Instance.Info(KeyWord + ",End", transInfo);
        }

        /// <summary>
        /// Changes only the tag, never _signStatus. Even when the page asks for CANCEL, a click in
        /// a sign-in mode still goes back to the menu.
        /// </summary>
        private void SignInWebView_OnUpdateButtonInfo(object sender, bool isCancel)
        {
            Log.Instance.Info(KeyWord + ",Start");

            UpdateCancelButtonInfo(isCancel);

            Log.Instance.Info(KeyWord + ",End");
        }

        #endregion

        /// <summary>
        /// Inverts the flag. For example, isShow=true hides the cancel button, and isShow=false
        /// shows it again.
        /// </summary>
        private void LoadingHelper_VisibilityChanged(object sender, bool isShow)
        {
            Log.Instance.Info($"{KeyWord},isShow={isShow},Start");
            UpdateCancelButtonVisibility(!isShow);
            Log.Instance.Info(KeyWord + ",End");
        }

        public void EnterAccount()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            Log.Instance.Info(KeyWord + ",Start", logTransInfo);

            _signStatus = SigninStatus.Account;
            // The title comes from a localized key binding rather than fixed text.
            I18NKeys.PairingCodeChindWindowTitle.BindingExpression(TitleLable, x => x.Content);

            // Marks the button as BACK before the web view loads, because a click here returns to
            // the menu.
            UpdateCancelButtonInfo(false);
            InitWebView(logTransInfo, SigninControllerType.Account);

            Log.Instance.Info(KeyWord + ",End", logTransInfo);
        }

        public void EnterActivationCode()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            Log.Instance.Info(KeyWord + ",Start", logTransInfo);
            _signStatus = SigninStatus.ActivationCode;
            I18NKeys.SignInViaActivationCodeTitle.BindingExpression(TitleLable, x => x.Content);

            UpdateCancelButtonInfo(false);
            InitWebView(logTransInfo, SigninControllerType.ActivationCode);

            Log.Instance.Info(KeyWord + ",End", logTransInfo);
        }

        public void EnterMenuMode()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            Log.Instance.Info(KeyWord + ",Start", logTransInfo);

            _signStatus = SigninStatus.Menu;
            // The menu has no title.
            TitleLable.Content = string.Empty;

            UpdateCancelButtonInfo(true);

            CleanWebView(logTransInfo);
            Log.Instance.Info(KeyWord + ",End", logTransInfo);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Log.Instance.Info(KeyWord + ",Start");

            // For example, in Account mode a click calls EnterMenuMode, which sets the mode to
            // Menu. A second click then raises CancelButtonClicked.
            switch (_signStatus)
            {
                case SigninStatus.Account:
                case SigninStatus.ActivationCode:
                    EnterMenuMode();
                    break;
                case SigninStatus.Menu:
                    CancelButtonClicked?.Invoke(this, null);
                    break;
            }

            Log.Instance.Info(KeyWord + ",End");
        }

        private void TouchKeyboardIconButton_Click(object sender, RoutedEventArgs e)
        {
            Log.Instance.Info("[Touch keyboard] Sign in view open touch keyboard.");

            // Opens the on-screen keyboard on request. The button is only visible in touch mode.
            VirtualKeyboardHelper.ShowVirtualKeyboard();

            Log.Instance.Info(KeyWord + ",End");
        }


        #region UpdateCancelButtonInfo

        /// <summary>
        /// Public, so the web view callback and external callers can both set the tag.
        /// </summary>
        public void UpdateCancelButtonInfo(bool isCancel)
        {
            if (isCancel)
            {
                CancelButton.Tag = ButtonCancel;
            }
            else
            {
                CancelButton.Tag = ButtonBack;
            }
            Log.Instance.Info($"{KeyWord},isCancel={isCancel},UpdateCancelButtonInfo={CancelButton.Tag}");
        }

        #endregion

        #region UpdateCancelButtonVisibility

        private void UpdateCancelButtonVisibility(bool isShow)
        {
            if (isShow)
            {
                CancelButton.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden keeps the button's layout space, so the header does not shift while
                // loading.
                CancelButton.Visibility = Visibility.Hidden;
            }
            Log.Instance.Info($"{KeyWord},isShow={isShow},UpdateCancelButtonVisibility={CancelButton.Visibility}");
        }
        #endregion

        #region UpdateTouchKeyboardIconButtonVisibility
        private void UpdateTouchKeyboardIconButtonVisibility()
        {
            // The keyboard icon follows the application's touch mode, read once when the control
            // initializes.
            var showTouchKeyboardIcon = RoomsApplication.Instance.IsTouchMode;
            if (showTouchKeyboardIcon)
            {
                TouchKeyboardIconButton.Visibility = Visibility.Visible;
            }
            else
            {
                TouchKeyboardIconButton.Visibility = Visibility.Hidden;
            }
            Log.Instance.Info($"{KeyWord},showTouchKeyboardIcon={showTouchKeyboardIcon}");
        }
        #endregion
    }
}

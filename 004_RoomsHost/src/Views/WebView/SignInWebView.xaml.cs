/*
 * Hosts a WebView2 sign-in page inside a WPF user control and switches between the web view, a
 * retry panel and an error panel. Initialization builds the web view helper with timeout and
 * navigation filters and subscribes to its events, then builds the sign-in controller for the
 * stored type, then registers for network availability changes. Cleaning tears these down in the
 * order controller, availability handler, dialog, web view. A flag holding the last known network
 * state makes only true→false and false→true changes act: going offline hides loading, shows the
 * retry panel and a dialog, while coming back loads a blank page, closes the dialog, reloads the
 * controller's URL and hides the retry panel. Error and confirm dialogs share one field, and each
 * new dialog closes the previous one first.
 */
using RoomsHost.UserControls.WebView;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using RoomsHost.ViewModels.SignIn;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using RoomsHost.UserControls.Base;
using RoomsHost.UserControls.Dialog;
using RoomsHost.UserControls.WebView.Filter;
using RoomsHost.Utils.Loading;
using RoomsHost.I18N;
using RoomsHost.Event;
using RoomsHost.Common.Models;
using Microsoft.Web.WebView2.Core;
using CommunityToolkit.Mvvm.Messaging;

namespace RoomsHost.Views.WebView
{
    public partial class SignInWebView : RoomsUserControl
    {
        /// <summary>
        /// Raised only for the Account controller type: false when the page posts the message
        /// "home" in any letter case, and true for any other message and at every navigation start.
        /// </summary>
        public event EventHandler<bool> OnUpdateButtonInfo;

        /// <summary>
        /// Records whether the retry panel currently replaces the web view, so ShowRetry and
        /// HideRetry return early when the panel is already in the requested state.
        /// </summary>
        private bool _isShowRetry = false;

        /// <summary>
        /// Set once in the constructor; selects which controller the factory builds and which
        /// switch branches run in the message and navigation handlers.
        /// </summary>
        private readonly SigninControllerType _signinControllerType;

        /// <summary>
        /// Collects the URLs passed to SetTargetUri and is handed to the helper as its timeout
        /// filter; the instance outlives each helper, so CleanWebView empties it.
        /// </summary>
        private readonly UriFilter4Timeout _uriFilter4Timeout = new UriFilter4Timeout();

        /// <summary>
        /// Starts true, so a first report of "unavailable" counts as a change and shows the error.
        /// </summary>
        private bool _networkIsAvailable = true;
        /// <summary>
        /// Shared by ShowErrorDialog and ShowConfirmDialog; null whenever no dialog is open.
        /// </summary>
        private IMessageDialog _errorDialog;
        private ISigninController _signinController;
        private WebViewEdgeWpfHelper _webViewEdgeWpf;
        public SignInWebView(SigninControllerType type)
        {
            InitializeComponent();
            _signinControllerType = type;
            LogInfo($"SigninControllerType={_signinControllerType}");
        }

        /// <summary>
        /// The web view helper and the controller are both created before network registration,
        /// because the recovery path run by a later availability event calls into both.
        /// </summary>
        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            InitWebView();
            InitSignInController(logTransInfo);
            RegisterNetworkAvailabilityEvent();
        }

        /// <summary>
        /// After this runs the controller and helper fields are null, so ShowNetworkRrecive,
        /// RefreshWebView, SetTargetUri and the navigation handler must not be called until the
        /// control is initialized again.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            CleanSignInController(logTransInfo);
            UnRegisterNetworkAvailabilityEvent();
            CloseErrorDialog(logTransInfo);
            CleanWebView();
            base.OnClean(logTransInfo);
        }

        private void InitSignInController(LogTransInfo logTransInfo)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", newLogTransInfo);
            _signinController = SigninControllerFactory.Build(this, _signinControllerType);
            _signinController.Init(newLogTransInfo);
            LogInfo("End", newLogTransInfo);
        }

        private void CleanSignInController(LogTransInfo logTransInfo)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", newLogTransInfo);
            _signinController.Clean(newLogTransInfo);
            // Cleared so that no later call reuses a cleaned controller.
            _signinController = null;
            LogInfo("End", newLogTransInfo);
        }

        private void RegisterNetworkAvailabilityEvent()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            // Reset before the current state is read, so an offline reading below is seen by
            // UpdateNetworkStatus as a true→false change and shows the error at once.
            _networkIsAvailable = true;
            // Only an offline reading is acted on, since the flag already means online.
            var isNetworkAvailable = RoomsApplication.Instance.IsNetworkAvailable;
            RoomsEventManager.AddHandler<bool>(this, RoomsEventType.NetworkAvailabilityChanged, OnNetworkAvailabilityChanged);
            if (!isNetworkAvailable)
            {
                UpdateNetworkStatus(logTransInfo, isNetworkAvailable);
            }
            LogInfo("End", logTransInfo);
        }

        private void UnRegisterNetworkAvailabilityEvent()
        {
            // Handlers are removed by subscriber, this control, rather than by event type.
            RoomsEventManager.RemoveHandler(this);
            Log.Instance.Info($"{KeyWord}");
        }

        private void OnNetworkAvailabilityChanged(object sender, RoomsEventMessage<bool> roomsEventMessage)
        {
            var logTransInfo = new LogTransInfo();
            var isAvailable = roomsEventMessage.Message;
            LogInfo($"Start,{roomsEventMessage}", logTransInfo);
            UpdateNetworkStatus(logTransInfo, isAvailable);
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Acts only on a change. For example, with the flag true, isAvailable false sets the flag
        /// to false and shows the error, and a second false does nothing. The flag is set before
        /// ShowNetworkRrecive is called, because that method returns early while the flag is still
        /// false.
        /// </summary>
        private void UpdateNetworkStatus(LogTransInfo logTransInfo, bool isAvailable)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,isAvailable={isAvailable}", newLogTransInfo);
            if (isAvailable && !_networkIsAvailable)
            {
                _networkIsAvailable = isAvailable;
                ShowNetworkRrecive(logTransInfo);
                LogInfo("End,false=>true", newLogTransInfo);
                return;
            }

            if (!isAvailable && _networkIsAvailable)
            {
                _networkIsAvailable = isAvailable;
                ShowNetworkError(newLogTransInfo);
                LogInfo("End,true=>false", newLogTransInfo);
                return;
            }
        }

        /// <summary>
        /// Also reached from the Retry button. While offline it returns without reloading;
        /// otherwise it loads a blank page, closes any dialog, asks the controller to load its URL
        /// and brings the web view back.
        /// </summary>
        public void ShowNetworkRrecive(LogTransInfo logTransInfo)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", newLogTransInfo);
            if (!_networkIsAvailable)
            {
                return;
            }
            _webViewEdgeWpf.LoadBlankWebView(newLogTransInfo);
            CloseErrorDialog(newLogTransInfo);
            _signinController.LoadUrl();
            HideRetry();
            LogInfo("End", newLogTransInfo);
        }

        /// <summary>
        /// Used both for lost network and for navigation timeout. The dialog gets no callback, so
        /// recovery comes from an availability event or the Retry button.
        /// </summary>
        public void ShowNetworkError(LogTransInfo logTransInfo)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", newLogTransInfo);
            HideLoading();
            ShowRetry();
            ShowErrorDialog(newLogTransInfo,
                I18NKeys.NoInternetConnection.GetLocalizationString(),
                I18NKeys.NoInternetConnectionMessage.GetLocalizationString(),
                null);
            LogInfo("End", newLogTransInfo);
        }


        /// <summary>
        /// While the network is still reported down, the click changes nothing because
        /// ShowNetworkRrecive returns early.
        /// </summary>
        private void RetryButton_Click(object sender, RoutedEventArgs e)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            ShowNetworkRrecive(logTransInfo);
            LogInfo("End", logTransInfo);
        }

        private void HideRetry()
        {
            LogInfo("Start");
            if (!_isShowRetry)
            {
                return;
            }

            // The web view and the retry panel take turns being visible; only one shows at a time.
            WebViewControl.Visibility = Visibility.Visible;
            RetryPanel.Visibility = Visibility.Collapsed;
            _isShowRetry = false;
            LogInfo("End");
        }

        private void ShowRetry()
        {
            LogInfo("Start");
            if (_isShowRetry)
            {
                return;
            }
            WebViewControl.Visibility = Visibility.Collapsed;
            RetryPanel.Visibility = Visibility.Visible;
            _isShowRetry = true;
            LogInfo("End");
        }

        public void ShowLoading()
        {
            LogInfo("Start");
            LoadingHelper.Show();
            LogInfo("End");
        }

        public void HideLoading()
        {
            LogInfo("Start");
            LoadingHelper.Hide();
            LogInfo("End");
        }

        /// <summary>
        /// Passed to the helper as a callback so it can place its browser control in the
        /// WebViewControl container.
        /// </summary>
        private void SetWebView(WebViewEdgeWpf webViewEdgeWpfBase)
        {
            LogInfo("Start");
            WebViewControl.Children.Add(webViewEdgeWpfBase);
            LogInfo("End");
        }

        private void RemoveWebView(WebViewEdgeWpf webViewEdgeWpfBase)
        {
            LogInfo("Start");
            // Clears every child of the container, whichever control is passed in.
            WebViewControl.Children.Clear();
            LogInfo("End");
        }

        private void InitWebView()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo); 
            // Filters, timeout settings and all event handlers are attached before Init, so events
            // raised while the helper initializes already reach this control.
            _webViewEdgeWpf = new WebViewEdgeWpfHelper(SetWebView, RemoveWebView);
            _webViewEdgeWpf.EnableTimeoutSettings(logTransInfo);
            _webViewEdgeWpf.SetValidaeHtmlDomHasError(logTransInfo);
            _webViewEdgeWpf.AssembleTimeoutFilter(logTransInfo, _uriFilter4Timeout);
            _webViewEdgeWpf.AssembleNavigationFilter(logTransInfo, new UriVerifyNavigationFilter());
            _webViewEdgeWpf.OnInitFailed += WebViewEdgeWpf_OnInitFailed;
            _webViewEdgeWpf.OnInitSuccessed += WebViewEdgeWpf_OnInitSuccessed;
            _webViewEdgeWpf.OnShowLoading += WebViewEdgeWpf_OnShowLoading;
            _webViewEdgeWpf.OnHideLoading += WebViewEdgeWpf_OnHideLoading;
            _webViewEdgeWpf.OnShowRetryPage += WebViewEdgeWpf_OnShowRetryPage;
            _webViewEdgeWpf.OnHideRetryPage += WebViewEdgeWpf_OnHideRetryPage;
            _webViewEdgeWpf.OnWebMessageReceived += WebViewEdgeWpf_OnWebMessageReceived;
            _webViewEdgeWpf.OnNavigationStarting += WebViewEdgeWpf_OnNavigationStarting;
            _webViewEdgeWpf.OnNavigationTimeout += WebViewEdgeWpf_OnNavigationTimeout;
            _webViewEdgeWpf.Init(logTransInfo);
            LogInfo("End", logTransInfo); 
        }
        
        private void CleanWebView()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo); 
            // Makes a second clean, or a clean after a failed init, return without error.
            if (_webViewEdgeWpf == null)
            {
                LogWarn("WebViewEdgeWpf=null",logTransInfo);
                return; 
            }

            // Handlers are detached before Clean, so events raised during teardown are not handled
            // by this control.
            _webViewEdgeWpf.OnInitFailed -= WebViewEdgeWpf_OnInitFailed;
            _webViewEdgeWpf.OnInitSuccessed -= WebViewEdgeWpf_OnInitSuccessed;
            _webViewEdgeWpf.OnShowLoading -= WebViewEdgeWpf_OnShowLoading; 
            _webViewEdgeWpf.OnHideLoading -= WebViewEdgeWpf_OnHideLoading;
            _webViewEdgeWpf.OnShowRetryPage -= WebViewEdgeWpf_OnShowRetryPage; 
            _webViewEdgeWpf.OnHideRetryPage -= WebViewEdgeWpf_OnHideRetryPage; 
            _webViewEdgeWpf.OnWebMessageReceived -= WebViewEdgeWpf_OnWebMessageReceived; 
            _webViewEdgeWpf.OnNavigationStarting -= WebViewEdgeWpf_OnNavigationStarting; 
            _webViewEdgeWpf.OnNavigationTimeout -= WebViewEdgeWpf_OnNavigationTimeout; 
            _webViewEdgeWpf.Clean(logTransInfo);
            _webViewEdgeWpf = null;
            _uriFilter4Timeout.ClearSupportedUri();
            LogInfo("End", logTransInfo); 
        }

        private void WebViewEdgeWpf_OnHideRetryPage(object sender, TransEntity<WebViewEdgeEventReason> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Reason={e.Data},Start", logTransInfo);
            HideRetry();
            LogInfo($"Reason={e.Data},End", logTransInfo);
        }

        private void WebViewEdgeWpf_OnShowRetryPage(object sender, TransEntity<WebViewEdgeEventReason> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Reason={e.Data},Start", logTransInfo);
            ShowRetry();
            LogInfo($"Reason={e.Data},End", logTransInfo);
        }

        private void WebViewEdgeWpf_OnHideLoading(object sender, TransEntity<WebViewEdgeEventReason> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Reason={e.Data},Start", logTransInfo);
            HideLoading();
            LogInfo($"Reason={e.Data},End", logTransInfo);
        }

        private void WebViewEdgeWpf_OnShowLoading(object sender, TransEntity<WebViewEdgeEventReason> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Reason={e.Data},Start", logTransInfo);
            ShowLoading();
            LogInfo($"Reason={e.Data},End", logTransInfo);
        }
        
        private void WebViewEdgeWpf_OnWebMessageReceived(object sender, TransEntity<CoreWebView2WebMessageReceivedEventArgs> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo("Start", logTransInfo);
            // For ActivationCode the message is only logged; only Account acts on it.
            var msg = e.Data.TryGetWebMessageAsString();
            LogInfo($"{e}");
            switch (_signinControllerType)
            {
                case SigninControllerType.Account:
                    {
                        // Case-insensitive comparison: "Home" or "HOME" sends false, while "login"
                        // or an empty string sends true.
                        if (string.Compare(msg, "home", true) == 0)
                        {
                            OnUpdateButtonInfo?.Invoke(this, false);
                        }
                        else
                        {
                            OnUpdateButtonInfo?.Invoke(this, true);
                        }
                        break;
                    }
                case SigninControllerType.ActivationCode:
                    break;
            }
            LogInfo("End", logTransInfo);
        }
        
        private void WebViewEdgeWpf_OnInitSuccessed(object sender, LogTransInfo logTransInfo)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("", newLogTransInfo);
        }

        /// <summary>
        /// A failed init shows the error panel rather than the retry panel, and no code in this
        /// control hides that panel again.
        /// </summary>
        private void WebViewEdgeWpf_OnInitFailed(object sender, TransEntity<WebViewEdgeEventReason> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Reason={e}", logTransInfo);
            ShowErrorPage(logTransInfo);
        }

        /// <summary>
        /// A timeout is treated like lost network, but it goes straight to ShowNetworkError and
        /// leaves the availability flag as it was. A Retry click then reloads at once, since the
        /// flag is still true.
        /// </summary>
        private void WebViewEdgeWpf_OnNavigationTimeout(object sender, TransEntity<List<Uri>> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"{string.Join("||||", e)}", logTransInfo);
            ShowNetworkError(logTransInfo);
        }

        private void WebViewEdgeWpf_OnNavigationStarting(object sender, TransEntity<CoreWebView2NavigationStartingEventArgs> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo("Start", logTransInfo);
            // The controller's script runs first. When ValidateUri returns true, the navigation is
            // cancelled.
            _signinController.ExecuteScriptOnNavigationStarting();
            if (_signinController.ValidateUri(logTransInfo, new Uri(e.Data.Uri)))
            {
                e.Data.Cancel = true;
            }
            // For Account the button info is sent as true on every navigation start, whether it
            // was cancelled or not.
            switch (_signinControllerType)
            {
                case SigninControllerType.Account:
                    {
                        OnUpdateButtonInfo?.Invoke(this, true);
                        break;
                    }
                case SigninControllerType.ActivationCode:
                    break;
            }
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Reloads through the controller only; the retry panel and any dialog are left as they
        /// are.
        /// </summary>
        public void RefreshWebView(bool result = true)
        {
            LogInfo("Start");
            _signinController.LoadUrl();
            LogInfo("End");
        }

        /// <summary>
        /// Failures, including a call made after the helper has been cleaned, are logged and
        /// swallowed, so callers never see an exception from running the script.
        /// </summary>
        public async Task ExecuteScriptAsync(string js)
        {
            var logTransInfo = new LogTransInfo();
            try
            {
                await _webViewEdgeWpf.ExecuteScriptAsync(js, logTransInfo);
                Log.Instance.Info($"{KeyWord}");
            }
            catch (Exception ex)
            {
                LogError($"ExecuteScriptAsync failed, ex={ex}");
            }
        }

        /// <summary>
        /// The URL is added to the timeout filter as well as set as the helper's target, so that
        /// filter knows it; this needs InitWebView to have run.
        /// </summary>
        public void SetTargetUri(string url)
        {
            var logTransInfo = new LogTransInfo();
            _uriFilter4Timeout.AddSupportedUri(url);
            _webViewEdgeWpf.SetTargetUri(logTransInfo, url);
        }

        protected void ShowErrorPage(LogTransInfo logTransInfo)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", newLogTransInfo);
            HideLoading();
            WebViewControl.Visibility = Visibility.Collapsed;
            WebviewErrorPanel.Visibility = Visibility.Visible;
            LogInfo("End", newLogTransInfo);
        }

        /// <summary>
        /// CloseErrorDialog always leaves the field null, so a new dialog is built on every call
        /// and replaces any dialog already open. The caller's member name goes to the log.
        /// </summary>
        public void ShowErrorDialog(LogTransInfo logTransInfo, string title, string message, Action<bool> callBack, [CallerMemberName] string callerMemberName = "Unknow")
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,callerMemberName={callerMemberName}", newLogTransInfo);
            CloseErrorDialog(newLogTransInfo);
            if (_errorDialog == null)
            {
                _errorDialog = DialogUtil.GetSimpleDialog(title, message, callBack);
            }
            _errorDialog.Show();
            LogInfo("End", newLogTransInfo);
        }

        /// <summary>
        /// Follows the same close-then-create pattern as ShowErrorDialog, but builds a two-button
        /// dialog from localization keys.
        /// </summary>
        public void ShowConfirmDialog(LogTransInfo logTransInfo, I18NKeys title, I18NKeys message, I18NKeys? primaryButtonText, I18NKeys? secondaryButtonText, Action<bool> callBack = null, [CallerMemberName] string callerMemberName = "Unknow")
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,callerMemberName={callerMemberName}", newLogTransInfo);
            CloseErrorDialog(newLogTransInfo);
            if (_errorDialog == null)
            {
                _errorDialog = DialogUtil.GetConfirmDialog(title, message, primaryButtonText, secondaryButtonText, callBack);
            }
            _errorDialog.Show();
            LogInfo("End", newLogTransInfo);
        }

        /// <summary>
        /// Closing is idempotent: with no open dialog it returns at once.
        /// </summary>
        private void CloseErrorDialog(LogTransInfo logTransInfo)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", newLogTransInfo);
            if (_errorDialog == null)
            {
                return;
            }
            _errorDialog.Close();
            _errorDialog = null;
            LogInfo("End", newLogTransInfo);
        }
    }
}

/*
 * Hosts an Edge web view for one URL inside a settings panel and switches between the web,
 * loading, retry and error grids. The helper's events and network availability changes decide
 * which grid is shown. OnInitialize subscribes to network events and the back button, builds the
 * helper through InitWebView, then applies the current offline state; OnClean detaches these and
 * tears the helper down. The helper places and removes its control in gridWebview through the
 * SetWebView and RemoveWebView callbacks. The networkIsAvailable field records the last known
 * state so that UpdateNetworkStatus acts only on a change. No-network alerts are shown in
 * toastAlert through a MutualContainerManager.
 */
using CommunityToolkit.Mvvm.Messaging;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.UserControls;
using RoomsHost.UserControls.Base;
using RoomsHost.UserControls.Toast;
using RoomsHost.UserControls.WebView;
using RoomsHost.UserControls.WebView.Filter;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Views.WebView
{
    public partial class SettingPanelWebView : RoomsUserControl
    {
        /// <summary>
        /// Raised with null event args after the panel's back button has detached the web view
        /// events and hidden every grid.
        /// </summary>
        public event EventHandler BackButtonClicked;

        /// <summary>
        /// Bound to the localized title key in the constructor; the setter goes through
        /// OnPropertyChanged so bindings see the new text.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { OnPropertyChanged(ref _title, value); }
        }

        private WebViewEdgeWpfHelper webViewEdgeWpf;

        private string targetUriKey = "PrivacyPolicyLink";

        private string targetUri = string.Empty;

        /// <summary>
        /// Starts true, so a first call to UpdateNetworkStatus with true does nothing, while a
        /// first call with false takes the offline branch.
        /// </summary>
        private bool networkIsAvailable = true;

        private MutualContainerManager _mutualContainerManager;

        /// <summary>
        /// Created in InitWebView with the target URI as its only supported URI, then handed to the
        /// helper.
        /// </summary>
        private UriFilter4Timeout privacyPolicyTimeoutFilter;

        private UriVerifyNavigationFilter privacyPolicyNavigationFilter = new UriVerifyNavigationFilter();

        /// <summary>
        /// Added to gridLoading by ShowLoading and detached again when HideLoading clears that
        /// grid.
        /// </summary>
        private WaitingControl waitingControl = new WaitingControl();

        private string _title = string.Empty;

        public SettingPanelWebView(I18NKeys i18NTitle, string url)
        {
            InitializeComponent();

            i18NTitle.BindingExpression(this, x => x.Title);

            targetUri = url;

            // Setting DataContext to the control itself lets the XAML bind to Title.
            DataContext = this;

            _mutualContainerManager = new MutualContainerManager(toastAlert);

            waitingControl.SetTips(I18NKeys.ToastWaitLoading);
        }

        /// <summary>
        /// Unsubscribes the back button and network events before cleaning the web view, so no
        /// handler runs against a helper that is being torn down.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            touchContainerPanel.CancelButtonClicked -= TouchContainerPanel_CancelButtonClicked;

            RoomsEventManager.RemoveHandler(this);

            CleanWebView();

            base.OnClean(logTransInfo);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            RoomsEventManager.AddHandler<bool>(this, RoomsEventType.NetworkAvailabilityChanged, OnNetworkAvailabilityChanged);

            touchContainerPanel.SetButtonText(I18NKeys.TouchSettingsBackButton);

            touchContainerPanel.CancelButtonClicked += TouchContainerPanel_CancelButtonClicked;

            // InitWebView must run before UpdateNetworkStatus, because the offline branch calls
            // Stop and UpdateBlockedMethod on webViewEdgeWpf.
            InitWebView();

            // Only the offline case needs action here, since networkIsAvailable already starts as
            // true.
            if (!RoomsApplication.Instance.IsNetworkAvailable)
            {
                UpdateNetworkStatus(RoomsApplication.Instance.IsNetworkAvailable);
            }
        }

        private void InitWebView()
        {
            var transToken = new LogTransInfo();

            Log.Instance.Info($"{KeyWord},Start", transToken);

            // On null the helper is never created and webViewEdgeWpf stays null; CleanWebView and
            // retryButton_Click check for that case.
            if (targetUri is null)
            {
                Log.Instance.Error("PrivacyPolicyUri=null");
                return;
            }

            Uri uri = new Uri(targetUri);

            privacyPolicyTimeoutFilter = new UriFilter4Timeout();

            privacyPolicyTimeoutFilter.AddSupportedUri(uri);

            // The two callbacks let the helper decide when its WPF control enters or leaves
            // gridWebview.
            webViewEdgeWpf = new WebViewEdgeWpfHelper(SetWebView, RemoveWebView);

            webViewEdgeWpf.SetTargetUri(transToken, targetUri);

            webViewEdgeWpf.EnableTimeoutSettings(transToken, 60);

            webViewEdgeWpf.AssembleTimeoutFilter(transToken, privacyPolicyTimeoutFilter);

            webViewEdgeWpf.AssembleNavigationFilter(transToken, privacyPolicyNavigationFilter);

            // Handlers are attached before Init so that loading, retry or failure events raised
            // during initialization already reach this control.
            webViewEdgeWpf.OnShowLoading += WebViewEdgeWpf_OnShowLoading;

            webViewEdgeWpf.OnHideLoading += WebViewEdgeWpf_OnHideLoading;

            webViewEdgeWpf.OnShowRetryPage += WebViewEdgeWpf_OnShowRetryPage;

            webViewEdgeWpf.OnHideRetryPage += WebViewEdgeWpf_OnHideRetryPage;

            webViewEdgeWpf.OnInitFailed += WebViewEdgeWpf_OnInitFailed;

            webViewEdgeWpf.Init(transToken);

            Log.Instance.Info($"{KeyWord},End", transToken);
        }

        private void CleanWebView()
        {
            var transToken = new LogTransInfo();

            Log.Instance.Info($"{KeyWord},Start", transToken);

            if (webViewEdgeWpf is null)
            {
                Log.Instance.Error("WebViewEdgeWpf=null", transToken);
                return;
            }

            // Detaching first means events the helper raises while cleaning up no longer change
            // the grids; this call also hides every grid.
            RemoveWebViewEvents();

            webViewEdgeWpf.Clean(transToken);

            // Clearing the reference makes a second CleanWebView call log an error and return.
            webViewEdgeWpf = null;

            Log.Instance.Info($"{KeyWord},End", transToken);
        }

        private void TouchContainerPanel_CancelButtonClicked(object sender, EventArgs e)
        {
            Log.Instance.Info($"{KeyWord},Start");

            // Only detaches events and hides the grids; the helper itself is cleaned later, in
            // OnClean.
            RemoveWebViewEvents();

            BackButtonClicked?.Invoke(this, null);

            Log.Instance.Info($"{KeyWord},End");
        }

        private void RemoveWebViewEvents()
        {
            if (webViewEdgeWpf != null)
            {
                webViewEdgeWpf.OnShowLoading -= WebViewEdgeWpf_OnShowLoading;

                webViewEdgeWpf.OnHideLoading -= WebViewEdgeWpf_OnHideLoading;

                webViewEdgeWpf.OnShowRetryPage -= WebViewEdgeWpf_OnShowRetryPage;

                webViewEdgeWpf.OnHideRetryPage -= WebViewEdgeWpf_OnHideRetryPage;

                webViewEdgeWpf.OnInitFailed -= WebViewEdgeWpf_OnInitFailed;
            }

            HideAll();
        }

        private void SetWebView(WebViewEdgeWpf webViewEdgeWpfBase)
        {
            gridWebview.Children.Add(webViewEdgeWpfBase);

            Log.Instance.Info($"{KeyWord ?? ""}", "SetWebView");
        }

        private void RemoveWebView(WebViewEdgeWpf webViewEdgeWpfBase)
        {
            // Clears every child of gridWebview, not just the control that was passed in.
            gridWebview.Children.Clear();

            Log.Instance.Info($"{KeyWord ?? ""}", "RemoveWebView");
        }

        private void OnNetworkAvailabilityChanged(object sender, RoomsEventMessage<bool> roomsEventMessage)
        {
            // This local shadows the field; the field changes only inside UpdateNetworkStatus.
            var networkIsAvailable = roomsEventMessage.Message;

            Log.Instance.Info($"{KeyWord},{roomsEventMessage},Start");

            UpdateNetworkStatus(networkIsAvailable);

            Log.Instance.Info($"{KeyWord},End");
        }

        private void WebViewEdgeWpf_OnInitFailed(object sender, TransEntity<WebViewEdgeEventReason> e)
        {
            // Init failure shows the error grid, which hides the web, retry and loading grids.
            ShowError();

            Log.Instance.Info($"{KeyWord},{e}");
        }

        private void WebViewEdgeWpf_OnHideRetryPage(object sender, TransEntity<WebViewEdgeEventReason> e)
        {
            // Unlike the other helper handlers, this one starts a fresh LogTransInfo instead of
            // one derived from e.LogTransInfo.
            var logTransInfo = new LogTransInfo();

            LogInfo($"Start,{e.Data}", logTransInfo);

            HideRetry(logTransInfo);

            LogInfo($"End", logTransInfo);
        }

        private void WebViewEdgeWpf_OnShowRetryPage(object sender, TransEntity<WebViewEdgeEventReason> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);

            ShowRetry();

            Log.Instance.Info($"{KeyWord},{e.Data}", logTransInfo);
        }

        private void WebViewEdgeWpf_OnHideLoading(object sender, TransEntity<WebViewEdgeEventReason> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);

            HideLoading();

            Log.Instance.Info($"{KeyWord},{e.Data}", logTransInfo);
        }

        private void WebViewEdgeWpf_OnShowLoading(object sender, TransEntity<WebViewEdgeEventReason> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);

            ShowLoading();

            Log.Instance.Info($"{KeyWord},{e.Data}", logTransInfo);
        }

        /// <summary>
        /// With a network the helper reloads the page; without one the no-network dialog is shown
        /// again and the retry grid stays up.
        /// </summary>
        private void retryButton_Click(object sender, RoutedEventArgs e)
        {
            var transToken = new LogTransInfo();

            Log.Instance.Info($"{KeyWord},networkIsAvailable={networkIsAvailable},Start", transToken);

            if (webViewEdgeWpf is null)
            {
                Log.Instance.Warn("WebViewEdgeWpf=null,return", transToken);
                return;
            }

            if (networkIsAvailable)
            {
                webViewEdgeWpf.ReLoadWebView(transToken);

                Log.Instance.Info($"{KeyWord},ReLoadWebView,End", transToken);
            }
            else
            {
                ShowErrorDialog(transToken);

                Log.Instance.Info($"{KeyWord},ShowErrorDialog,End", transToken);
            }
        }

        /// <summary>
        /// Each visibility helper sets only the grids it names; the others keep their current
        /// state, so HideRetry, for example, leaves gridLoading unchanged.
        /// </summary>
        private void ShowError()
        {
            gridError.Visibility = Visibility.Visible;
            gridWebview.Visibility = Visibility.Hidden;
            gridRetry.Visibility = Visibility.Hidden;
            gridLoading.Visibility = Visibility.Hidden;
        }

        private void HideAll()
        {
            gridLoading.Visibility = Visibility.Hidden;
            gridError.Visibility = Visibility.Hidden;
            gridRetry.Visibility = Visibility.Hidden;
            gridWebview.Visibility = Visibility.Hidden;
        }

        private void HideRetry(LogTransInfo logTransInfo)
        {
            gridRetry.Visibility = Visibility.Hidden;
            gridWebview.Visibility = Visibility.Visible;
            _mutualContainerManager.ClearContent(logTransInfo);
        }

        private void ShowRetry()
        {
            gridRetry.Visibility = Visibility.Visible;
            gridWebview.Visibility = Visibility.Hidden;
            gridLoading.Visibility = Visibility.Hidden;
        }

        private void ShowLoading()
        {
            // Paired with HideLoading, which clears gridLoading's children and so detaches
            // waitingControl before the next ShowLoading.
            gridLoading.Children.Add(waitingControl);
            gridLoading.Visibility = Visibility.Visible;
            gridRetry.Visibility = Visibility.Hidden;
            gridWebview.Visibility = Visibility.Hidden;
        }

        private void HideLoading()
        {
            gridLoading.Children.Clear();
            gridLoading.Visibility = Visibility.Hidden;
            gridWebview.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Acts only on transitions. With the field true, a call with false takes the offline
        /// branch; a second false then matches neither branch. A later true takes the online
        /// branch.
        /// </summary>
        private void UpdateNetworkStatus(bool isAvailable)
        {
            var transToken = new LogTransInfo();

            Log.Instance.Info($"{KeyWord},isAvailable={isAvailable},Start", transToken);

            if (isAvailable && !networkIsAvailable)
            {
                Log.Instance.Info($"{KeyWord},Line 1,Start", transToken);

                // Coming back online, this branch clears any alert, hides retry, unblocks the
                // helper and reloads the page, in that order.
                networkIsAvailable = isAvailable;
                _mutualContainerManager.ClearContent(transToken);
                HideRetry(transToken);
                // Runs only after a prior offline transition; at that point webViewEdgeWpf is
                // expected to exist.
                webViewEdgeWpf.UpdateBlockedMethod(transToken, false, $"NetworkAvailability=true");
                webViewEdgeWpf.ReLoadWebView(transToken);

                Log.Instance.Info($"{KeyWord},Line 1,End", transToken);
            }
            else if (!isAvailable && networkIsAvailable)
            {
                Log.Instance.Info($"{KeyWord},Line 2,Start", transToken);

                // Going offline, the current load is stopped and navigation is blocked before the
                // retry grid and the alert appear.
                networkIsAvailable = isAvailable;
                webViewEdgeWpf.Stop(transToken);
                webViewEdgeWpf.UpdateBlockedMethod(transToken, true, $"NetworkAvailability=false");
                ShowRetry();
                ShowErrorDialog(transToken);

                Log.Instance.Info($"{KeyWord},Line 2,End", transToken);
            }
        }

        /// <summary>
        /// Builds a simple message box from the no-network texts; its button callback clears the
        /// manager's content, which closes the alert.
        /// </summary>
        private void ShowErrorDialog(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo();
            var toast = MessageBoxToast.GetSimpleMessageBoxToast(I18NKeys.TouchSettingsAlertNoNetworkTitle,
                                                                 I18NKeys.TouchSettingsAlertNoNetworkMessage,
                                                                 I18NKeys.TouchSettingsAlertNoNetworkButton, () =>
            {
                _mutualContainerManager.ClearContent(transToken);
            });
            _mutualContainerManager.ShowContent(transToken, toast);
        }
    }
}

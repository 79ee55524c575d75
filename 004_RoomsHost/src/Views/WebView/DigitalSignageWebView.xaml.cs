/*
 * Hosts a digital signage web page through a WebView2 helper and ties it to the room's sub-view
 * state and the screen saver service. OnInitialize subscribes to audio changes and builds the
 * helper, which places its control in gridWebview through the SetWebView and RemoveWebView
 * callbacks. The helper's init and navigation events then drive what is shown. The first
 * navigation completion, whether it succeeds or fails, reveals the page, starts mirroring,
 * switches the room sub-view and notifies the screen saver service. OnClean detaches every
 * handler, cleans the helper and reverts the sub-view.
 */
using Microsoft.Web.WebView2.Core;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.I18N;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.UserControls.WebView;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Views.WebView
{
    /// <summary>
    /// 数字时钟WebView
    /// </summary>
    public partial class DigitalSignageWebView : RoomsUserControl
    {
        /// <summary>
        /// Created in InitWebView and set to null in CleanWebView, so outside that window it is
        /// null and callers use the null-conditional form.
        /// </summary>
        private WebViewEdgeWpfHelper webViewEdgeWpf;
        /// <summary>
        /// Set to true by InitWebView and cleared by the first navigation completion, so the
        /// one-time display steps do not repeat on later navigations such as those after
        /// UpdateTargetUri.
        /// </summary>
        private bool isFirstLoaded = false;
        public string TargetUri { get; private set; } = string.Empty;

        /// <summary>
        /// 是否数字时钟专用会议室
        /// </summary>
        public bool IsDsOnlyRooms { get; }

        public DigitalSignageWebView(string targetUri)
        {
            InitializeComponent();
            // Read once here, so a later change to the application setting does not affect this
            // instance.
            IsDsOnlyRooms = CommonServiceCenter.ApplicationService.IsDigitalSignageOnlyRoom;
            TargetUri = targetUri;
        }

        /// <summary>
        /// 更新模板
        /// </summary>
        /// <param name="logTransInfo"></param>
        /// <param name="uri"></param>
        public void UpdateTargetUri(LogTransInfo logTransInfo,string uri)
        {
            var methodName = "UpdateTargetUri";
            LogTransInfo newLogTransInfo = new LogTransInfo();
            LogInfo("Start", newLogTransInfo, methodName);

            // Stored even when no helper exists, so a later InitWebView navigates to the updated
            // address.
            TargetUri = uri;
            webViewEdgeWpf?.SetTargetUri(newLogTransInfo,TargetUri);

            LogInfo("End", newLogTransInfo, methodName);
        }

        private void SetWebView(WebViewEdgeWpf webViewEdgeWpfBase)
        {
            // Passed to the helper as its add callback, so the helper decides when its control
            // enters the visual tree.
            gridWebview.Children.Add(webViewEdgeWpfBase);
            Log.Instance.Info($"{KeyWord}");
        }

        private void RemoveWebView(WebViewEdgeWpf webViewEdgeWpfBase)
        {
            // Clear removes every child of the grid, not only the passed control.
            gridWebview.Children.Clear();
            Log.Instance.Info($"{KeyWord}");
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Handlers come off first, then the helper is cleaned, then the sub-view is reverted,
            // and only then does the base class clean up.
            ScreenSaverService.OnDigitalSignageAudioChanged -= OnDigitalSignageAudioChanged;
            CleanWebView(logTransInfo);
            CommonServiceCenter.RoomsStateService.RevertRoomsSubView(logTransInfo, true, RoomsSubView.DigitalSignageDisplay);
            base.OnClean(logTransInfo);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            // Subscribed before InitWebView so audio changes are forwarded as soon as the helper
            // exists.
            ScreenSaverService.OnDigitalSignageAudioChanged += OnDigitalSignageAudioChanged;
            InitWebView(logTransInfo);
        }

        private void OnDigitalSignageAudioChanged(object? sender, TransEntity<bool> e)
        {
            var methodName = "OnDigitalSignageAudioChanged";
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Start,IsAudioOn={e.Data}", logTransInfo, methodName);

            // Null-conditional because the event can arrive before InitWebView or after
            // CleanWebView.
            webViewEdgeWpf?.SetWebviewAudioSwitch(logTransInfo, e.Data);

            LogInfo("End", logTransInfo, methodName);
        }

        private void InitWebView(LogTransInfo logTransInfo)
        {
            var methodName = "InitWebView";
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", newLogTransInfo, methodName);

            // Set before Init so the first navigation event, whenever it arrives, sees the flag as
            // true.
            isFirstLoaded = true;
            webViewEdgeWpf = new WebViewEdgeWpfHelper(SetWebView, RemoveWebView);
            // Language and target are set before Init so the first navigation already uses them.
            webViewEdgeWpf.SetLanguage(newLogTransInfo,I18NManager.Culture.CurrentCultureName);
            webViewEdgeWpf.SetTargetUri(newLogTransInfo, TargetUri);
            webViewEdgeWpf.OnInitFailed += WebViewEdgeWpf_OnInitFailed;
            webViewEdgeWpf.OnInitSuccessed += WebViewEdgeWpf_OnInitSuccessed;
            webViewEdgeWpf.OnNavigationCompletedSuccess += WebViewEdgeWpf_OnNavigationCompletedSuccess;
            webViewEdgeWpf.OnNavigationCompletedFailed += WebViewEdgeWpf_OnNavigationCompletedFailed;
            // Called last, after every handler is attached, so no init or navigation event is
            // missed.
            webViewEdgeWpf.Init(newLogTransInfo);

            LogInfo("End", newLogTransInfo, methodName);
        }

        /// <summary>
        /// WebViewEdgeWpf导航加载完毕成功
        /// </summary>
        private void WebViewEdgeWpf_OnNavigationCompletedSuccess(object? sender, TransEntity<CoreWebView2NavigationCompletedEventArgs> e)
        {
            var methodName = "WebViewEdgeWpf_OnNavigationCompletedSuccess";
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Start,isFirstLoaded={isFirstLoaded}", logTransInfo, methodName);

            // Only the first completion runs the display steps. Later navigations fall through to
            // the else branch.
            if (isFirstLoaded)
            {
                gridWebview.Visibility = Visibility.Visible;
                MirrorDisplayService.StartScreenMirror(logTransInfo);
                // Replaces the Transparent background set in WebViewEdgeWpf_OnInitSuccessed.
                webViewEdgeWpf.WebViewControl.DefaultBackgroundColor = System.Drawing.Color.White;
                isFirstLoaded = false;

                // Sub-view is changed before the screen saver service is told the signage is
                // displayed.
                CommonServiceCenter.RoomsStateService.ChangeRoomsSubView(logTransInfo, true, RoomsSubView.DigitalSignageDisplay);
                ScreenSaverService.DoDigitalSignageDisplayed(logTransInfo);

                Log.Instance.Info($"End,lastRoomsSubView={CommonServiceCenter.RoomsStateService.RoomsStatePrimaryWindow.CurrentRoomsSubView}", logTransInfo, methodName);
            }
            else
            {
                LogInfo($"Return", methodName);
            }
        }

        /// <summary>
        /// WebViewEdgeWpf导航加载完毕失败
        /// </summary>
        private void WebViewEdgeWpf_OnNavigationCompletedFailed(object? sender, TransEntity<CoreWebView2NavigationCompletedEventArgs> e)
        {
            var methodName = "WebViewEdgeWpf_OnNavigationCompletedFailed";
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Start,ErrorCode={e.Data.WebErrorStatus},isFirstLoaded={isFirstLoaded}", logTransInfo, methodName);

            // A failed first load still reveals the grid, so the built-in error page enabled
            // during init becomes visible.
            if (isFirstLoaded)
            {
                gridWebview.Visibility = Visibility.Visible;
                MirrorDisplayService.StartScreenMirror(logTransInfo);
                webViewEdgeWpf.WebViewControl.DefaultBackgroundColor = System.Drawing.Color.White;
                isFirstLoaded = false;

                CommonServiceCenter.RoomsStateService.ChangeRoomsSubView(logTransInfo, true, RoomsSubView.DigitalSignageDisplay);
                ScreenSaverService.DoDigitalSignageDisplayed(logTransInfo);

                LogInfo($"FirstLoaded,lastRoomsSubView={CommonServiceCenter.RoomsStateService.RoomsStatePrimaryWindow.CurrentRoomsSubView}", logTransInfo, methodName);
            }
            else
            {
                LogInfo($"Not isFirstLoaded", logTransInfo, methodName);
            }

            // Unlike the display steps, this runs on every failed navigation, not only the first.
            if (!IsDsOnlyRooms)
            {
                // 弹出数字时钟失败覆盖层
                ScreenSaverService.SetDigtialSignageError(logTransInfo, e.Data.WebErrorStatus.ToString());
            }

            LogInfo("End", logTransInfo, methodName);
        }

        /// <summary>
        /// WebViewEdgeWpf初始化成功
        /// </summary>
        private void WebViewEdgeWpf_OnInitSuccessed(object? sender, LogTransInfo e)
        {
            var methodName = nameof(WebViewEdgeWpf_OnInitSuccessed);
            var logTransInfo = new LogTransInfo(e.TransInfo);
            var isAudioOn = ScreenSaverService.IsAudioOn;
            LogInfo($"Start,IsAudioOn={isAudioOn}", logTransInfo, methodName);

            // Transparent while initialising. The background turns white once the first navigation
            // completes.
            webViewEdgeWpf.WebViewControl.DefaultBackgroundColor = System.Drawing.Color.Transparent;

            // Applies the service's current audio state, because the helper did not exist for any
            // change raised before this point.
            webViewEdgeWpf.SetWebviewAudioSwitch(logTransInfo, isAudioOn);

            var coreWebView2Settings = webViewEdgeWpf.GetCoreWebView2Settings(logTransInfo);
            // If no settings are available, the method returns before hiding the grid and enabling
            // the error page.
            if (coreWebView2Settings == null)
            {
                Log.Instance.Warn($"{KeyWord},CoreWebView2Settings=null,Return", logTransInfo, methodName);
                return;
            }

            // Kept hidden until a navigation completion handler makes it visible.
            gridWebview.Visibility = Visibility.Hidden;
            
            // Lets WebView2 show its own error page when a navigation fails.
            coreWebView2Settings.IsBuiltInErrorPageEnabled = true;

            LogInfo($"End", logTransInfo, methodName);
        }

        /// <summary>
        /// WebViewEdgeWpf初始化失败
        /// </summary>
        private void WebViewEdgeWpf_OnInitFailed(object? sender, TransEntity<WebViewEdgeEventReason> e)
        {
            var logTransInfo = new LogTransInfo();
            var methodName = "WebViewEdgeWpf_OnInitFailed";

            Log.Instance.Info($"Start,[DigitalSignage],{KeyWord},WebViewEdgeEventReason={e}", logTransInfo, methodName);

            // The error grid replaces the web view. isFirstLoaded stays true, so no
            // navigation-driven display step has run.
            gridError.Visibility = Visibility.Visible;
            gridWebview.Visibility = Visibility.Hidden;

            // Signage-only rooms get no overlay, only the error grid.
            if (!IsDsOnlyRooms)
            {
                // 弹出数字时钟失败覆盖层
                ScreenSaverService.SetDigtialSignageError(logTransInfo, e.ToString());
            }

            LogInfo($"End", logTransInfo, methodName);
        }

        private void CleanWebView(LogTransInfo logTransInfo)
        {
            var methodName = "CleanWebView";
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", newLogTransInfo, methodName);

            // Covers a clean without a prior init, or a second clean. It logs and returns.
            if (webViewEdgeWpf==null)
            { 
                Log.Instance.Error($"WebViewEdgeWpf=null", newLogTransInfo,methodName);
                return;
            }

            webViewEdgeWpf.OnInitFailed -= WebViewEdgeWpf_OnInitFailed;
            webViewEdgeWpf.OnInitSuccessed -= WebViewEdgeWpf_OnInitSuccessed;
            webViewEdgeWpf.OnNavigationCompletedSuccess -= WebViewEdgeWpf_OnNavigationCompletedSuccess;
            webViewEdgeWpf.OnNavigationCompletedFailed -= WebViewEdgeWpf_OnNavigationCompletedFailed;
            webViewEdgeWpf.Clean(newLogTransInfo);
            // Nulling the field makes later audio changes and UpdateTargetUri calls skip the
            // helper.
            webViewEdgeWpf = null;

            LogInfo("End", newLogTransInfo, methodName);
        }
    }
}

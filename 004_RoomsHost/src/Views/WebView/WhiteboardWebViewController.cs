/*
 * Hosts the whiteboard web page in a WebView2 control and relays data between that page and a
 * DranoNex whiteboard view model. View-model events (open, close, ready, token refresh,
 * participant changes) lead to navigation or to JSON posts into the page. WebView events
 * (navigation result, init failure, web messages) lead to error codes, forwarded messages or the
 * initial handshake. After a successful navigation the handshake posts the server URL, token,
 * participant lists and view mode in a fixed order, and only then marks the page as loaded. Once
 * the page is loaded, a later open request for the same URL skips navigation. Event subscriptions
 * are added in the constructor and OnBeforeInit, and removed in OnAfterClean and OnBeforeClean.
 */
using System;

using Microsoft.Web.WebView2.Core;

using DranoNex;
using DranoNex.ViewModels;

using Ixvalin.Controllers;

using RoomsHost.Common;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.Service;
using RoomsHost.UserControls.WebView;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.Utils.VirtualKeyboard;
using RoomsHost.Utils.WhiteBoard;

using System.Text.Json;
using System.Threading;
using System.Windows;

namespace RoomsHost.Views.WebView
{
    [Obsolete]
    public class WhiteboardWebViewController : BaseWebViewController<UIWhiteboardViewModel>, IWebViewController
    {
        /// <summary>
        /// Error codes passed to ViewModel.onError. The network code is used for Disconnected or
        /// Timeout navigation failures. The open-failed code is used for init failures and for
        /// every other navigation failure.
        /// </summary>
        public const long WHITEBOARD_NETWORK_ERROR = 0xB4000001;
        public const long WHITEBOARD_OPEN_FAILED = 10001;

        /// <summary>
        /// Banner web messages containing this text are dropped and never reach the view model.
        /// </summary>
        private const string WHITEBOARD_LOCKED_WARNING = "You tried to update object locked by another participant";
        /// <summary>
        /// Becomes true only at the end of a successful-navigation handshake and false again on
        /// close; DoOpenWhiteboard reads it to decide whether to skip navigation.
        /// </summary>
        private bool _isLoaded = false;
        /// <summary>
        /// Last meeting id given to OpenWhiteboard; DoOpenWhiteboard builds the URL from it.
        /// </summary>
        private string _meetingId = String.Empty;
        /// <summary>
        /// Created on the first web message and discarded in OnAfterClean.
        /// </summary>
        private WebMessageHandler? _webMessageHandler;

        /// <summary>
        /// Subscribes before calling Init, so an event raised during Init would already reach the
        /// handlers. If ViewModel is null here, nothing is subscribed and Init is skipped.
        /// </summary>
        public WhiteboardWebViewController()
        {
            RegisterEvents();
            ViewModel?.Init();
        }

        public override WebViewControllerType WebViewType { get => WebViewControllerType.Whiteboard; }

        public override void SetHostBounds(int x, int y, int width, int height)
        {
            LogTransInfo logInfo = new LogTransInfo();
            // Captured before SetHostBounds so it can be compared afterwards. For example, 800x600
            // before and 1024x768 after triggers a reload. An unchanged size, or a missing control
            // (null), only logs the bounds.
            System.Drawing.Size? oldLocation = WinformWebView?.WebViewControl?.Size;

            // SetHostBounds 会影响WebView.Size，早于BoundsChanged事件执行
            WinformWebView?.SetHostBounds(x, y, width, height);

            // 大小变化时reload（预期：webview尺寸变化后应该reload）
            if (oldLocation is not null && oldLocation != WinformWebView?.WebViewControl?.Size)
            {
                LogInfo($"reloadWebView, oldSize:{oldLocation}, newSize:{WinformWebView?.WebViewControl?.Size}; ", logInfo);
                WinformWebView?.ReLoadWebView(logInfo);
            }
            LogInfo($"x,y,width,height:{x},{y},{width},{height}", logInfo);
        }

        /// <summary>
        /// Wraps a newly created DranoNex whiteboard view model in the UI view model.
        /// </summary>
        public override UIWhiteboardViewModel CreateViewModel()
        {
            return new UIWhiteboardViewModel(DranoNex.IWhiteboardViewModel.createInstance());
        }

        public override void InitViewModel()
        {
        }

        /// <summary>
        /// Unsubscribes before ViewModel is set to null, because the handlers can only be removed
        /// through that reference; in the reverse order they would stay attached to the old view
        /// model and the meeting service.
        /// </summary>
        public override void OnAfterClean()
        {
            _webMessageHandler = null;
            UnRegisterEvents();
            ViewModel = null;
            VirtualKeyboardHelper.HideVirtualKeyboard("Whiteboard.HideKeyboard");
            LogInfo("clean resource!");
        }

        private void RegisterEvents()
        {
            if (ViewModel is not null)
            {
                ViewModel.OnOpenWhiteboard += ViewModel_OnOpenWhiteboard;
                ViewModel.OnCloseWhiteboard += ViewModel_OnCloseWhiteboard;
                ViewModel.OnParticipantChange += ViewModel_OnParticipantChange;
                ViewModel.OnWhiteboardLDChanged += ViewModel_OnWhiteboardLDChanged;
                ViewModel.OnPlatformTokenRefresh += ViewModel_OnPlatformTokenRefresh;
                ViewModel.OnReady += ViewModel_OnReady;
                // The meeting-service subscription also depends on ViewModel being non-null, so it
                // is added and removed together with the view-model handlers.
                ServiceCenter.RoomsBeldavoMeetingService.Controller.OnParticipantInfoUpdated += OnParticipantInfoUpdated;
            }
            LogInfo($"enter! ViewModel:{ViewModel?.GetHashCode()}");
        }

        private void UnRegisterEvents()
        {
            if (ViewModel is not null)
            {
                ViewModel.OnOpenWhiteboard -= ViewModel_OnOpenWhiteboard;
                ViewModel.OnCloseWhiteboard -= ViewModel_OnCloseWhiteboard;
                ViewModel.OnParticipantChange -= ViewModel_OnParticipantChange;
                ViewModel.OnWhiteboardLDChanged -= ViewModel_OnWhiteboardLDChanged;
                ViewModel.OnPlatformTokenRefresh -= ViewModel_OnPlatformTokenRefresh;
                ViewModel.OnReady -= ViewModel_OnReady;
                ServiceCenter.RoomsBeldavoMeetingService.Controller.OnParticipantInfoUpdated -= OnParticipantInfoUpdated;
            }
            LogInfo($"enter! ViewModel:{ViewModel?.GetHashCode()}");
        }

        /// <summary>
        /// modelId and pId are only logged. Any update resends the whole participant list through
        /// the same path as a view-model participant change.
        /// </summary>
        private void OnParticipantInfoUpdated(long modelId, string pId)
        {
            LogInfo($"Start,modelId={modelId},pId={pId}");
            ViewModel_OnParticipantChange();
            LogInfo("End");
        }

        /// <summary>
        /// Takes the same open path as OpenWhiteboard, but uses whatever meeting id is already
        /// stored.
        /// </summary>
        private void ViewModel_OnReady()
        {
            DoOpenWhiteboard();
        }

        private void ViewModel_OnPlatformTokenRefresh()
        {
            RefreshToken();
        }

        private void ViewModel_OnWhiteboardLDChanged(bool isEnbale)
        {
            LogInfo($"whiteboard LD Change, isEnbale:{isEnbale}!");
        }
        private void ViewModel_OnParticipantChange()
        {
            if (ViewModel is null)
            {
                return;
            }
            LogInfo("Start");
            String content = ViewModel.getParticipantListObjectForWb();
            PostJSONContent(content);
            LogInfo("Participant Change,list:" + content.SensitiveDesensitization());
        }

        private void ViewModel_OnCloseWhiteboard()
        {
            LogInfo($"close whiteboard, start!");
            Clean();
            // Reset after Clean so that the next DoOpenWhiteboard navigates even if the URL equals
            // the one last shown.
            _isLoaded = false;
            LogInfo($"close whiteboard, end!");
        }

        /// <summary>
        /// Returns 1 to the view model whatever OpenWhiteboard does.
        /// </summary>
        private int ViewModel_OnOpenWhiteboard(string meetingId)
        {
            LogInfo($"open whiteboard with meetingId:{meetingId}, start!");
            OpenWhiteboard(meetingId);
            LogInfo($"open whiteboard with meetingId:{meetingId}, end!");
            return 1;
        }

        /// <summary>
        /// CallerMemberName makes the compiler pass the calling method's name. The log therefore
        /// shows whether a token-refresh event or the navigation handshake triggered the post.
        /// </summary>
        private void RefreshToken([System.Runtime.CompilerServices.CallerMemberName] string caller = "unknow")
        {
            String count = ViewModel.getTokenObjectForWb();
            PostJSONContent(count);
            LogInfo($"post refresh token:{count.SensitiveDesensitization()}, caller:{caller}!");
        }


        /// <summary>
        /// Stores the id first because DoOpenWhiteboard builds its URL from _meetingId.
        /// </summary>
        public void OpenWhiteboard(string meetingId)
        {
            LogInfo($"OpenWhiteboard, meetingId:{meetingId}, old meetingId:{_meetingId}!");
            _meetingId = meetingId;
            DoOpenWhiteboard();
        }

        /// <summary>
        /// isTouchModeChange is only logged. Because the call goes through DoOpenWhiteboard, a
        /// loaded page at the same URL is not navigated again.
        /// </summary>
        public void ReloadWhiteboard(bool isTouchModeChange)
        {
            LogInfo($"isTouchModeChange:{isTouchModeChange}!");
            DoOpenWhiteboard();
        }

        private void DoOpenWhiteboard([System.Runtime.CompilerServices.CallerMemberName] string caller = "unknow")
        {
            LogInfo($"enter! meetingId:{_meetingId}, caller:{caller}");
            // The URL depends on both _meetingId and the current UI culture, so a culture change
            // alone produces a different URL and forces navigation.
            string navigateUrl = ViewModel.getWhiteboardUrl(_meetingId, I18NManager.Culture.CurrentCultureName);

            // Navigation is skipped only when the handshake has finished and the WebView's target
            // already matches. For example, ReloadWhiteboard with an unchanged meeting and culture
            // just logs a warning.
            if (_isLoaded && WinformWebView is not null && WinformWebView.TargetUri.ToString() == navigateUrl)
            {
                LogWarn($"reload! navigate:{navigateUrl.UrlDesensitization()}");
            }
            else
            {
                Navigate(navigateUrl);
            }
            LogInfo($"end! navigate:{navigateUrl.UrlDesensitization()}");
        }

        /// <summary>
        /// Returns null only when there is no view model. Otherwise it pairs the view model's
        /// sharing viewport, which may itself be null, with HostControl as the render target.
        /// </summary>
        public Tuple<IViewPortViewModel, BaseRenderControl>? GetSharingViewPort()
        {

            if (ViewModel is null)
            {
                LogError("whiteboardViewModel == null,Return Null");
                return null;
            }

            var viewPort = ViewModel.getSharingViewPort();
            LogInfo($"{KeyWord}<Whiteboard> GetSharingParticiant, viewPort.hashCode:{viewPort?.GetHashCode()}");
            var view = HostControl;
            return new Tuple<IViewPortViewModel, BaseRenderControl>(viewPort, view);

        }

        /// <summary>
        /// OnBeforeClean removes these same four handlers. The two methods must stay in step, or
        /// handlers accumulate or keep firing into this controller.
        /// </summary>
        public override void OnBeforeInit()
        {
            if (WinformWebView is not null)
            {
                WinformWebView.OnNavigationCompletedSuccess += WinformWebView_OnNavigationCompletedSuccess;
                WinformWebView.OnNavigationCompletedFailed += WinformWebView_OnNavigationCompletedFailed;
                WinformWebView.OnInitFailed += WinformWebView_OnInitFailed;
                WinformWebView.OnWebMessageReceived += WinformWebView_OnWebMessageReceived;
            }
        }

        public override void OnBeforeClean()
        {
            if (WinformWebView is not null)
            {
                WinformWebView.OnNavigationCompletedSuccess -= WinformWebView_OnNavigationCompletedSuccess;
                WinformWebView.OnNavigationCompletedFailed -= WinformWebView_OnNavigationCompletedFailed;
                WinformWebView.OnInitFailed -= WinformWebView_OnInitFailed;
                WinformWebView.OnWebMessageReceived -= WinformWebView_OnWebMessageReceived;
            }
        }

        private void WinformWebView_OnWebMessageReceived(object? sender, TransEntity<CoreWebView2WebMessageReceivedEventArgs> e)
        {
            LogTransInfo logInfo = new LogTransInfo(e.LogTransInfo);
            var message = e.Data.TryGetWebMessageAsString();
            // Recreated here after OnAfterClean has discarded it.
            _webMessageHandler ??= new WebMessageHandler();
            var msgType = _webMessageHandler.CheckMessageType(message);
            // Keyboard toggles are handled locally and non-empty banner messages go to the view
            // model. Any other type is only logged.
            if (msgType == WebMessageType.KeyboardToggle)
            {
                _webMessageHandler.HandleKeyboardMessage();
            }
            else if (msgType == WebMessageType.Banner)
            {
                if (!String.IsNullOrEmpty(message))
                {
                    // Returns early, so the final "handled" log is skipped for lock warnings.
                    if (message.Contains(WHITEBOARD_LOCKED_WARNING))
                    {
                        LogWarn($"return, whiteboard locked warning received");
                        return;
                    }

                    ViewModel?.onMessage(message);
                }
            }

            // The full message text is logged only when sensitive logging is enabled.
            if (Global.IsSensitiveLogEnabled)
            {
                LogInfo($"handled web message! message:" + message, logInfo);
            }
            else
            {
                LogInfo($"handled web message!", logInfo);
            }
        }

        private void WinformWebView_OnInitFailed(object? sender, TransEntity<WebViewEdgeEventReason> e)
        {
            ViewModel?.onError(WHITEBOARD_OPEN_FAILED);
            LogInfo($"webview initialized failed! e:{e}");
        }

        private void WinformWebView_OnNavigationCompletedFailed(object? sender, TransEntity<CoreWebView2NavigationCompletedEventArgs> e)
        {
            LogTransInfo logInfo = new LogTransInfo(e.LogTransInfo);
            LogError($"webview navigate failed, e.IsSuccess:{e.Data.IsSuccess}, e.WebErrorStatus:{e.Data.WebErrorStatus}", logInfo);

            // Only IsSuccess false is reported. Disconnected or Timeout map to the network code;
            // any other status, such as HostNameNotResolved, maps to the open-failed code.
            if (e.Data.IsSuccess == false)
            {
                if (e.Data.WebErrorStatus == CoreWebView2WebErrorStatus.Disconnected
                    || e.Data.WebErrorStatus == CoreWebView2WebErrorStatus.Timeout)
                {
                    ViewModel?.onError(WHITEBOARD_NETWORK_ERROR);
                }
                else
                {
                    ViewModel?.onError(WHITEBOARD_OPEN_FAILED);
                }
            }
        }

        private void WinformWebView_OnNavigationCompletedSuccess(object? sender, TransEntity<CoreWebView2NavigationCompletedEventArgs> e)
        {
            LogTransInfo logInfo = new LogTransInfo();
            LogInfo("webview navigate completed, end post message!");

            // The script hides the page's scrollbars but runs only when IsSuccess is true; the
            // posts below run either way.
            if (e.Data.IsSuccess == true)
            {
                WinformWebView.ExecuteScriptAsync("document.querySelector('body').style.overflow='hidden'", logInfo);
            }

            // Steps run in a fixed order: server URL, token, participant list, local participant,
            // then view mode, before onLoaded notifies the view model.
            String content = ViewModel.getUrlObjectForWb();
            PostJSONContent(content);
            LogInfo("step0 post server url:" + content.UrlDesensitization() + "!");

            // post token
            RefreshToken();

            // post participant list
            content = ViewModel.getParticipantListObjectForWb();
            PostJSONContent(content);
            LogInfo("step1 post participant list:" + content.SensitiveDesensitization() + "!");

            // local participant
            content = ViewModel.getLocalParticipantObjectForWb();
            PostJSONContent(content);
            LogInfo("step2 post local participant:" + content.SensitiveDesensitization() + "!");

            // touch mode
            UpdateWhiteboardMode(RoomsApplication.Instance.IsTouchMode);
            LogInfo($"step3 post whiteboard mode, IsTouchMode:{RoomsApplication.Instance.IsTouchMode}!");


            ViewModel.onLoaded();
            LogInfo("step4 Whiteboard loaded successfully!");
            FixSizeLocationDpi();
            LogInfo("step5 Whiteboard FixSizeLocationDpi!");
            // Set last, so DoOpenWhiteboard treats the page as loaded only after every post,
            // onLoaded and the DPI fix have run.
            _isLoaded = true;
        }

        private void HideScrollbars()
        {
        }

        /// <summary>
        /// The view model takes the inverse flag. Touch mode true is posted as false, and non-touch
        /// mode as true. Subclasses may override what is posted.
        /// </summary>
        public virtual void UpdateWhiteboardMode(bool isTouchMode)
        {
            LogInfo($"update whiteboard mode, isTouchMode:{isTouchMode}!");
            String content = ViewModel.getViewStatusObjectForWb(!isTouchMode);
            PostJSONContent(content);
        }

        /// <summary>
        /// Navigates straight to the given URL, bypassing _meetingId and the already-loaded check
        /// in DoOpenWhiteboard.
        /// </summary>
        public void TryTestWhiteboard(string whiteboardUrl)
        {
            LogInfo("enter! navigate:" + whiteboardUrl.UrlDesensitization());
            Navigate(whiteboardUrl);
            LogInfo("end! navigate:" + whiteboardUrl.UrlDesensitization());
        }

        /// <summary>
        /// Calls the base Reload directly, so unlike ReloadWhiteboard it does not pass through the
        /// same-URL check.
        /// </summary>
        public void TryTestReloadWeb()
        {
            LogInfo("enter!");
            Reload();
            LogInfo("end!");
        }
    }
}

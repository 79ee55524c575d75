/*
 * Owns the single whiteboard web-view controller and publishes its state through the event
 * manager. Init creates and initialises the controller, subscribes to display-mode changes and
 * publishes a Share status. Clean tears the controller down, resets the main window background to
 * non-touch, unsubscribes, and then publishes END and an enable event. Between those two calls,
 * OnDisplayModeChange reloads the whiteboard in touch or non-touch form. A null controller field
 * means "not initialised", and the members that use the controller then do nothing or return null.
 */
using CommunityToolkit.Mvvm.Messaging;
using DranoNex;
using RoomsHost.Event;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.Views.WebView;
using System;
using System.Runtime.CompilerServices;

namespace RoomsHost.Utils
{
    public class WhiteBoardArgs : EventArgs
    {
        public bool Enable { get; private set; }
        public WhiteBoardArgs(bool enable)
        {
            this.Enable = enable;
        }
    }

    /// <summary>
    /// Payload of the WhiteboardStatusUpdated event. The status is fixed at construction; the two
    /// flags default to false and are set through an object initialiser.
    /// </summary>
    public class WhiteBoardStatusArgs : EventArgs
    {
        public EWhiteboardSharingResult WhiteBoardStatus
        { get; private set; }

        public bool IsE2eeEnable { set; get; } = false;

        public bool IsBREnable { set; get; } = false;
        public WhiteBoardStatusArgs(EWhiteboardSharingResult result)
        {
            this.WhiteBoardStatus =  result;
        }

        public override string ToString()
        {
            return $"WhiteboardStatus:{WhiteBoardStatus};IsE2eeEnable:{IsE2eeEnable};IsBreakoutRoomEnable:{IsBREnable};";
        }
    }

    [Obsolete]
    public class WhiteBoardUtil : RoomsBaseClass
    {
        #region Instance

        /// <summary>
        /// Created eagerly, so every caller shares one controller and one set of status fields.
        /// </summary>
        public static WhiteBoardUtil Instance { get; } = new WhiteBoardUtil();

        #endregion

        #region Public Methods

        public void Init(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);

            // A second Init builds no new controller. It only republishes the last stored status,
            // so new subscribers still receive it.
            if (_whiteboardController != null)
            {
                LogWarn("Return,whiteboardViewModel != null");
                RaiseWhiteBoardStatusUpdated();
                return;
            }

            this._whiteboardController = new WhiteboardWebViewController();
            this._whiteboardController.Init();
            this._isInit = true;

            // The handler reloads only while a controller exists and the registered flag is set,
            // so it is subscribed after both are ready.
            RoomsApplication.Instance.RegisterDisplayModeChanged(this, this.OnDisplayModeChange);
            this._isTouchChangedRegisted = true;

            this._lastWhiteboardStatus = EWhiteboardSharingResult.Share;
            RaiseWhiteBoardStatusUpdated();
            LogInfo("End", transToken);
        }

        public void Clean(LogTransInfo logTransInfo)
        {
            LogTransInfo transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);

            // Before Init there is nothing to tear down, and no status or enable event is
            // published.
            if (this._whiteboardController == null)
            {
                LogWarn("Return,whiteboardViewModel == null");
                return;
            }
            this._whiteboardController.Clean();
            this._whiteboardController = null;
            this._isInit = false;
            // This runs after the controller is nulled, so it takes the null branch and resets the
            // main window background to non-touch. Called earlier, it would reload the whiteboard
            // instead.
            this.OnDisplayModeChange(this, new RoomsEvent(RoomsEventType.MonitorChanged));
            RoomsApplication.Instance.UnRegisterDisplayModeChanged(this);
            this._isTouchChangedRegisted = false;

            // END is published first and the enable event second, which leaves subscribers in the
            // idle, enabled state.
            this._lastWhiteboardStatus = EWhiteboardSharingResult.END;
            RaiseWhiteBoardStatusUpdated();

            RaiseWhiteboardEnabledEvent(true);
            LogInfo("End", transToken);
        }

        private void OnDisplayModeChange(object sender, RoomsEvent roomsEvent)
        {
            bool isTouchMode = RoomsApplication.Instance.IsTouchMode;
            LogWarn($"isTouchMode:{isTouchMode}.");

            if (_whiteboardController != null)
            {
                // Touch mode alone is not enough; _isInit must also be true.
                var isTouchWhiteboard = _isInit && isTouchMode;
                LogInfo($"isTouchWhiteboard:{isTouchWhiteboard}");
                RaiseIsTouchWhiteboardUpdated(isTouchWhiteboard);
                if (this._isTouchChangedRegisted)
                {
                    // Example: a touch display with an initialised controller gives true, so the
                    // whiteboard reloads in touch form and the layer form is resized. In non-touch
                    // mode it reloads with false and skips the resize.
                    _whiteboardController.ReloadWhiteboard(isTouchWhiteboard);
                    if (isTouchWhiteboard)
                    {
                        Windows.WindowManager.Instance.ResizeLayerForm();
                        LogWarn("ResizeLayerForm for plug/unplug one monitor.");
                    }
                }
            }
            else
            {
                RaiseIsTouchWhiteboardUpdated(false);
                LogWarn("whiteboardViewModel is null");
            }
        }

        /// <summary>
        /// Despite its name, this publishes no event. It directly updates the main monitor window
        /// background, and CallerMemberName records which method asked.
        /// </summary>
        public void RaiseIsTouchWhiteboardUpdated(bool isTouchWhiteboard, [CallerMemberName] string caller = "unknow")
        {
            LogInfo($"update mainwindow background, isTouchWhiteboard:{isTouchWhiteboard}, caller:{caller}");
            Windows.WindowManager.Instance.MainMonitorWindow.UpdateBackground(isTouchWhiteboard);
        }

        public void RaiseWhiteBoardStatusUpdated()
        {
            RoomsEventManager.Publish(new RoomsEventMessage<WhiteBoardStatusArgs>(RoomsEventType.WhiteboardStatusUpdated, new WhiteBoardStatusArgs(this._lastWhiteboardStatus)));
            LogInfo($"RaiseWhiteBoardStatusUpdated, status: {_lastWhiteboardStatus}");
        }

        /// <summary>
        /// Publishes the given status without storing it, so a later parameterless call still sends
        /// _lastWhiteboardStatus.
        /// </summary>
        public void RaiseWhiteBoardStatusUpdated(EWhiteboardSharingResult status, bool isE2eeEnable=false,bool isBREnable=false)
        {
            var statusInfo = new WhiteBoardStatusArgs(status) 
            { 
                 IsE2eeEnable = isE2eeEnable,
                 IsBREnable = isBREnable
            };
            RoomsEventManager.Publish(new RoomsEventMessage<WhiteBoardStatusArgs>(RoomsEventType.WhiteboardStatusUpdated, statusInfo));
            LogInfo($"RaiseWhiteBoardStatusUpdated, status: {statusInfo}");
        }

        public void RaiseWhiteboardEnabledEvent(bool isEnable, [CallerMemberName] string callName = "unknow")
        {
            LogInfo($"SetEnable, RaiseWhiteboardEnabledEvent, isEnable: {isEnable}, callName:{callName}, start!");
            RoomsEventManager.Publish(new RoomsEventMessage<WhiteBoardArgs>(RoomsEventType.WhiteboardEnableChanged, new WhiteBoardArgs(isEnable)));
            LogInfo($"SetEnable, RaiseWhiteboardEnabledEvent, isEnable: {isEnable}, callName:{callName}, end!");
        }


        /// <summary>
        /// Returns null before Init or after Clean, so callers must check the result.
        /// </summary>
        public Tuple<IViewPortViewModel, BaseRenderControl> GetSharingViewPort()
        {
            if (this._whiteboardController == null)
            {
                Log.Instance.Error("whiteboardViewModel == null,Return Null");
                return null;
            }

            return this._whiteboardController.GetSharingViewPort();

        }
        
        public void SetRenderControl(WebViewRenderControl webViewRenderControl)
        {
            LogWarn($"no need set RenderControl:{webViewRenderControl?.KeyWord},ControlHashCode={webViewRenderControl?.GetHashCode()}");
        }

        /// <summary>
        /// Both test hooks are skipped without notice when no controller exists.
        /// </summary>
        public void TryTestWhiteboard(string whiteboardUrl)
        {
            this._whiteboardController?.TryTestWhiteboard(whiteboardUrl);
        }

        public void TryTestReloadWeb()
        {
            this._whiteboardController?.TryTestReloadWeb();
        }
        #endregion
        #region Private Fields

        private WhiteboardWebViewController _whiteboardController = null;
        private bool _isInit = false;
        /// <summary>
        /// Set only by Init and Clean; until Init runs it holds the enum's default value.
        /// </summary>
        private EWhiteboardSharingResult _lastWhiteboardStatus;
        private bool _isTouchChangedRegisted = false;
        #endregion
    }
}

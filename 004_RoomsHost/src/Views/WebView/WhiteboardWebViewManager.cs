/*
 * Connects a whiteboard view model to a hosting web view. It listens to the view model's events
 * and to the meeting controller's participant updates, and turns them into strings for the web
 * view. Those strings go out through two events: OnPostJSONContent for payloads and
 * OnNavigateTargetUri for the page address. Opening a whiteboard stores MeetingId and raises a
 * navigation. NavigationCompletedSuccess then posts the page setup, credentials, participants and
 * view mode, and finally calls onLoaded. MeetingId is the shared state: DoOpenWhiteboard does
 * nothing until OnOpenWhiteboard has set it to a non-blank value.
 */
using System;
using DranoNex;
using DranoNex.ViewModels;
using Ixvalin.Controllers;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.Service;
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.WhiteBoard;

namespace RoomsHost.Views.WebView
{
    public class WhiteboardWebViewManager : SimpleRoomsLifecycleClass
    {
        #region 绑定ViewModel
        /// <summary>
        /// Created with the manager and owned by it; its Init and Clean calls are made from OnInit
        /// and OnClean.
        /// </summary>
        private readonly UIWhiteboardViewModel _viewModel=new();
        #endregion
        #region 公共属性
        /// <summary>
        /// Stays empty until OnOpenWhiteboard sets it, so an OnReady raised before that opens
        /// nothing.
        /// </summary>
        public string MeetingId { get; private set; } = string.Empty;
        #endregion

        #region 内部方法
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="logTransInfo">日志传递信息</param>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            // The handlers are attached before _viewModel.Init(), so any of these events raised
            // during Init already reaches them.
            _viewModel.OnOpenWhiteboard += OnOpenWhiteboard;
            _viewModel.OnCloseWhiteboard += OnCloseWhiteboard;
            _viewModel.OnParticipantChange += OnParticipantChange;
            _viewModel.OnWhiteboardLDChanged += OnWhiteboardLDChanged;
            _viewModel.OnPlatformTokenRefresh += OnPlatformTokenRefresh;
            _viewModel.OnReady += OnReady;

            // Controller participant updates go through the same PostParticipantList path as the
            // view model's own participant change event.
            ServiceCenter.RoomsBeldavoMeetingService.Controller.OnParticipantInfoUpdated += OnParticipantInfoUpdated;

            _viewModel.Init();
        }
        /// <summary>
        /// 清理
        /// </summary>
        /// <param name="logTransInfo">日志传递信息</param>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Every subscription made in OnInit is removed here one for one, so the controller's
            // event no longer calls into a cleaned manager.
            _viewModel.OnOpenWhiteboard -= OnOpenWhiteboard;
            _viewModel.OnCloseWhiteboard -= OnCloseWhiteboard;
            _viewModel.OnParticipantChange -= OnParticipantChange;
            _viewModel.OnWhiteboardLDChanged -= OnWhiteboardLDChanged;
            _viewModel.OnPlatformTokenRefresh -= OnPlatformTokenRefresh;
            _viewModel.OnReady -= OnReady;

            ServiceCenter.RoomsBeldavoMeetingService.Controller.OnParticipantInfoUpdated -= OnParticipantInfoUpdated;

            _viewModel.Clean();
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// 收到消息通知
        /// </summary>
        /// <param name="message"></param>
        public void ReceiveMessage(string message)
        {
            // Raw text from the web view is handed to the view model unchanged.
            _viewModel.onMessage(message);
        }
        /// <summary>
        /// 收到错误通知
        /// </summary>
        /// <param name="errorCode"></param>
        public void ReceiveError(long errorCode)
        {
            _viewModel.onError(errorCode);
        }
        /// <summary>
        /// 获取共享窗口
        /// </summary>
        /// <returns></returns>
        public IViewPortViewModel GetSharingViewPort()
        {
            return _viewModel.getSharingViewPort();
        }

        public void NavigationCompletedSuccess(LogTransInfo logTransInfo)
        {
            // A child LogTransInfo links every log line of this call to the caller's trace.
            LogTransInfo newLogTransInfo = new(logTransInfo);
            LogInfo("Start", newLogTransInfo);

            #region 隐藏页面body的滚动条
            // Script text goes through the same channel as the JSON payloads.
            string content = "document.querySelector('body').style.overflow='hidden'";
            OnPostJSONContent?.Invoke(this, new TransEntity<string>(newLogTransInfo, content));

            LogInfo($"post hide body,{content.UrlDesensitization()}", newLogTransInfo);
            #endregion

            #region post server url and token
            // The posts go in a fixed order: server url, token, participant list, local
            // participant. Each string is built by the view model, and each log copy is masked.
            string serverUrl = _viewModel.getUrlObjectForWb();
            OnPostJSONContent?.Invoke(this, new TransEntity<string>(newLogTransInfo, serverUrl));

            LogInfo($"post server url,{serverUrl.UrlDesensitization()}", newLogTransInfo);

            string token = _viewModel.getTokenObjectForWb();
            OnPostJSONContent?.Invoke(this, new TransEntity<string>(newLogTransInfo, token));

            LogInfo($"post Token,{token.SensitiveDesensitization()}", newLogTransInfo);


            string participantListStr = _viewModel.getParticipantListObjectForWb();
            OnPostJSONContent?.Invoke(this, new TransEntity<string>(newLogTransInfo, participantListStr));

            LogInfo($"post participant list,{participantListStr.SensitiveDesensitization()}", newLogTransInfo);

            string localParticipantObject = _viewModel.getLocalParticipantObjectForWb();
            OnPostJSONContent?.Invoke(this, new TransEntity<string>(newLogTransInfo, localParticipantObject));

            LogInfo($"post local participant,{localParticipantObject.SensitiveDesensitization()}", newLogTransInfo);
            #endregion

            #region 同步touch模式
            // View-only is the inverse of touch mode. For example, with IsTouchMode false,
            // viewOnly is true and the whiteboard opens read-only.
            var viewOnly = !RoomsApplication.Instance.IsTouchMode;

            string changeWhiteboardModeStr = _viewModel.getViewStatusObjectForWb(viewOnly);

            OnPostJSONContent?.Invoke(this, new TransEntity<string>(newLogTransInfo, changeWhiteboardModeStr));

            LogInfo($"isViewOnly={viewOnly}" + $",post changeWhiteboardModeStr,{changeWhiteboardModeStr.SensitiveDesensitization()}", newLogTransInfo);

            #endregion

            #region 加载完成
            // onLoaded is called only after all the initial posts above have been raised.
            _viewModel.onLoaded();
            #endregion
            LogInfo("End", newLogTransInfo);
        }
        #endregion

        #region Event
        /// <summary>
        /// With no subscriber, the ?. calls drop the content without error.
        /// </summary>
        public event EventHandler<TransEntity<string>> OnPostJSONContent;
        public event EventHandler<TransEntity<string>> OnNavigateTargetUri;
        #endregion
        #region 内部方法
        /// <summary>
        /// 当与会者Frequent信息更新
        /// </summary>
        private void OnParticipantInfoUpdated(long modelId, string pId)
        {
            // Event handlers start a fresh LogTransInfo because no caller trace exists.
            LogTransInfo logTransInfo = new();
            LogInfo($"Start,modelId={modelId},pId={pId}", logTransInfo);
            PostParticipantList(logTransInfo);
            LogInfo($"End", logTransInfo);
        }
        /// <summary>
        /// 参会者有变化的时候刷新参会者列表
        /// </summary>
        private void OnParticipantChange()
        {
            LogTransInfo logTransInfo = new();
            LogInfo("Start", logTransInfo);

            PostParticipantList(logTransInfo);

            LogInfo("End", logTransInfo);
        }
        /// <summary>
        /// post参加者List
        /// </summary>
        private void PostParticipantList(LogTransInfo logTransInfo)
        {
            // Shared by both participant triggers. Each call posts the whole list again, not a
            // difference from the last one.
            LogTransInfo newLogTransInfo = new(logTransInfo);
            LogInfo("Start", newLogTransInfo);

            string participantListStr = _viewModel.getParticipantListObjectForWb();

            OnPostJSONContent?.Invoke(this, new TransEntity<string>(newLogTransInfo, participantListStr));

            LogInfo("End,list:" + participantListStr.SensitiveDesensitization(), newLogTransInfo);
        }

        /// <summary>
        /// 所有初始化完成并准备完毕后执行信令，打开白板View
        /// </summary>
        private void OnReady()
        {
            // This can run before any meeting id is known; DoOpenWhiteboard's guard then returns
            // without navigating.
            LogTransInfo logTransInfo = new();
            LogInfo("Start", logTransInfo);

            DoOpenWhiteboard(logTransInfo);

            LogInfo("End", logTransInfo);
        }

        private void OnPlatformTokenRefresh()
        {
            LogTransInfo logTransInfo = new();
            LogInfo("Start", logTransInfo);

            // Only the token is posted again; the url and participant payloads are left as they
            // are.
            string token = _viewModel.getTokenObjectForWb();

            OnPostJSONContent?.Invoke(this, new TransEntity<string>(logTransInfo, token));

            LogInfo("End,Post refresh token:" + token.SensitiveDesensitization(), logTransInfo);
        }

        private void OnWhiteboardLDChanged(bool isEnbale)
        {
            // Only logs; nothing is posted.
            LogInfo($"Enter,isEnbale:{isEnbale}!");
        }

        private void OnCloseWhiteboard()
        {
            // Only logs; no navigation or post follows.
            LogInfo("Enter");
        }

        private int OnOpenWhiteboard(string meetingId)
        {
            LogTransInfo logTransInfo = new();
            LogInfo("Start,MeetingId=" + meetingId, logTransInfo);
            // Stored before DoOpenWhiteboard because that method reads the property, not the
            // argument.
            MeetingId = meetingId;
            DoOpenWhiteboard(logTransInfo);
            LogInfo("End", logTransInfo);
            // Returns 1 whether or not navigation happened.
            return 1;
        }

        private void DoOpenWhiteboard(LogTransInfo logTransInfo)
        {
            LogTransInfo newLogTransInfo = new(logTransInfo);
            // For example, a meetingId of " " is stored by OnOpenWhiteboard, but this check stops
            // navigation.
            if (MeetingId.IsNullOrEmptyOrWhiteSpace())
            {
                LogInfo("Return,MeetingId IsNullOrEmptyOrWhiteSpace");
                return;
            }
            LogInfo("Start,MeetingId=" + MeetingId, newLogTransInfo);

            // The url depends on the meeting id and the current culture name, so it is rebuilt on
            // each open.
            var urlObject = _viewModel.getWhiteboardUrl(MeetingId, I18NManager.Culture.CurrentCultureName);
            OnNavigateTargetUri?.Invoke(this, new TransEntity<string>(newLogTransInfo, urlObject));

            LogInfo("End,navigate:" + urlObject.UrlDesensitization(), newLogTransInfo);
        }
        #endregion
    }
}

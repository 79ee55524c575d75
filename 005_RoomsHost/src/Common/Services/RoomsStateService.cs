/*
 * Tracks the Rooms host's UI state. The interaction mode and business mode are held directly on
 * this service, while the main, sub and meeting views are held per window in two RoomsStateEntity
 * instances, one primary and one secondary. Each change method builds a log context from the
 * caller's, logs a Start line, and returns early when nothing changes. Otherwise it records the
 * old value as Last and raises the matching event. View events fire only for the primary window,
 * and meeting-view changes raise no event at all. GetHistoryLog gathers the current modes and each
 * window's change history into one text block for diagnostics.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using System;
using System.Text;

namespace RoomsHost.Common.Services
{
    /// <summary>
    /// OnInit and OnClean are empty, so both mode properties start at their enum default until the
    /// first change call, and subscribers learn of later changes only through the four events
    /// below.
    /// </summary>
    public class RoomsStateService : ServiceBase
    {
        /// <summary>
        /// 主窗口状态信息
        /// </summary>
        public readonly RoomsStateEntity RoomsStatePrimaryWindow = new RoomsStateEntity();
        /// <summary>
        /// 副窗口状态信息
        /// </summary>
        public readonly RoomsStateEntity RoomsStateSecondWindow = new RoomsStateEntity();
        /// <summary>
        /// 当前Rooms交互模式（PC/ Touch）
        /// </summary>
        public RoomsInteractiveMode CurrentRoomsInteractiveMode { get; private set; }
        /// <summary>
        /// 上一个Rooms交互模式（PC/ Touch）
        /// </summary>
        public RoomsInteractiveMode LastRoomsInteractiveMode { get; private set; }
        /// <summary>
        /// 当前Rooms商务模式（Normal/ Cast/ WhiteBoard/ Mirror/ Demo/ Present）
        /// </summary>
        public RoomsBusinessMode CurrentRoomsBusinessMode { get; private set; }
        /// <summary>
        /// 上一个Rooms商务模式（Normal/ Cast/ WhiteBoard/ Mirror/ Demo/ Present）
        /// </summary>
        public RoomsBusinessMode LastRoomsBusinessMode { get; private set; }
        /// <summary>
        /// 是否处于会议页面
        /// </summary>
        public bool IsInMeetingView
        {
            get
            {
                // Relies on the numeric order of RoomsMainView: it is true only when the primary
                // window's main view lies strictly after MainMeetingView, so MainMeetingView
                // itself yields false. The secondary window is never consulted.
                return this.RoomsStatePrimaryWindow.CurrentRoomsMainView > RoomsMainView.MainMeetingView;
            }
        }

        #region Events
        /// <summary>
        /// Rooms交互模式（PC/ Touch）变化事件
        /// </summary>
        public event EventHandler<TransEntity<RoomsInteractiveMode>> RoomsInteractiveModelChanged;
        /// <summary>
        /// Rooms商务模式（Normal/ Cast/ WhiteBoard/ Mirror/ Demo/ Present）变化事件
        /// </summary>
        public event EventHandler<TransEntity<RoomsBusinessMode>> RoomsBusinessModeChanged;
        /// <summary>
        /// Rooms主视图变化事件
        /// </summary>
        public event EventHandler<TransEntity<RoomsMainView>> RoomsMainViewChanged;
        /// <summary>
        /// Rooms子视图变化事件
        /// </summary>
        public event EventHandler<TransEntity<RoomsSubView>> RoomsSubViewChanged;
        #endregion
        #region ServiceBase
        /// <summary>
        /// 清理服务
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
        }
        /// <summary>
        /// 初始化服务
        /// </summary>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
        }
        #endregion
        #region /********************************** 外部调用 **********************************/
        /// <summary>
        /// 改变Rooms交互模式（PC/ Touch）
        /// </summary>
        /// <param name="logTransInfo">日志类</param>
        /// <param name="roomsInteractiveModel">交互模式</param>
        public void ChangeRoomsInteractiveModel(LogTransInfo logTransInfo, RoomsInteractiveMode roomsInteractiveModel)
        {
            // One LogTransInfo per call, built from the caller's, is shared by every log line and
            // by the event argument of this call, so handler logs can be tied back to this change.
            LogTransInfo newLogTransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo($"Start,{this.CurrentRoomsInteractiveMode}==>{roomsInteractiveModel}", newLogTransInfo);
            // An unchanged value returns before touching Last or raising the event, so Last keeps
            // the real previous mode: PC, then Touch, then Touch again leaves Last at PC.
            if (this.CurrentRoomsInteractiveMode == roomsInteractiveModel)
            {
                this.LogInfo($"Return,CurrentRoomsInteractiveModel == roomsInteractiveModel=={roomsInteractiveModel}", newLogTransInfo);
                return;
            }
            this.LogInfo($"RoomsStateChanged,RoomsInteractiveModel,{this.CurrentRoomsInteractiveMode}==>{roomsInteractiveModel}", newLogTransInfo);
            // Last must be taken before Current is overwritten. The event is raised only after
            // both are set, so handlers that read the properties see a consistent pair.
            LastRoomsInteractiveMode = CurrentRoomsInteractiveMode;
            CurrentRoomsInteractiveMode = roomsInteractiveModel;
            // Handlers run synchronously on the caller's thread before End is logged. An exception
            // from a handler reaches the caller, and End is then not logged.
            RoomsInteractiveModelChanged?.Invoke(this, new TransEntity<RoomsInteractiveMode>(newLogTransInfo, roomsInteractiveModel));
            this.LogInfo($"End", newLogTransInfo);
        }
        /// <summary>
        /// 改变商务模式（Normal/ Cast/ WhiteBoard/ Mirror/ Demo/ Present）
        /// </summary>
        /// <param name="logTransInfo">日志类</param>
        /// <param name="roomsBusinessMode">商务模式</param>
        public void ChangeRoomsBusinessMode(LogTransInfo logTransInfo, RoomsBusinessMode roomsBusinessMode)
        {
            LogTransInfo newLogTransInfo = new LogTransInfo(logTransInfo);
            this.LogInfo($"Start,{this.CurrentRoomsBusinessMode}==>{roomsBusinessMode}", newLogTransInfo);
            // Same pattern as the interaction mode: going from Normal to Cast sets Last to Normal
            // and Current to Cast and raises the event with Cast, while Cast to Cast only logs and
            // returns.
            if (this.CurrentRoomsBusinessMode == roomsBusinessMode)
            {
                this.LogInfo($"Return,CurrentRoomsBusinessMode == roomsBusinessMode=={roomsBusinessMode}", newLogTransInfo);
                return;
            }
            this.LogInfo($"RoomsStateChanged,RoomsBusinessMode,{this.CurrentRoomsBusinessMode}==>{roomsBusinessMode}", newLogTransInfo);
            LastRoomsBusinessMode = CurrentRoomsBusinessMode;
            CurrentRoomsBusinessMode = roomsBusinessMode;
            RoomsBusinessModeChanged?.Invoke(this, new TransEntity<RoomsBusinessMode>(newLogTransInfo, roomsBusinessMode));
            this.LogInfo($"End", newLogTransInfo);
        }
        /// <summary>
        /// 改变Rooms主视图
        /// </summary>
        /// <param name="logTransInfo">日志类</param>
        /// <param name="isPrimaryWindow">是否为主窗口</param>
        /// <param name="roomsMainView">主视图</param>
        public void ChangeRoomsMainView(LogTransInfo logTransInfo, bool isPrimaryWindow, RoomsMainView roomsMainView)
        {
            LogTransInfo newLogTransInfo = new LogTransInfo(logTransInfo);
            // isPrimaryWindow chooses which entity holds the state; all later reads and writes in
            // this method go to that one instance.
            var roomsStateData = (isPrimaryWindow ? this.RoomsStatePrimaryWindow : this.RoomsStateSecondWindow);//筛选主、副窗口
            this.LogInfo($"Start,IsPrimaryWindow={isPrimaryWindow},{roomsStateData.CurrentRoomsMainView}==>{roomsMainView}", newLogTransInfo);
            // The entity decides whether the change applies. A false result is logged as the view
            // being unchanged, and neither logging nor the event happens for it.
            if (!roomsStateData.ChangeRoomsMainView(roomsMainView))
            {
                this.LogInfo($"Return,IsPrimaryWindow={isPrimaryWindow},LastRoomsMainView == roomsMainView=={roomsMainView}", newLogTransInfo);
                return;
            }

            this.LogInfo($"RoomsStateChanged,RoomsMainView,IsPrimaryWindow={isPrimaryWindow},{roomsStateData.LastRoomsMainView}==>{roomsStateData.CurrentRoomsMainView}", newLogTransInfo);

            // Changes to the secondary window are stored in RoomsStateSecondWindow and show up in
            // GetHistoryLog, but subscribers are not told about them.
            if (isPrimaryWindow)//仅主界面的事件外部
            {
                // The event carries the requested view rather than a value read back from the
                // entity.
                RoomsMainViewChanged?.Invoke(this, new TransEntity<RoomsMainView>(newLogTransInfo, roomsMainView));
            }
            this.LogInfo($"End,IsPrimaryWindow={isPrimaryWindow}", newLogTransInfo);
        }

        /// <summary>
        /// 改变Rooms的子视图
        /// </summary>
        /// <param name="logTransInfo">日志类</param>
        /// <param name="isPrimaryWindow">是否为主窗口</param>
        /// <param name="roomsSubView">子视图</param>
        public void ChangeRoomsSubView(LogTransInfo logTransInfo, bool isPrimaryWindow, RoomsSubView roomsSubView)
        {
            LogTransInfo newLogTransInfo = new LogTransInfo(logTransInfo);
            var roomsStateData = (isPrimaryWindow ? this.RoomsStatePrimaryWindow : this.RoomsStateSecondWindow);//筛选主、副窗口
            this.LogInfo($"Start,IsPrimaryWindow={isPrimaryWindow},{roomsStateData.CurrentRoomsSubView}==>{roomsSubView}", newLogTransInfo);
            // Same flow as the main view: the entity's false result ends the call with no event.
            if (!roomsStateData.ChangeCurrentRoomsSubView(roomsSubView))
            {
                this.LogInfo($"Return,IsPrimaryWindow={isPrimaryWindow},LastRoomsSubView == roomsSubView=={roomsSubView}", newLogTransInfo);
                return;
            }

            this.LogInfo($"RoomsStateChanged,IsPrimaryWindow={isPrimaryWindow},RoomsSubView,{roomsStateData.LastRoomsSubView}==>{roomsStateData.CurrentRoomsSubView}", newLogTransInfo);

            if (isPrimaryWindow)//仅主界面的事件外部
            {
                RoomsSubViewChanged?.Invoke(this, new TransEntity<RoomsSubView>(newLogTransInfo, roomsSubView));
            }
            this.LogInfo($"End,IsPrimaryWindow={isPrimaryWindow}", newLogTransInfo);
        }

        /// <summary>
        /// 撤销Rooms的子视图（指定条件子视图为Current才能撤销）
        /// </summary>
        /// <param name="logTransInfo">日志类</param>
        /// <param name="isPrimaryWindow">是否为主窗口</param>
        /// <param name="conditionSubView">条件子视图</param>
        public void RevertRoomsSubView(LogTransInfo logTransInfo, bool isPrimaryWindow, RoomsSubView conditionSubView)
        {
            LogTransInfo newLogTransInfo = new LogTransInfo(logTransInfo);
            var roomsStateData = (isPrimaryWindow ? this.RoomsStatePrimaryWindow : this.RoomsStateSecondWindow);//筛选主、副窗口
            this.LogInfo($"Start,IsPrimaryWindow={isPrimaryWindow},conditionSubView={conditionSubView}", newLogTransInfo);
            // Reverting happens only if the given view is still current, so a caller undoing its
            // own sub view cannot undo a different one set later. With Last A and Current B,
            // Revert(B) goes back to A, while Revert(C) returns at once.
            if (roomsStateData.CurrentRoomsSubView != conditionSubView)
            {
                this.LogInfo($"Return,IsPrimaryWindow={isPrimaryWindow},CurrentRoomsSubView ={roomsStateData.CurrentRoomsSubView}!={conditionSubView}", newLogTransInfo);
                return;
            }
            // The target is the entity's own LastRoomsSubView. What Last holds after this call is
            // up to the entity's ChangeCurrentRoomsSubView.
            if (!roomsStateData.ChangeCurrentRoomsSubView(roomsStateData.LastRoomsSubView))
            {
                this.LogInfo($"Return,IsPrimaryWindow={isPrimaryWindow},LastRoomsSubView == roomsSubView=={roomsStateData.LastRoomsSubView}", newLogTransInfo);
                return;
            }

            this.LogInfo($"RoomsStateChanged,IsPrimaryWindow={isPrimaryWindow},RoomsSubView,{roomsStateData.LastRoomsSubView}==>{roomsStateData.CurrentRoomsSubView}", newLogTransInfo);

            if (isPrimaryWindow)//仅主界面的事件外部
            {
                // The event value is read from Current after the change, because the target came
                // from Last and not from a parameter.
                RoomsSubViewChanged?.Invoke(this, new TransEntity<RoomsSubView>(newLogTransInfo, roomsStateData.CurrentRoomsSubView));
            }
            this.LogInfo($"End,IsPrimaryWindow={isPrimaryWindow}", newLogTransInfo);
        }

        /// <summary>
        /// 改变Rooms的会中视图
        /// </summary>
        /// <param name="logTransInfo">日志类</param>
        /// <param name="isPrimaryWindow">是否为主窗口</param>
        /// <param name="roomsMeetingView">会中视图</param>
        public void ChangeRoomsMeetingView(LogTransInfo logTransInfo, bool isPrimaryWindow, ViewType roomsMeetingView)
        {
            LogTransInfo newLogTransInfo = new LogTransInfo(logTransInfo);
            var roomsStateData = (isPrimaryWindow ? this.RoomsStatePrimaryWindow : this.RoomsStateSecondWindow);//筛选主、副窗口
            this.LogInfo($"Start,IsPrimaryWindow={isPrimaryWindow},{roomsStateData.CurrentRoomsMeetingView}==>{roomsMeetingView}", newLogTransInfo);
            // Meeting-view changes are only stored and logged. No event exists for them, whichever
            // window is chosen.
            if (!roomsStateData.ChangeMeetingView(roomsMeetingView))
            {
                this.LogInfo($"Return,IsPrimaryWindow={isPrimaryWindow},LastRoomssMeetingView == roomssMeetingView=={roomsMeetingView}", newLogTransInfo);
                return;
            }

            this.LogInfo($"RoomsStateChanged,IsPrimaryWindow={isPrimaryWindow},RoomsMeetingView,{roomsStateData.LastRoomsMeetingView}==>{roomsStateData.CurrentRoomsMeetingView}", newLogTransInfo);
            this.LogInfo($"End,IsPrimaryWindow={isPrimaryWindow}", newLogTransInfo);
        }
        /// <summary>
        /// 获取历史日志
        /// </summary>
        public string GetHistoryLog()
        {
            try
            {
                StringBuilder strBuilder = new StringBuilder();
                // Reads the state through CommonServiceCenter.RoomsStateService, not through this,
                // so the output reflects whichever instance that property returns.
                var roomsStateService = CommonServiceCenter.RoomsStateService;
                strBuilder.Append($"CurrentRoomsInteractiveModel:{roomsStateService.CurrentRoomsInteractiveMode}");
                strBuilder.Append($"\r\nCurrentRoomsBusinessMode:{roomsStateService.CurrentRoomsBusinessMode}");
                // Window histories come from each entity's GetChangeHistory, and sections are
                // separated by CRLF and a banner line.
                strBuilder.Append($"\r\n===PrimaryWindow==={roomsStateService.RoomsStatePrimaryWindow.GetChangeHistory()}");
                // The secondary window's section is included only when
                // IOC.WindowManager.RoomsMonitors reports more than one monitor.
                if (IOC.WindowManager.RoomsMonitors.Count > 1)
                {
                    strBuilder.Append($"\r\n===SecondWindow==={roomsStateService.RoomsStateSecondWindow.GetChangeHistory()}");
                }
                return strBuilder.ToString();
            }
            catch (Exception ex)
            {
                // Any failure is logged in full and its message is returned as the result, so
                // callers always get a string and never an exception.
                Log.Instance.Error($"{ex}");
                return ex.Message;
            }
        }
        #endregion
    }
}

/*
 * Base for view-port view models that draw video through a VideoRenderEngine. InitViewModel passes
 * the trans token to the controller, configures the engine, registers the engine's frame sink with
 * the controller, and then starts the view model. A render exception starts a repair cycle: the
 * sink is removed, the view model is reset, and a timer is started. The timer's handler repairs
 * the engine through its VideoRenderControl and runs the engine setup again on the repaired
 * engine. This class never resets the repair counter, so at most three repairs happen per
 * instance. Subclasses decide horizontal flipping.
 */
using CommunityToolkit.Mvvm.Messaging;
using DranoNex;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Models;
using static RoomsHost.Common.Services.CommonServiceCenter;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.Utils.Threading;
using System;

namespace RoomsHost.ViewModels.ViewPortViewModel
{
    public abstract class ViewPortViewModelRenderEngine :
        ViewPortViewModelBase,
        IViewModelInteroper,
        IViewPortViewModelBase,
        RoomsHost.Utils.ViewPortHasVideoManager.IViewPortHasVideoManagerSourceWithRenderEngine
    {
        /// <summary>
        /// Assigned through SetRenderEngine and set to null in OnClean, so the handlers below must
        /// tolerate null.
        /// </summary>
        public VideoRenderEngine RenderEngine { get; set; }

        public BaseRenderControl WebViewRenderControl { get; set; }

        #region Private Members

        /// <summary>
        /// The sink last added to the controller. It is kept so unregistering can still remove it
        /// when the engine now returns a different sink.
        /// </summary>
        private IVideoFrameNativeSink _viewPortViewModelSink;

        private DispatcherTimeoutHandleTimerHelper _repairDispatcherTimer = null;

        private string _controlLogName = string.Empty;
        #endregion

        private int _repairCount = 0;

        protected ViewPortViewModelRenderEngine(IViewPortViewModel viewModel, ViewType viewType) : base(viewModel, viewType)
        {
            // Created once per instance; its timeout handler is attached in OnInit and detached in
            // OnClean.
            _repairDispatcherTimer = new DispatcherTimeoutHandleTimerHelper(KeyWord, 5);
        }

        public void InitViewModel(VideoRenderEngine renderEngine, string renderControlLogName)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start,renderControlLogName:" + renderControlLogName, logTransInfo);
            this._controlLogName = renderControlLogName;
            this.ViewModelController.setTransToken(this.TransToken);

            // The engine and its sink are wired up before InitAndStart runs.
            InitRenderEngine(logTransInfo, renderEngine);

            InitAndStart(logTransInfo);
            LogInfo("End,renderControlLogName:" + renderControlLogName, logTransInfo);
        }

        private void InitRenderEngine(LogTransInfo logTransInfo, VideoRenderEngine renderEngine)
        {
            LogTransInfo logTransInfoInternal = new LogTransInfo(logTransInfo);
            LogInfo("Start", logTransInfoInternal);
            renderEngine.SetTransToken(this.TransToken);
            // The reuse-texture flag is read at each setup, so a repaired engine picks up the
            // current value.
            renderEngine.updateReuseTexture(CommonServiceCenter.RoomsFeatureFlagService.IsEnableReuseTexture.Value);
            this.SetRenderEngine(renderEngine);
            // This runs after SetRenderEngine because SetRenderControlName acts on RenderEngine;
            // running it earlier would name the old engine, or nothing.
            this.SetRenderControlName(this._controlLogName);
            LogInfo("End", logTransInfoInternal);
        }

        public virtual void SetRenderEngine(VideoRenderEngine videoRenderEngine)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            // The old engine's handlers are detached before it is replaced, because the unregister
            // below only reaches the new engine. Only its delegates are touched: after a repair the
            // old engine has already exited and can no longer hand out its sink.
            if (RenderEngine != null)
            {
                RenderEngine.OnVideoRendered -= OnVideoRendered;
                RenderEngine.OnRenderException -= OnRenderException;
            }
            RenderEngine = videoRenderEngine;
            // Unregister fetches the new engine's sink S_new and removes it from the controller,
            // and also removes the stored S_old if it differs. Register then adds S_new. The
            // controller ends up holding one sink from this view model, and the handlers are
            // attached once.
            UnregisterVideoFrameNativeSink();
            RegisterVideoFrameNativeSink();

            // The subclass hook runs after every engine assignment, including the one after a
            // repair.
            SetFlipHorizontally();
            LogInfo($"End,ViewLifeCycle setRenderControl:{this._baseRenderControl?.KeyWord}.", logTransInfo);
        }

        //This method is invoked when the render engine first time gets initialized and then can also be
        //used to re-register with the new render engine and set the view port view model sink.
        protected void RegisterVideoFrameNativeSink()
        {
            // Handlers are added with +=, so registering twice without unregistering delivers each
            // event twice.
            if (RenderEngine == null)
            {
                LogInfo("RenderEngine is null, cannot register video frame native sink.");
                return;
            }
            LogInfo("Start");
            RenderEngine.OnVideoRendered += OnVideoRendered;
            RenderEngine.OnRenderException += OnRenderException;
            IVideoFrameNativeSink viewPortViewModelSink = RenderEngine.getVideoFrameNativeSink();
            _viewPortViewModelSink = viewPortViewModelSink;
            ViewModelController.addVideoFrameNativeSink(_viewPortViewModelSink);
            LogInfo("End");
        }

        protected void UnregisterVideoFrameNativeSink()
        {
            if (RenderEngine == null)
            {
                LogInfo("RenderEngine is null, cannot register video frame native sink.");
                return;
            }
            LogInfo("Start");
            //We get the current sink before unregistering so that we can remove it later.
            IVideoFrameNativeSink viewPortViewModelSink = RenderEngine.getVideoFrameNativeSink();
            RenderEngine.OnVideoRendered -= OnVideoRendered;
            RenderEngine.OnRenderException -= OnRenderException;
            //Use this one because we can't reliable get back the sink, therefore here may has renderEngine, but hasn't sink to unregister.
            ViewModelController.removeVideoFrameNativeSink(viewPortViewModelSink);

            //Clean up the view port view model sink if it is still around
            if (_viewPortViewModelSink != null && viewPortViewModelSink != _viewPortViewModelSink)
            {
                ViewModelController.removeVideoFrameNativeSink(_viewPortViewModelSink);
            }
            // Cleared so that a later unregister does not remove this sink a second time.
            _viewPortViewModelSink = null;
            LogInfo("End");
        }

        #region event handling
        private void OnVideoRendered(object sender, LogTransInfo e)
        {
            LogTransInfo logTransInfo = new LogTransInfo(e);
            LogInfo("Start", logTransInfo);
            ViewPortHasVideoManager.OnVideoRendered(logTransInfo);
            LogInfo("End", logTransInfo);
        }

        private void OnRenderException(object sender, TransEntity<string> e)
        {
            LogTransInfo logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Start,ErrorCode={e.Data},Now RepairCount={this._repairCount}", logTransInfo);

            // Counts 0, 1 and 2 proceed, so the fourth and later exceptions are only logged.
            if (_repairCount > 2)
            {
                LogInfo($"Return,ErrorCode={e.Data},Now RepairCount={this._repairCount}", logTransInfo);
                return;
            }

            _repairCount++;
            CommonServiceCenter.KibanaReportService.RenderEventReport.ReportRenderException(logTransInfo, e.Data, RoomsApplication.Instance.MeetingId, TransToken, ViewName.ToString());
            // Unregistering also detaches the exception handler from this engine, so further
            // exceptions from it are not handled. Actual repair is deferred to the timer handler.
            UnregisterVideoFrameNativeSink();
            Reset(logTransInfo);
            _repairDispatcherTimer.Start();
            LogInfo("End", logTransInfo);
        }

        private void RepairVideoRenderEngineTimerHandler(object? sender, EventArgs e)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);

            // Each missing piece ends the attempt silently, and no repaired report is sent in that
            // case.
            if (RenderEngine == null)
            {
                LogInfo($"Reutrn,RenderEngine is null", logTransInfo);
                return;
            }

            var videoHost = RenderEngine.VideoRenderControl;
            if (videoHost == null)
            {
                LogInfo($"Reutrn,videoHost is null", logTransInfo);
                return;
            }

            VideoRenderControl? videoRenderControl = videoHost as VideoRenderControl;
            if (videoRenderControl == null)
            {
                LogInfo($"Reutrn,videoRenderControl is null", logTransInfo);
                return;
            }

            videoRenderControl.RepairVideoRenderEngine(logTransInfo);
            // Uses the control's engine after repair, not this.RenderEngine, so SetRenderEngine
            // detaches from the old engine and re-registers the sink and handlers on the repaired
            // one.
            InitRenderEngine(logTransInfo, videoRenderControl.RenderEngine);

            CommonServiceCenter.KibanaReportService.RenderEventReport.ReportRenderRepaired(logTransInfo, RoomsApplication.Instance.MeetingId, TransToken, ViewName.ToString());
            LogInfo("End", logTransInfo);
        }
        #endregion

        public virtual void SetRenderControl(BaseRenderControl renderControl)
        {
            LogInfo("Start");
            // This only stores the control; unlike SetRenderEngine, it changes no registrations.
            this._baseRenderControl = renderControl;
            LogInfo($"End,ViewLifeCycle setRenderControl:{this._baseRenderControl?.KeyWord}.");
        }

        public void SetRenderControlName(string key)
        {
            // If there is no engine this does nothing, but the name is still logged.
            RenderEngine?.SetRenderName(key);
            LogInfo("SetRenderName=" + key);
        }

        #region IViewPortViewModelBase
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            // Lets a VideoRenderException event inject a simulated failure; see
            // OnSimulationRenderException.
            RoomsEventManager.AddHandler(this, RoomsEventType.VideoRenderException, OnSimulationRenderException);
            // RepairVideoRenderEngine
            _repairDispatcherTimer.TimeOutHandle += RepairVideoRenderEngineTimerHandler;
            _repairDispatcherTimer.Init();
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            RoomsEventManager.RemoveHandler(this);
            // RepairVideoRenderEngine
            _repairDispatcherTimer.Clean();
            _repairDispatcherTimer.TimeOutHandle -= RepairVideoRenderEngineTimerHandler;
            UnregisterVideoFrameNativeSink();
            RenderEngine = null;
            base.OnClean(logTransInfo);
        }

        #endregion
        private void OnSimulationRenderException(object recipient, RoomsEvent e)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);

            // Only the share-content view simulates a render exception; other views ignore the
            // event.
            if (this.ViewName != ViewType.ShareContent)
            {
                LogInfo($"Return,Must ShareContentView,Current={ViewName}", logTransInfo);
                return;
            }

            RenderEngine?.EnableMockRenderException();
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// The explicit interface member forwards to the base InitAndStart.
        /// </summary>
        void IViewModelInteroper.InitAndStart(LogTransInfo logTransInfo) => base.InitAndStart(logTransInfo);
        bool RoomsHost.Utils.ViewPortHasVideoManager.IViewPortHasVideoManagerSourceBase.IsInited => IsInited;
        /// <summary>
        /// Called from SetRenderEngine after every engine change.
        /// </summary>
        protected abstract void SetFlipHorizontally();
    }
}

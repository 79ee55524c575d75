/*
 * Drives the local camera preview through a render engine and reports itself as a VideoStream view
 * port. Callers push state in from outside: SetHasVideo stores a flag that GetHasVideoBySource
 * hands back, then asks the has-video manager to update, and SetAudioStatus turns a mute flag into
 * the participant's audio status. While initialized it listens for the application's display-name
 * changes and re-raises DisplayName on the participant. OnClean drops that handler before clearing
 * the render engine and running the base cleanup, so OnInit and OnClean must be called as a pair.
 */
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.Utils.ViewPortHasVideoManager;
using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.ViewModels.ViewPortViewModel
{
    public class LocalPreviewViewPortViewModel : ViewPortViewModelRenderEngine
    {
        public LocalPreviewViewPortViewModel(IViewPortViewModel viewModel, ViewType viewType) : base(viewModel, viewType)
        {
        }

        public override ViewPortType ViewPortType
        {
            get { return ViewPortType.VideoStream; }
        }

        /// <summary>
        /// Starts false; the setter logs and raises the change on every assignment, even when the
        /// value is unchanged.
        /// </summary>
        private bool _visibile = false;

        public bool Visibile
        {
            get { return _visibile; }
            set
            {
                _visibile = value;
                LogInfo($"RCVR-10065 visibile:{_visibile}");
                OnPropertyChanged(nameof(Visibile));
            }

        }
        /// <summary>
        /// A fresh LogTransInfo wraps the caller's, so the start, reset and end entries share one
        /// log context.
        /// </summary>
        public void ResetFrameArrived(LogTransInfo logTransInfo)
        {
            LogTransInfo logTransInfoInner = new(logTransInfo);
            LogInfo("Start", logTransInfoInner);
            ViewPortHasVideoManager.Reset(logTransInfoInner);
            LogInfo("End", logTransInfoInner);
        }

        /// <summary>
        /// Starts true, so GetHasVideoBySource reports video until SetHasVideo(false) is called.
        /// </summary>
        private bool _hasVideoSouce = true;
        public void SetHasVideo(LogTransInfo logTransInfo, bool hasVideo)
        {
            LogTransInfo logTransInfoInner = new(logTransInfo);
            LogInfo($"Start,hasVideo:{hasVideo}", logTransInfoInner);
            _hasVideoSouce = hasVideo;
            // The flag is stored before this call, so any read of GetHasVideoBySource during the
            // update sees the new value.
            ViewPortHasVideoManager.UpdateShowVideoViewState(logTransInfoInner);
            LogInfo($"End,hasVideo: {hasVideo}", logTransInfoInner);
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            // The application singleton holds this handler until OnClean removes it, which keeps
            // this instance reachable until then.
            RoomsApplication.Instance.UserDisplayNameUpdated += UserDisplayNameUpdated;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Unsubscribed first, so a name change raised during teardown does not reach a view
            // model that is being cleaned.
            RoomsApplication.Instance.UserDisplayNameUpdated -= UserDisplayNameUpdated;
            if (RenderEngine != null)
            {
                //Prevent black screen when exit mettting
                RenderEngine.ResetVideoState(logTransInfo);
                RenderEngine.ClearScreen(logTransInfo);
            }
            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// The new name is only logged; re-raising DisplayName makes bindings read the name from
        /// the participant again.
        /// </summary>
        private void UserDisplayNameUpdated(string obj)
        {
            LogInfo("Start,Name:" + obj);
            if (ViewPortParticipant == null)
            {
                LogWarn($"ViewPortParticipant is null");
                return;
            }
            ViewPortParticipant.OnPropertyChanged("DisplayName");
            LogInfo("End,Name:" + obj);
        }

        /// <summary>
        /// Only stores the control and logs its KeyWord; a null control is accepted and stored.
        /// </summary>
        public override void SetRenderControl(BaseRenderControl renderControl)
        {
            LogInfo("Start,renderControl:" + renderControl?.KeyWord);
            _baseRenderControl = renderControl;
            LogInfo("End,renderControl:" + renderControl?.KeyWord);
        }

        /// <summary>
        /// The argument is the participant's IsMe, so it is true only for the local user; nothing
        /// is flipped when the engine or the participant is missing.
        /// </summary>
        protected override void SetFlipHorizontally()
        {
            LogInfo("Start");
            if (RenderEngine != null)
            {
                if (ViewPortParticipant != null)
                {
                    RenderEngine.FlipHorizontally(ViewPortParticipant.IsMe);
                    LogInfo($"ViewLifeCycle SetRenderEngine Displayname:{ViewPortParticipant.DisplayName4Log}, IsMe:{ViewPortParticipant.IsMe}");
                }
            }
            LogInfo("End");
        }

        /// <summary>
        /// true gives Mute and false gives Unmute; with no participant it logs a warning and
        /// changes nothing.
        /// </summary>
        public void SetAudioStatus(bool ismute)
        {
            LogInfo($"Start,ismute:{ismute}");
            if (ViewPortParticipant == null)
            {
                LogWarn($"ViewPortParticipant is null");
                return;
            }
            ViewPortParticipant.AudioStatus = ismute ? EAudioStatus.Mute : EAudioStatus.Unmute;
            LogInfo($"End,ismute:{ismute}");
        }

        protected override IViewPortHasVideoManager CreateViewPortHasVideoManager()
        {
            // The simple manager variant, the same one share and SIP base view ports use;
            // thumbnail and video view ports use the full one.
            return new ViewPortHasVideoManager4RenderEngineSimple(this);
        }

        public override bool GetHasVideoBySource()
        {
            return _hasVideoSouce;
        }
    }
}

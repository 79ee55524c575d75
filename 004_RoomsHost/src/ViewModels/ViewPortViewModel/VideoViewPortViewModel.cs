/*
 * General video view port drawn by a render engine; it reports VideoStream and uses the full
 * has-video manager.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.ViewPortHasVideoManager;
using RoomsHost.ViewModels.Meeting;
using DranoNex;

namespace RoomsHost.ViewModels.ViewPortViewModel
{
    public class VideoViewPortViewModel : ViewPortViewModelRenderEngine
    {
        public VideoViewPortViewModel(IViewPortViewModel viewModel, ViewType viewType) : base(viewModel, viewType)
        {
        }

        public override ViewPortType ViewPortType
        {
            get { return ViewPortType.VideoStream; }
        }

        protected override IViewPortHasVideoManager CreateViewPortHasVideoManager()
        {
            return new ViewPortHasVideoManager4RenderEngineFull(this);
        }

        /// <summary>
        /// The same mirroring rule as the local preview: it flips only when the participant is the
        /// local user. When the engine or the participant is missing it does nothing and writes no
        /// log.
        /// </summary>
        protected override void SetFlipHorizontally()
        {
            if (RenderEngine != null)
            {
                if (ViewPortParticipant != null)
                {
                    RenderEngine.FlipHorizontally(ViewPortParticipant.IsMe);
                    LogInfo($"ViewLifeCycle SetRenderEngine Displayname:{ViewPortParticipant.DisplayName4Log}, IsMe:{ViewPortParticipant.IsMe}");
                }
            }
        }
    }
}

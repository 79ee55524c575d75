/*
 * Shows shared content as a VideoStream view port on top of BaseShareViewPortViewModel, with the
 * simple has-video manager.
 */
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.ViewPortHasVideoManager;
using RoomsHost.ViewModels.Meeting;
using DranoNex;

namespace RoomsHost.ViewModels.ViewPortViewModel
{
    public class ShareViewPortViewModel : BaseShareViewPortViewModel
    {
        public ShareViewPortViewModel(IViewPortViewModel viewModel, ViewType viewType) : base(viewModel, viewType)
        {

        }

        public override ViewPortType ViewPortType
        {
            get { return ViewPortType.VideoStream; }
        }

        protected override void SetFlipHorizontally()
        {
            // Always false, so shared content is never mirrored; nothing happens when no render
            // engine is attached.
            RenderEngine?.FlipHorizontally(false);
        }

        protected override IViewPortHasVideoManager CreateViewPortHasVideoManager()
        {
            return new ViewPortHasVideoManager4RenderEngineSimple(this);
        }
    }
}

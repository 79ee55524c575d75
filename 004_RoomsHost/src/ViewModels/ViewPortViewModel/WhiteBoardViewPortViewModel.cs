/*
 * Whiteboard-sharing view port that reports the WhiteboardSharing type, supplies a
 * whiteboard-specific has-video manager, and applies no horizontal flip.
 */
using DranoNex;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.ViewPortHasVideoManager;

namespace RoomsHost.ViewModels.ViewPortViewModel
{
    public class WhiteBoardViewPortViewModel : BaseShareViewPortViewModel
    {
        public override RoomsHost.Utils.Render.RenderElements.ViewPortType ViewPortType => Utils.Render.RenderElements.ViewPortType.WhiteboardSharing;


        public WhiteBoardViewPortViewModel(IViewPortViewModel viewModel, ViewType viewType) : base(viewModel, viewType)
        {
        }
        protected override IViewPortHasVideoManager CreateViewPortHasVideoManager()
        {
            // The manager is created with this view model as its source.
            return new ViewPortHasVideoManager4WhiteBoard(this);
        }
        /// <summary>
        /// Left empty, so engine changes never trigger mirroring for whiteboard content.
        /// </summary>
        protected override void SetFlipHorizontally()
        {

        }

    }
}

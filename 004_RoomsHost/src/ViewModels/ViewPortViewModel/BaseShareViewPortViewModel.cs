/*
 * Abstract base for viewports that show shared content. It passes the model and view type to the
 * render engine and reports whether the viewport is whiteboard sharing.
 */
using DranoNex;
using RoomsHost.Utils.Render.RenderElements;
using System.Numerics;

namespace RoomsHost.ViewModels.ViewPortViewModel {
    public abstract class BaseShareViewPortViewModel : ViewPortViewModelRenderEngine {
        protected BaseShareViewPortViewModel(IViewPortViewModel viewModel, ViewType viewType) : base(viewModel, viewType) {
        }

        public bool IsWhiteboardSharing => ViewPortType == ViewPortType.WhiteboardSharing;
        /// <summary>
        /// Every subclass reports sharing, whatever its ViewPortType.
        /// </summary>
        public bool IsSharing { get {
                return true;
            } }

    }
}

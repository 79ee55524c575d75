/*
 * SIP thumbnail view port that can be paused and resumed without being rebuilt: StopRender
 * detaches the native frame sink and resets state, and StartRender attaches the sink again. It
 * uses the full has-video manager instead of the simple one in its base.
 */
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.ViewPortHasVideoManager;

namespace RoomsHost.ViewModels.ViewPortViewModel
{
    public class SipThumbnailViewPortViewModel : SipBaseViewPortViewModel
    {
        public SipThumbnailViewPortViewModel(SipViewPortEntity sipViewPortEntity, ViewType viewType) : base(sipViewPortEntity, viewType)
        {
        }

        protected override IViewPortHasVideoManager CreateViewPortHasVideoManager()
        {
            return new ViewPortHasVideoManager4RenderEngineFull(this);
        }

        public void StopRender(LogTransInfo logTransInfo)
        {
            LogTransInfo logTransInfoInner = new(logTransInfo);
            LogInfo("Start", logTransInfoInner);
            // The sink is detached before the resets, so the cleared state is not refilled by this
            // sink partway through StopRender.
            UnregisterVideoFrameNativeSink();
            Reset(logTransInfoInner);
            // Runs after the view model's own Reset; Invalidate then asks the engine to redraw in
            // its reset state.
            RenderEngine?.Reset(logTransInfoInner, false);
            RenderEngine?.Invalidate(logTransInfoInner);
            LogInfo("End", logTransInfoInner);
        }

        public void StartRender(LogTransInfo logTransInfo)
        {
            LogTransInfo logTransInfoInner = new(logTransInfo);
            LogInfo("Start", logTransInfoInner);
            // Only re-registers the sink; the engine state that StopRender cleared is not restored
            // here.
            RegisterVideoFrameNativeSink();
            LogInfo("End", logTransInfoInner);
        }
    }
}

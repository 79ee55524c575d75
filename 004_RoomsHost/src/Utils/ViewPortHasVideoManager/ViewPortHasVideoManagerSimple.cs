/*
 * Applies the plain visibility rule: the video view shows only when the source has video and a
 * frame has been rendered, it switches without delay, and the hooks do no extra work.
 */
using RoomsHost.Utils.Logger;

namespace RoomsHost.Utils.ViewPortHasVideoManager
{
    public class ViewPortHasVideoManagerSimple : ViewPortHasVideoManagerBase<IViewPortHasVideoManagerSourceBase>
    {

        public ViewPortHasVideoManagerSimple(IViewPortHasVideoManagerSourceBase viewModelBase) : base(viewModelBase)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);

            // The view starts hidden. If the view model reported video, this switches to false and
            // resets the render flags; otherwise nothing changes.
            ChangeShowVideoViewState(logTransInfo, false);

            LogInfo("End", logTransInfo);
        }

        public override bool IsSupportDelay => false;

        protected override bool CalcShowVideoView(LogTransInfo logTransInfo, bool hasVideoBySource)
        {
            // After a Reset, IsVideoRendered is false, so onVideoUpdated(true) keeps the view
            // hidden until OnVideoRendered recomputes with the flag set.
            return hasVideoBySource && IsVideoRendered;
        }

        protected override void HandleChangeShowVideoViewState(LogTransInfo logTransInfo, bool showVideoView)
        {
        }

        protected override void HandleOnFirstFrameArrived(LogTransInfo logTransInfo)
        {
        }

        protected override void HandleOnVideoStateUpdated(LogTransInfo logTransInfo, bool isVideoOn)
        {
        }

        protected override void HandleReset(LogTransInfo logTransInfo)
        {
        }

        protected override void HandleOnFrameSizeChanged(LogTransInfo logTransInfo, int width, int height)
        {
        }
    }
}

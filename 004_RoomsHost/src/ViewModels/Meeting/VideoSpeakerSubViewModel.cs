/*
 * Shows the speaker or short-video stream for the active sub view. A new VideoViewPortViewModel is
 * made when no port is active, or when the active video port wraps a different source.
 */
using DranoNex;
using RoomsHost.Common.Extensions;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.ViewPortViewModel;

namespace RoomsHost.ViewModels.Meeting
{
    // 演讲者/短视频
    public class VideoSpeakerSubViewModel : BaseActiveSubViewViewModel
    {
        public override void UpdateViewPortView(LogTransInfo logTransInfo, IViewPortViewModel? viewPortView)
        {
            LogTransInfo oldLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", oldLogTransInfo);
            // && binds tighter than ||. An active port that is not a VideoViewPortViewModel is
            // therefore kept unchanged.
            if (ActiveViewPort == null || ActiveViewPort is VideoViewPortViewModel vide && !vide.CompareViewModelSouce(viewPortView))
            {
                var vieport = new VideoViewPortViewModel(viewPortView, ViewName);
                SetActiveViewPort(oldLogTransInfo, vieport);
                LogInfo($"new VideoViewPortViewModel for {viewPortView.GetLogInfo()}, ActiveViewPort:{ActiveViewPort?.GetHashCode()}", oldLogTransInfo);
            }
            else
            {
                LogInfo("ActiveViewPort is the same with sink", oldLogTransInfo);
            }
            LogInfo("End", oldLogTransInfo);
        }
    }
}

/*
 * Tracks whether a view port should show video, on top of a view port view model sink. It exposes
 * the frame width and height and the time of the last size change. It has a settable callback that
 * receives the log info and two unsigned dimensions, and events for view visibility, the first
 * rendered frame and the video state. One overload of UpdateShowVideoViewState takes the source's
 * video flag directly.
 */
using RoomsHost.Utils.Logger;
using System;
using RoomsHost.Common.Models;

namespace RoomsHost.Utils.ViewPortHasVideoManager
{
    public interface IViewPortHasVideoManager : DranoNex.IViewPortViewModelSink
    {
        int FrameWidth { get; }

        int FrameHeight { get; }

        string LastFrameSizeChangedTime { get; }

        Action<LogTransInfo, uint, uint> OnVideoFrameSizeChanged { set; get; }

        event EventHandler<TransEntity<bool>> OnShowVideoViewChanged;

        event EventHandler<LogTransInfo> OnFirstVideoFrameRendered;

        event EventHandler<TransEntity<bool>> OnVideoStateChanged;

        void OnVideoRendered(LogTransInfo logTransInfo);

        void UpdateShowVideoViewState(LogTransInfo logTransInfo);

        void UpdateShowVideoViewState(LogTransInfo logTransInfo, bool hasVideoBySource);

        void Reset(LogTransInfo logTransInfo);

        void Clean(LogTransInfo logTransInfo);
    }
}

/*
 * Hosts the shared-content view port in a meeting. It tracks whether screen sharing is minimized
 * and passes the shared frame's size to listeners. OnInit subscribes to the minimize event and
 * OnClean removes that handler and the frame-size handler. UpdateViewPortView keeps one
 * ShareViewPortViewModel per source, moving the frame-size handler whenever the port is replaced.
 * Listeners added through AddSharingFrameSizeChanged get each later size change and are also
 * called at once with the current size.
 */
using DranoNex;
using RoomsHost.Common;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.ViewPortViewModel;
using System;
using System.Windows;

namespace RoomsHost.ViewModels.Meeting
{
    //共享内容
    public class VideoShareSubViewModel : BaseActiveSubViewViewModel
    {
        public Visibility showMinimizeTip = Visibility.Collapsed;
        public Visibility ShowMinimizeTip
        {
            get => showMinimizeTip;
            // Passes the backing field by reference to OnPropertyChanged, together with the new
            // value.
            set => OnPropertyChanged(ref showMinimizeTip, value);
        }
        /// <summary>
        /// A multicast delegate that FrameSizeChanged fans out to. It is null when there are no
        /// listeners.
        /// </summary>
        private Action<uint, uint>? _sharingFrameSizeChanged;
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            ActiveContentViewModel.OnScreenSharingSharingMinimizeChanged += OnScreenSharingSharingMinimizeChanged;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            ActiveContentViewModel.OnScreenSharingSharingMinimizeChanged -= OnScreenSharingSharingMinimizeChanged;
            if (ActiveViewPort != null)
            {
                // Unhooking here stops a cleaned view model from still receiving frame events from
                // the port.
                ActiveViewPort.ViewPortHasVideoManager.OnVideoFrameSizeChanged -= FrameSizeChanged;
            }
            base.OnClean(logTransInfo);
        }

        private void OnScreenSharingSharingMinimizeChanged(object? sender, Common.Models.TransEntity<bool> e)
        {
            LogTransInfo oldLogTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Start, isSharingMinimize={e.Data}", oldLogTransInfo);
            ShowMinimizeTip = e.Data ? Visibility.Visible : Visibility.Collapsed;
            LogInfo("End", oldLogTransInfo);
        }

        public override void UpdateViewPortView(LogTransInfo logTransInfo, IViewPortViewModel? viewPortView)
        {
            LogTransInfo oldLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", oldLogTransInfo);
            // A port for a different source is dropped and its handler detached first. The null
            // check below then builds a new port.
            if (ActiveViewPort != null && !ActiveViewPort.CompareViewModelSouce(viewPortView))
            {
                ActiveViewPort.ViewPortHasVideoManager.OnVideoFrameSizeChanged -= FrameSizeChanged;
                SetActiveViewPort(oldLogTransInfo, null);
                LogInfo("Point A", oldLogTransInfo);
            }
            // Also covers the first call. When the source is unchanged, the existing port and its
            // subscription are kept.
            if (ActiveViewPort == null)
            {
                var vieport = new ShareViewPortViewModel(viewPortView, ViewName);
                vieport.ViewPortHasVideoManager.OnVideoFrameSizeChanged += FrameSizeChanged;
                SetActiveViewPort(oldLogTransInfo, vieport);
                LogInfo("Point B", oldLogTransInfo);
            }
            LogInfo($"End,ShareContentViewModel={viewPortView?.GetHashCode()}", oldLogTransInfo);
        }
        private void FrameSizeChanged(LogTransInfo logTransInfo, uint width, uint height)
        {
            LogTransInfo oldLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,width:{width} height:{height}", oldLogTransInfo);
            _sharingFrameSizeChanged?.Invoke(width, height);
            LogInfo("End", oldLogTransInfo);
        }
        public void AddSharingFrameSizeChanged(Action<uint, uint> action)
        {
            _sharingFrameSizeChanged += action;
            var viewPort = ActiveViewPort;
            // Without a port or source, the listener is only registered and waits for the next
            // size change.
            if (viewPort == null || viewPort.CheckViewModelSouceIsNull())
            {
                return;
            }
            var frameWidth = viewPort.ViewModelController.getFrameWidth();
            var frameHeight = viewPort.ViewModelController.getFrameHeight();
            // This invokes the whole delegate, so listeners added earlier are called again with
            // the current size, not just the new one.
            _sharingFrameSizeChanged?.Invoke((uint)frameWidth, (uint)frameHeight);
        }
        public void RemoveSharingFrameSizeChanged(Action<uint, uint> action)
        {
            _sharingFrameSizeChanged -= action;
        }
    }
}

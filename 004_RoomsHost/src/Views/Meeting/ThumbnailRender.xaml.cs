/*
 * A WPF thumbnail control that holds two video views, one for software decoding and one for
 * hardware decoding, and treats them as a pair. Size and video-state calls are passed to both
 * views. A render notification from either view is re-raised as this control's own event. Setting
 * IsHardwareDecoder keeps the private IsSoftwareDecoder at its inverse. Render handlers are
 * attached in the constructor and detached in OnClean.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using Render.Core;
using System;
using System.Windows;

namespace RoomsHost.Views.Meeting {
    /// <summary>
    /// ThumbnailRender.xaml 的交互逻辑
    /// </summary>
    public partial class ThumbnailRender : RoomsUserControl {
        /// <summary>
        /// Raised when either inner view reports a render; the bool is the value that view passed
        /// along.
        /// </summary>
        public event EventHandler<bool> OnVideoRendered;

        public static readonly DependencyProperty VideoFrameProperty =
            DependencyProperty.Register(nameof(VideoFrame), typeof(VideoFrame), typeof(ThumbnailRender), new PropertyMetadata(null));
        public VideoFrame VideoFrame {
            get { return (VideoFrame)GetValue(VideoFrameProperty); }
            set { SetValue(VideoFrameProperty, value); }
        }

        public static readonly DependencyProperty IsMobileUserProperty =
            DependencyProperty.Register(nameof(IsMobileUser), typeof(bool), typeof(ThumbnailRender), new PropertyMetadata(false));

        public bool IsMobileUser {
            get { return (bool)GetValue(IsMobileUserProperty); }
            set { SetValue(IsMobileUserProperty, value); }
        }

        /// <summary>
        /// The default of true is the inverse of IsHardwareDecoder's default of false, so the pair
        /// already agrees before the change callback has ever run.
        /// </summary>
        public static readonly DependencyProperty IsSoftwareDecoderProperty =
            DependencyProperty.Register(nameof(IsSoftwareDecoder), typeof(bool), typeof(ThumbnailRender), new PropertyMetadata(true));
        private bool IsSoftwareDecoder {
            get { return (bool)GetValue(IsSoftwareDecoderProperty); }
            set { SetValue(IsSoftwareDecoderProperty, value); }
        }

        /// <summary>
        /// The callback runs only when the value actually changes, and then recomputes
        /// IsSoftwareDecoder.
        /// </summary>
        public static readonly DependencyProperty IsHardwareDecoderProperty =
            DependencyProperty.Register(nameof(IsHardwareDecoder), typeof(bool), typeof(ThumbnailRender), new PropertyMetadata(false, (sender, args) => {
                if (sender is ThumbnailRender v) v.UpdateDecoderType();
            }));
        public bool IsHardwareDecoder {
            get { return (bool)GetValue(IsHardwareDecoderProperty); }
            set { SetValue(IsHardwareDecoderProperty, value); }
        }

        public static readonly DependencyProperty HasVideoProperty =
            DependencyProperty.Register(nameof(HasVideo), typeof(bool), typeof(ThumbnailRender), new PropertyMetadata(false));

        public bool HasVideo {
            get { return (bool)GetValue(HasVideoProperty); }
            set { SetValue(HasVideoProperty, value); }
        }

        public ThumbnailRender() {
            InitializeComponent();
            RegisterVideoRendered();
        }

        /// <summary>
        /// Takes the hardware view out of the root panel's children, and does nothing if root or
        /// its Children is null. The view's render handler stays attached until OnClean, and size
        /// and state calls still reach it.
        /// </summary>
        public void RemoveThumbnailRenderD3DImage(LogTransInfo logTransInfo) {
            LogTransInfo callInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", callInfo);
            root?.Children?.Remove(VideoViewHardDecoder);
            LogInfo("End remove VideoViewHardDecoder done", callInfo);
        }

        /// <summary>
        /// Detaches the handlers before base cleanup, so no further OnVideoRendered events are
        /// raised through this control.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo) {
            UnregisterVideoRendered();
            base.OnClean(logTransInfo);
        }

        private void RegisterVideoRendered() {
            LogInfo("RegisterVideoRendered");
            VideoViewSoftDecoder.OnVideoRendered += VideoView_OnVideoRendered;
            VideoViewHardDecoder.OnVideoRendered += VideoView_OnVideoRendered;
            LogInfo("RegisterVideoRendered done");
        }

        private void UnregisterVideoRendered() {
            LogInfo("UnregisterVideoRendered");
            VideoViewSoftDecoder.OnVideoRendered -= VideoView_OnVideoRendered;
            VideoViewHardDecoder.OnVideoRendered -= VideoView_OnVideoRendered;
            LogInfo("UnregisterVideoRendered done");
        }

        /// <summary>
        /// The inner view's sender is dropped, and listeners receive this control as the sender
        /// instead.
        /// </summary>
        private void VideoView_OnVideoRendered(object sender, bool isHardwareDecoder) {
            LogInfo($"isHardwareDecoder:{isHardwareDecoder}");
            OnVideoRendered?.Invoke(this, isHardwareDecoder);
            LogInfo($"isHardwareDecoder:{isHardwareDecoder} done");
        }

        /// <summary>
        /// Both views get the same size whichever decoder is active, so switching decoders needs no
        /// fresh resize.
        /// </summary>
        public void SetSizeChanged(double width, double height) {
            LogInfo($"SetSizeChanged: {width}x{height}");
            VideoViewSoftDecoder.SetSizeChanged(width, height);
            VideoViewHardDecoder.SetSizeChanged(width, height);
            LogInfo($"SetSizeChanged: {width}x{height} done");
        }

        /// <summary>
        /// Both views get the same call info and flag.
        /// </summary>
        public void SetVideoState(LogTransInfo logTransInfo, bool hasVideo) {
            LogTransInfo callInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,hasVideo={hasVideo}", callInfo);
            VideoViewSoftDecoder.SetVideoState(callInfo, hasVideo);
            VideoViewHardDecoder.SetVideoState(callInfo, hasVideo);
            LogInfo($"End,hasVideo={hasVideo}", callInfo);
        }

        /// <summary>
        /// For example, setting IsHardwareDecoder to true makes IsSoftwareDecoder false, and
        /// setting it back to false makes IsSoftwareDecoder true again.
        /// </summary>
        private void UpdateDecoderType() {
            IsSoftwareDecoder = !IsHardwareDecoder;
            LogInfo($"UpdateDecoderType done. IsSoftwareDecoder:{IsSoftwareDecoder}, IsHardwareDecoder:{IsHardwareDecoder}");
        }
    }
}

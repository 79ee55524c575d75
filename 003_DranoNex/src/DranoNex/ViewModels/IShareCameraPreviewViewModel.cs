/*
 * Declares the COM-visible contract for the camera preview used in sharing. startCameraPreview and
 * stopCameraPreview control it, and OnVideoStateUpdated reports whether video is on as a one-byte
 * bool. Frames are handed to sinks registered here.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    [Guid("8F333E70-AE6D-4A60-B332-6A290907FAB7"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IShareCameraPreviewViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IShareCameraPreviewViewModelNative
    {
        new event PropertyChangedEventHandler PropertyChanged;
        event OnVideoStateUpdatedDelegate OnVideoStateUpdated;
        void init();
        void clean();
        void addSink(IShareCameraPreviewViewModelSink sink);
        /// <summary>
        /// Three kinds of sink are registered separately: the view model sink, a managed
        /// IVideoFrameSink and a native IVideoFrameNativeSink, each with its own remove call.
        /// </summary>
        void addVideoFrameSink(IVideoFrameSink sink);
        void addVideoFrameNativeSink(IVideoFrameNativeSink sink);
        void removeSink(IShareCameraPreviewViewModelSink sink);
        void removeVideoFrameSink(IVideoFrameSink sink);
        void removeVideoFrameNativeSink(IVideoFrameNativeSink sink);
        void startCameraPreview();
        void stopCameraPreview();

        public delegate void OnVideoStateUpdatedDelegate([MarshalAs(UnmanagedType.U1)] bool isVideoOn);
    }
};

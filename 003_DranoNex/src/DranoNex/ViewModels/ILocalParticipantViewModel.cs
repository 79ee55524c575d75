/*
 * Describes the local participant's camera as the UI sees it. Listeners can register through
 * sinks, through the camera-state event or through the per-frame event. Starting the preview,
 * stopping it and stopping its rendering are three separate calls, and the preview's viewport
 * comes from its own accessor. Through INotifyPropertyChanged, bound views can also observe it.
 */
using System.ComponentModel;

namespace DranoNex
{
    public partial interface ILocalParticipantViewModel:ViewModels.IViewModel, ILocalParticipantViewModelNative, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        void                                addSink(ILocalParticipantViewModelSink sink);
        void                                removeSink(ILocalParticipantViewModelSink sink);
        delegate void                       OnCameraStateDelegate       (CameraState state);
        event OnCameraStateDelegate         OnCameraState;
        /// <summary>
        /// Each frame arrives as three plane addresses, each held in a long and paired with a
        /// stride. Row r of a plane starts at its address plus r times its stride. With width 640
        /// and yStride 672, row 2 of the first plane begins at yptr + 1344, not yptr + 1280, so
        /// copies must step by the stride.
        /// </summary>
        delegate void                       OnLocalVideoframeUpdatedDelegate(long                  yptr,
                                                                      int                   yStride,
                                                                      long                  uptr,
                                                                      int                   uStride,
                                                                      long                  v,
                                                                      int                   vStride,
                                                                      int                   width,
                                                                      int                   height);
        event OnLocalVideoframeUpdatedDelegate OnLocalVideoframeUpdated;

        void                                init();
        void                                clean();
        void                                startLocalCameraPreview();
        void                                stopLocalCameraPreview();
        void                                stopLocalCameraRendering();
        IViewPortViewModel                  getLocalPreviewViewPort();
    }
}

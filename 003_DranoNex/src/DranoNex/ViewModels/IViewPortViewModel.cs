/*
 * Contract for a view model tied to one participant's video viewport. Events report video on or
 * off, video availability, the first frame and frame-size changes, and getters expose the
 * participant, the frame dimensions, and debug and media text. Three separate sink kinds, for
 * viewport notifications, managed video frames and native video frames, each have their own add
 * and remove pair, while updateBounds, reset and setTransToken push state in.
 */
using DranoNex;

namespace DranoNex
{ 
    public partial interface IViewPortViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, IViewPortViewModelNative
    {
        event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// U1 marshals the bool as a single byte instead of the four-byte Win32 BOOL default
        /// whenever this delegate crosses to native code; the other U1 bools in these interfaces
        /// follow the same rule.
        /// </summary>
        public delegate void OnVideoStateUpdatedDelegate( [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isVideoOn);
        public delegate void OnVideoUpdatedDelegate( [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool hasVideo);
        public delegate void OnFirstFrameUpdatedDelegate();
        public delegate void OnFrameSizeChangedDelegate(int width, int height);        
        event IViewPortViewModel.OnVideoStateUpdatedDelegate OnVideoStateUpdated;
        event IViewPortViewModel.OnVideoUpdatedDelegate OnVideoUpdated;
        event IViewPortViewModel.OnFirstFrameUpdatedDelegate OnFirstFrameUpdated;
        event IViewPortViewModel.OnFrameSizeChangedDelegate OnFrameSizeChanged;
        void init();
        void clean();
        DranoNex.IParticipantViewModel getViewPortParticiant();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool hasVideo();
        string getDebugText();
        string getSimpleMediaInfo();        
        void addSink(IViewPortViewModelSink sink);
        void addVideoFrameSink(IVideoFrameSink sink);
        void addVideoFrameNativeSink(IVideoFrameNativeSink sink);
        void removeSink(IViewPortViewModelSink sink);
        void removeVideoFrameSink(IVideoFrameSink sink);
        void removeVideoFrameNativeSink(IVideoFrameNativeSink sink);
        void updateBounds(int x, int y, int width, int height);
        int getFrameWidth();
        int getFrameHeight();
        void reset();
        void setTransToken(string transToken);
    }
}

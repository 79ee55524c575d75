/*
 * Contract for a whiteboard view model: it opens and closes the board, builds its URL from a
 * meeting id and language, and returns several ObjectForWb strings. It also takes callbacks
 * through onLoaded, onError and onMessage. Six events report opening, closing, participant and LD
 * changes, platform token refresh and readiness, and sinks can be registered alongside them.
 */
namespace DranoNex {
    public partial interface IWhiteboardViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, IWhiteboardViewModelNative {
        event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// This event's delegate returns int; when several handlers are attached, invoking the
        /// event yields only the last handler's return value.
        /// </summary>
        public delegate int OnOpenWhiteboardDelegate(string meetingId);
        public delegate void OnCloseWhiteboardDelegate();
        public delegate void OnParticipantChangeDelegate();
        public delegate void OnWhiteboardLDChangedDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isEnbale);
        public delegate void OnPlatformTokenRefreshDelegate();
        public delegate void OnReadyDelegate();
        event IWhiteboardViewModel.OnOpenWhiteboardDelegate OnOpenWhiteboard;
        event IWhiteboardViewModel.OnCloseWhiteboardDelegate OnCloseWhiteboard;
        event IWhiteboardViewModel.OnParticipantChangeDelegate OnParticipantChange;
        event IWhiteboardViewModel.OnWhiteboardLDChangedDelegate OnWhiteboardLDChanged;
        event IWhiteboardViewModel.OnPlatformTokenRefreshDelegate OnPlatformTokenRefresh;
        event IWhiteboardViewModel.OnReadyDelegate OnReady;
        void init();
        void clean();
        DranoNex.IViewPortViewModel getSharingViewPort();
        int openWhiteboard();
        void closeWhiteboard();
        void addSink(IWhiteboardViewModelSink sink);
        void removeSink(IWhiteboardViewModelSink sink);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool isWhiteboardLDEnable();
        string getWhiteboardUrl(string meetingId, string language);
        string getParticipantListObjectForWb();
        string getLocalParticipantObjectForWb();
        string getViewStatusObjectForWb([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isViewOnly);
        string getUrlObjectForWb();
        string getTokenObjectForWb();
        void onLoaded();
        void onError(long errorCode);
        void onMessage(string message);
    }
}

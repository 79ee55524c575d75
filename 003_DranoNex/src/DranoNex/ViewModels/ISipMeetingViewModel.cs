/*
 * Declares the COM-visible contract for the SIP meeting view model. Separate events cover join
 * (with a meeting id), connect, in-meeting and leave. Further events push per-display layout modes
 * and multi-display actions. View ports and a thumbnail are created on request, and
 * cleanSipViewPort takes a view port back together with its video view type.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DranoNex.ViewModels;

namespace DranoNex
{
    [Guid("CBBDE3F5-E0CF-45A9-BD99-E3DAC038F28E"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface ISipMeetingViewModel : INotifyPropertyChanged, ViewModels.IViewModel, ISipMeetingViewModelNative
    {
        new event PropertyChangedEventHandler PropertyChanged;
        event OnJoinSipMeetingDelegate OnJoinSipMeeting;
        event OnInSipMeetingDelegate OnInSipMeeting;
        event OnLeaveSipMeetingDelegate OnLeaveSipMeeting;
        event OnConnectSipMeetingDelegate OnConnectSipMeeting;
        event OnUpdateLayoutUiModeDelegate OnUpdateLayoutUiMode;
        event OnUpdateMultiDisplayActionDelegate OnUpdateMultiDisplayAction;

        void init();
        void clean();
        void addSink(ISipMeetingViewModelSink sink);
        void removeSink(ISipMeetingViewModelSink sink);
        string getCurrentSipMeetingType();
        /// <summary>
        /// Layout mode and self-view visibility are queried per display, keyed by the same kind of
        /// display id string that OnUpdateLayoutUiMode carries.
        /// </summary>
        ESipLayoutUiMode getDisplayUiLayoutMode(string displayId);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getSelfViewThumbnailVisibleByDisplay(string displayId);
        /// <summary>
        /// Takes the video view type, a one-byte isRoom flag and a display name, and returns a new
        /// IViewPortViewModel.
        /// </summary>
        IViewPortViewModel createSipViewPort(ESipVideoViewType sipVideoViewType, [MarshalAs(UnmanagedType.U1)] bool isRoom, string displayName);
        /// <summary>
        /// Takes both the view type and a view port such as the one createSipViewPort returned.
        /// </summary>
        void cleanSipViewPort(ESipVideoViewType sipVideoViewType, IViewPortViewModel sipViewPort);
        DranoNex.IThumbnailViewModel createSipThumbnail();
        public delegate void OnJoinSipMeetingDelegate(string meetId);
        public delegate void OnInSipMeetingDelegate();
        public delegate void OnLeaveSipMeetingDelegate();
        public delegate void OnConnectSipMeetingDelegate();
        public delegate void OnUpdateLayoutUiModeDelegate(string displayId, ESipLayoutUiMode mode);
        public delegate void OnUpdateMultiDisplayActionDelegate(EMultiDisplayAction action);
    }
}

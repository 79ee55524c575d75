using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    // refer to IWellcomeViewModel
    public partial interface IFilmstripViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IFilmstripViewModelNative
    {
        /// <summary>
        /// Redeclaring PropertyChanged hides the member inherited from INotifyPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Gets the value of activeSpeaker
        /// </summary>
        IParticipantViewModel SpeakingParticiant { get; }

        /// <summary>
        /// The name is used as spelled; the property, event and getter all share it.
        /// </summary>
        public delegate void OnSpeakingParticiantDelegate(IParticipantViewModel speakingParticiant);

        /// <summary>
        /// Supports event changed when active speaker updated
        /// </summary>
        public event OnSpeakingParticiantDelegate? OnSpeakingParticiant;

        /// <summary>
        /// Gets the value of list of view ports
        /// </summary>
        List<IViewPortViewModel> ViewPortList { get; }

        /// <summary>
        /// The event sends the full list of view ports on each update.
        /// </summary>
        public delegate void OnViewPortListDelegate(List<IViewPortViewModel> viewPortList);

        /// <summary>
        /// Supports event changed when list of view ports updated
        /// </summary>
        public event OnViewPortListDelegate? OnViewPortList;

        /// <summary>
        /// delegate of OnSharingViewPortUpdated event
        /// </summary>
        /// <param name="viewport"></param>
        public delegate void OnSharingViewPortUpdatedDelegate(IViewPortViewModel viewport);

        /// <summary>
        /// event when sharing view port updated
        /// </summary>
        public event OnSharingViewPortUpdatedDelegate? OnSharingViewPortUpdated;

        /// <summary>
        /// delegate of OnActiveViewPortUpdated event
        /// </summary>
        /// <param name="viewport"></param>
        public delegate void OnActiveViewPortUpdatedDelegate(IViewPortViewModel viewport);

        /// <summary>
        /// event when active view port updated
        /// </summary>
        public event OnActiveViewPortUpdatedDelegate? OnActiveViewPortUpdated;

        /// <summary>
        /// delegate of OnTextualSpeakingIndicatorUpdated  event
        /// </summary>
        /// <param name="textualSpeakingindicator"></param>
        public delegate void OnTextualSpeakingIndicatorUpdatedDelegate(IParticipantViewModel textualSpeakingindicator);

        /// <summary>
        /// event when textual speaker indicator updated
        /// </summary>
        public event OnTextualSpeakingIndicatorUpdatedDelegate? OnTextualSpeakingIndicatorUpdated;

        /// <summary>
        /// delegate of OnScreenSharingUpdated  event
        /// </summary>
        /// <param name="isSharing"></param>
        /// <param name="isSharingMinimize"></param>
        public delegate void OnScreenSharingUpdateDelegate([MarshalAs(UnmanagedType.U1)] bool isSharing, [MarshalAs(UnmanagedType.U1)] bool isSharingMinimize);

        /// <summary>
        /// event when local user's sharing status update
        /// </summary>
        public event OnScreenSharingUpdateDelegate? OnScreenSharingUpdate;

        /// <summary>
        /// delegate of OnShowPagination event
        /// </summary>
        public delegate void OnShowPaginationDelegate(int index, int count);
        /// <summary>
        /// The index and the count together describe the current page; the event has no bounds
        /// check of its own.
        /// </summary>
        public event OnShowPaginationDelegate? OnShowPagination;

        /// <summary>
        /// delegate of OnHidePagination event
        /// </summary>
        public delegate void OnHidePaginationDelegate();
        /// <summary>
        /// When paging is hidden, no index or count is sent.
        /// </summary>
        public event OnHidePaginationDelegate? OnHidePagination;

        /// <summary>
        /// init
        /// </summary>
        void init();

        /// <summary>
        /// Clean 
        /// </summary>
        void clean();

        /// <summary>
        /// Sinks are interface references; removal needs the same instance that was added.
        /// </summary>
        void addSink(IFilmstripViewModelSink sink);

        void removeSink(IFilmstripViewModelSink sink);

        /// <summary>
        /// Gets whether screen sharing is on
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isScreenSharing();

        /// <summary>
        /// This is queried separately from isScreenSharing, so both may have to be checked.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isWhiteboardSharing();
        /// <summary>
        /// This returns the same value that the SpeakingParticiant property exposes.
        /// </summary>
        IParticipantViewModel getSpeakingParticiant();

        /// <summary>
        /// Gets the value of textual speaker indicator
        /// </summary>
        /// <returns></returns>
        IParticipantViewModel getTextualSpeakingIndicator();

        /// <summary>
        /// Gets the value of list of view ports
        /// </summary>
        List<IViewPortViewModel> getViewPortList();

        /// <summary>
        /// bind display info for filmstrip
        /// </summary>
        /// <param name="id">display id</param>
        void bindDisplayInfo(string id);

        /// <summary>
        /// set active cell size
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        void setActiveCellSize(double width, double height);

        /// <summary>
        /// set filmstrip cell size
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        void setFilmstripCellSize(double width, double height);

        /// <summary>
        /// set screen sharing cell size
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        void setScreenSharingCellSize(double width, double height);
    }
}

using System.Collections.Generic;
using System.ComponentModel;

namespace DranoNex
{
    // refer to IWellcomeViewModel
    public partial interface IGalleryViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IGalleryViewModelNative
    {
        /// <summary>
        /// Redeclaring PropertyChanged hides the member inherited from INotifyPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Gets the value of view port list
        /// </summary>
        List<IViewPortViewModel> ViewPortList { get; }

        /// <summary>
        /// This delegate repeats the name of the filmstrip delegate but is a separate nested type,
        /// so the two are not interchangeable.
        /// </summary>
        public delegate void OnViewPortListDelegate(List<IViewPortViewModel> viewPortList);

        /// <summary>
        /// Support event when gets view port list
        /// </summary>
        public event OnViewPortListDelegate? OnViewPortList;

        /// <summary>
        /// speaking participant changed delegate
        /// </summary>
        /// <param name="speaker"></param>
        public delegate void OnSpeakingParticiantUpdatedDelegate(IParticipantViewModel speaker);

        /// <summary>
        /// speaking participant changed event
        /// </summary>
        public event OnSpeakingParticiantUpdatedDelegate? OnSpeakingParticiantUpdated;

        /// <summary>
        /// textual speaking indicator changed delegate
        /// </summary>
        /// <param name="textualSpeakingindicator"></param>
        public delegate void OnTextualSpeakingIndicatorUpdatedDelegate(IParticipantViewModel textualSpeakingindicator);

        /// <summary>
        /// textual speaking indicator changed event
        /// </summary>
        public event OnTextualSpeakingIndicatorUpdatedDelegate? OnTextualSpeakingIndicatorUpdated;

        /// <summary>
        /// delegate of OnShowPagination event
        /// </summary>
        public delegate void OnShowPaginationDelegate(int index, int count);
        /// <summary>
        /// This event carries the same index and count that getPaginationIndex and
        /// getPaginationCount return.
        /// </summary>
        public event OnShowPaginationDelegate? OnShowPagination;

        /// <summary>
        /// delegate of OnHidePagination event
        /// </summary>
        public delegate void OnHidePaginationDelegate();
        /// <summary>
        /// Hiding the pagination sends no index or count.
        /// </summary>
        public event OnHidePaginationDelegate? OnHidePagination;

        /// <summary>
        /// init call whenever enter/refresh the Gallery page
        /// </summary>
        void init();

        /// <summary>
        /// Clean call whenever leave the Gallery page
        /// </summary>
        void clean();

        /// <summary>
        /// Because init and clean run on each page entry and exit, a sink can be added and removed
        /// more than once.
        /// </summary>
        void addSink(IGalleryViewModelSink sink);

        /// <summary>
        /// Removal needs the same instance that was added.
        /// </summary>
        void removeSink(IGalleryViewModelSink sink);

        /// <summary>
        /// Gets the value of textual speaking indicator
        /// </summary>
        /// <returns></returns>
        IParticipantViewModel getTextualSpeakingIndicator();

        /// <summary>
        /// Gets the value of view port list
        /// </summary>
        /// <returns></returns>
        List<IViewPortViewModel> getViewPortList();

        /// <summary>
        /// Gets pagination index
        /// </summary>
        /// <returns></returns>
        int getPaginationIndex();

        /// <summary>
        /// Gets pagination count
        /// </summary>
        /// <returns></returns>
        int getPaginationCount();

        /// <summary>
        /// bind display info for gallery
        /// </summary>
        /// <param name="id">display id</param>
        void bindDisplayInfo(string id);

        /// <summary>
        /// set screen sharing cell size
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        void setScreenSharingCellSize(double width, double height);

        /// <summary>
        /// set gallery cell size
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        void setGalleryCellSize(double width, double height);
    }
}

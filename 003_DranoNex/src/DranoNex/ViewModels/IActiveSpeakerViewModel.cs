using System.ComponentModel;

namespace DranoNex
{
    /// Active speaker viewmodel interface
    /// 
    public partial interface IActiveSpeakerViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IActiveSpeakerViewModelNative
    {
        /// Active speaker view property changed event
        /// 
        event PropertyChangedEventHandler PropertyChanged;

        /// Active view port interface
        /// 
        IViewPortViewModel ActiveViewPort { get; }

        /// On active view port delegate
        /// 
        /// \param activeViewPort Active view port interface
        /// 
        delegate void OnActiveViewPortDelegate(IViewPortViewModel activeViewPort);

        /// On active view port event
        /// 
        event OnActiveViewPortDelegate OnActiveViewPort;

        /// On textual speaking indicator updated delegate
        /// 
        /// \param textualSpeakingindicator Textual speaking indicator
        /// 
        delegate void OnTextualSpeakingIndicatorUpdatedDelegate(IParticipantViewModel textualSpeakingindicator);

        /// On textual speaking indicator updated event
        /// 
        event OnTextualSpeakingIndicatorUpdatedDelegate OnTextualSpeakingIndicatorUpdated;

        /// Init active speaker view
        /// 
        void init();

        /// Clean active speaker view
        /// 
        void clean();

        /// Add active speaker viewmodel sink
        /// 
        /// \param sink Active speaker viewmodel sink
        /// 
        void addSink(IActiveSpeakerViewModelSink sink);

        /// Remove active speaker viewmodel sink
        /// 
        /// \param sink Active speaker viewmodel sink
        /// 
        void removeSink(IActiveSpeakerViewModelSink sink);

        /// Get textual speaking indicator
        /// 
        /// \returns Participant view model
        /// 
        IParticipantViewModel getTextualSpeakingIndicator();

        /// Get local view port viewmodel
        /// 
        /// \returns View port viewmodel
        /// 
        IViewPortViewModel getLocalViewPortViewModel();

        /// Get thumbnail viewmodel
        /// 
        /// \returns Thumbnail viewmodel
        /// 
        IThumbnailViewModel getThumbnail();

        /// Get active view port
        /// 
        /// \returns Active view port viewmodel
        /// 
        IViewPortViewModel getActiveViewPort();

        /// Bind display info
        /// 
        /// \param id Device id
        /// 
        void bindDisplayInfo(string id);

        /// Set active cell size
        /// 
        /// \param width Cell width
        /// \param height Cell height
        /// 
        void setActiveCellSize(double width, double height);
    }
}

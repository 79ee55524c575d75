using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DranoNex
{
    /// <summary>
    /// Banner alerts arrive as UI events, each carrying a hidden flag, rather than as a bound list.
    /// </summary>
    public partial interface IBannerViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IBannerViewModelNative
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Rooms UI Event delegate
        /// </summary>
        /// <param name="uiEvent">UI event enum</param>
        /// <param name="isHidden">Whether show the UI</param>
        public delegate void OnRoomsUiEventDelegate(RoomsUiEvent uiEvent, [MarshalAs(UnmanagedType.U1)] bool isHidden);
        /// <summary>
        /// The bool is marshalled as one byte (U1) to match a native one-byte bool; without that
        /// attribute the default marshalling uses four bytes.
        /// </summary>
        public event OnRoomsUiEventDelegate? OnRoomsUiEvent;
        /// <summary>
        /// This mirrors OnRoomsUiEventDelegate but is keyed by CustomEventName instead of
        /// RoomsUiEvent.
        /// </summary>
        public delegate void OnCustomUiEventDelegate(CustomEventName uiEvent, [MarshalAs(UnmanagedType.U1)] bool isHidden);
        public event OnCustomUiEventDelegate? OnCustomUiEvent;

        /// <summary>
        /// Initialize banner
        /// </summary>
        void init();

        /// <summary>
        /// Clean banner, and plugin should call it before deleting
        /// </summary>
        void clean();

        /// <summary>
        /// Add a sink for the banner event handler.
        /// </summary>
        /// <param name="eventSink">The sink to be added.</param>
        void addSink(IUiEventSink eventSink);

        /// <summary>
        /// Remove a sink for the banner event handler.
        /// </summary>
        /// <param name="eventSink">The sink to be removed.</param>
        void removeSink(IUiEventSink eventSink);

        /// <summary>
        /// Returns the events of the given type as they stand at the moment of the call.
        /// </summary>
        List<RoomsUiEvent> getCurrentEvents(UiEventType eventType);

        /// <summary>
        /// The duration is an int count of seconds; resetBannerTime takes no value.
        /// </summary>
        void setBannerTime(int second);
        void resetBannerTime();
    };
}

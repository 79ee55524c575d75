/*
 * Contract for a view model that exposes the host meeting layout: the current
 * EHostMeetingLayoutType, the list of selectable types, a selectMeetingLayout request that returns
 * a bool, and entering and leaving view mode. Changes come back through four events or through
 * sinks registered with addSink. It also brings in property-change notification, the IViewModel
 * lifecycle and a native counterpart interface.
 */
namespace DranoNex {
    public partial interface ITsViewLaoutControlViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, ITsViewLaoutControlViewModelNative {
        event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        public delegate void OnMeetingLayoutModeChangedDelegate(EHostMeetingLayoutType env);
        public delegate void OnSelectMeetingLayoutErrorDelegate();
        public delegate void OnViewLayoutTypeListUpdatedDelegate();
        public delegate void OnNetworkConnectedStatusUpdatedDelegate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool status);
        event ITsViewLaoutControlViewModel.OnMeetingLayoutModeChangedDelegate OnMeetingLayoutModeChanged;
        event ITsViewLaoutControlViewModel.OnViewLayoutTypeListUpdatedDelegate OnViewLayoutTypeListUpdated;
        event ITsViewLaoutControlViewModel.OnSelectMeetingLayoutErrorDelegate OnSelectMeetingLayoutError;
        event ITsViewLaoutControlViewModel.OnNetworkConnectedStatusUpdatedDelegate OnNetworkConnectedStatusUpdated;
        /// <summary>
        /// Lowercase init and clean are separate members from IViewModel's Init and Clean because
        /// C# names are case-sensitive, so an implementer supplies both pairs.
        /// </summary>
        void init();
        void clean();
        void addSink(ITsViewLaoutControlViewModelSink sink);
        void removeSink(ITsViewLaoutControlViewModelSink sink);
        EHostMeetingLayoutType getCurrentMeetingLayoutType();
        System.Collections.Generic.List<EHostMeetingLayoutType> getMeetingViewLayoutTypeList();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool selectMeetingLayout(EHostMeetingLayoutType type);
        void enterViewMode();
        void leaveViewMode();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool isShowAllParticipants();
    }
}

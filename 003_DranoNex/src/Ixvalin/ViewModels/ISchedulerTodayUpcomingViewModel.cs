/*
 * Contract for the view model of today's upcoming meetings. The list can be read on demand through
 * getUpcomingInfoViewModelList or pushed through OnUpcomingMeetingListUpdate, and cancellations
 * report through OnCancelRoomsResult.
 */
using System.ComponentModel;
namespace Ixvalin.ViewModels
{
    public interface ISchedulerTodayUpcomingViewModel : IModel, INotifyPropertyChanged
    {
        event PropertyChangedEventHandler PropertyChanged;
        event OnUpcomingMeetingListUpdateDelegate OnUpcomingMeetingListUpdate;
        event OnCancelRoomsResultDelegate OnCancelRoomsResult;
        void initialize();
        void clean();
        void setDelegate(ISchedulerTodayUpcomingViewModelControllerDelegate @delegate);
        void loadUpcomingInfoViewModel();
        System.Collections.Generic.List<UpcomingInfoViewModel> getUpcomingInfoViewModelList();
        /// <summary>
        /// Has the same signature and bool result delegate shape as cancelReserve on
        /// ISchedulerHomeViewModel.
        /// </summary>
        void cancelReserve(string eventId);
        delegate void OnCancelRoomsResultDelegate(bool success);
        delegate void OnUpcomingMeetingListUpdateDelegate(System.Collections.Generic.List<UpcomingInfoViewModel> datalist);
    }
}

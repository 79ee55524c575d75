/*
 * Contract for the scheduler home view model, covering room status, upcoming meetings and booking.
 * Queries such as getRoomsStatus, getReserveStatus and checkReserveConflict return their answer
 * directly. The reserve, cancel and time-update calls return void and report back through the
 * matching bool result events. The add, remove and clear methods manage a collection of ignored
 * event ids inside the implementation.
 */
using System.ComponentModel;
namespace Ixvalin.ViewModels
{
    public interface ISchedulerHomeViewModel : IModel, INotifyPropertyChanged
    {
        event PropertyChangedEventHandler PropertyChanged;
        event OnUpcomingMeetingListUpdateDelegate OnUpcomingMeetingListUpdate;
        event OnRoomsStatusUpdateDelegate OnRoomsStatusUpdate;
        event OnReserveStatusUpdateDelegate OnReserveStatusUpdate;
        event OnReserveRoomsResultDelegate OnReserveRoomsResult;
        event OnCancelRoomsResultDelegate OnCancelRoomsResult;
        event OnBookOtherStartTimeDelegate OnBookOtherStartTime;
        event OnUpdateEventTimeResultDelegate OnUpdateEventTimeResult;
        void initialize();
        void clean();
        void setDelegate(ISchedulerHomeViewModelControllerDelegate @delegate);
        void loadUpcomingInfoViewModel();
        ESchedulerRoomStatus getRoomsStatus();
        string generatePwd();
        /// <summary>
        /// Returns the same long time type that reserve and checkReserveConflict take for their
        /// start and end values.
        /// </summary>
        long getNextFreeStartTime();
        ESchedulerReserveStatus getReserveStatus();
        void quickReserve(ESchedulerReserveStatus status, string title);
        void cancelReserve(string eventId);
        /// <summary>
        /// The start and end times are longs, like getNextFreeStartTime. The void return means
        /// success or failure is delivered only through OnReserveRoomsResult.
        /// </summary>
        void reserve(long startTime, long endTime, string title, string pwd, bool waitingRoom, System.Collections.Generic.List<InviteAttendeeInfo> attendees);
        bool checkReserveConflict(long startTime, long endTime);
        /// <summary>
        /// The outcome is delivered only through OnUpdateEventTimeResult as a bool.
        /// </summary>
        void updateEventTime(string eventId, long startTime, long endTime);
        void addIgnoredEventId(string eventId);
        void removeIgnoredEventId(string eventId);
        void clearIgnoredEventIds();
        TimeSlot getNextQuarterHourAvailableSlot();
        delegate void OnBookOtherStartTimeDelegate(long startTime);
        delegate void OnCancelRoomsResultDelegate(bool success);
        delegate void OnReserveRoomsResultDelegate(bool success);
        delegate void OnReserveStatusUpdateDelegate(ESchedulerReserveStatus status);
        delegate void OnRoomsStatusUpdateDelegate(ESchedulerRoomStatus status);
        delegate void OnUpcomingMeetingListUpdateDelegate(System.Collections.Generic.List<UpcomingInfoViewModel> datalist);
        delegate void OnUpdateEventTimeResultDelegate(bool success);
    }
}

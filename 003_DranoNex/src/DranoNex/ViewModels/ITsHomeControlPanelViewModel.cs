/*
 * Declares the COM-visible contract for the home control panel view model. It offers meeting
 * actions (join by id or scheduled event, create, leave, local share, whiteboard, phone calls) and
 * raises events for meeting-id outcomes (valid, invalid, locked, cannot join, no internet),
 * leaving, and local share status. Most actions return nothing, so results reach the UI only
 * through these events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    [Guid("BE25296E-E9DF-4ad2-A095-FF1B6C7DF950"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface ITsHomeControlPanelViewModel : INotifyPropertyChanged, ViewModels.IViewModel, ITsHomeControlPanelViewModelNative
    {
        new event PropertyChangedEventHandler PropertyChanged;
        event OnCardViewEventUpdatedDelegate OnCardViewEventUpdated;
        event ShowInvalidMeetingIdDelegate ShowInvalidMeetingId;
        event ShowValidMeetingIdDelegate ShowValidMeetingId;
        event ShowMeetingLocakedDelegate ShowMeetingLocaked;
        event ShowCannotJoinMeetingDelegate ShowCannotJoinMeeting;
        event ShowNoInternetDelegate ShowNoInternet;
        event OnLeaveMeetingDelegate OnLeaveMeeting;
        event OnUpdateLocalShareAlertStatusDelegate OnUpdateLocalShareAlertStatus;
        event OnShowStartPresentationErrorDelegate OnShowStartPresentationError;
        event OnUpdateLocalShareButtonStatusDelegate OnUpdateLocalShareButtonStatus;
        void init();
        void clean();
        void addSink(ITsHomeControlPanelViewModelSink sink);
        void removeSink(ITsHomeControlPanelViewModelSink sink);
        /// <summary>
        /// Card-view events come as a List of IJoinNowEvent, and OnCardViewEventUpdated delivers a
        /// list of the same type.
        /// </summary>
        List<IJoinNowEvent> getCardViewEventList();
        void joinScheduleList(IJoinNowEvent @event);
        EJoinAction getJoinActionByEvent(IJoinNowEvent @event);
        void joinMeeting(string strMeetingID);
        void leaveMeeting();
        void createMeeting();
        void makePhoneCall(string strPhoneNumber);
        void receivePhoneCall();
        void endPhoeCall();

        /// <summary>
        /// Returns a one-byte bool, like the flag OnUpdateLocalShareButtonStatus carries.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isShowLcoalShareButton();
        void startLocalShare();
        void cancelLocalShare();
        void startWhiteBoard();
        void checkMeetingId(string strMeetingID);
        public delegate void OnCardViewEventUpdatedDelegate(List<IJoinNowEvent> @event);
        public delegate void ShowInvalidMeetingIdDelegate();
        public delegate void ShowValidMeetingIdDelegate();
        public delegate void ShowMeetingLocakedDelegate();
        public delegate void ShowCannotJoinMeetingDelegate();
        public delegate void ShowNoInternetDelegate();
        public delegate void OnLeaveMeetingDelegate([MarshalAs(UnmanagedType.U1)] bool leavedByTouch);
        public delegate void OnUpdateLocalShareAlertStatusDelegate([MarshalAs(UnmanagedType.U1)] bool isShow);
        /// <summary>
        /// A failed presentation start carries three values: a timeout flag, a flag for an empty
        /// meeting id, and an EMeetingErrorStatus code.
        /// </summary>
        public delegate void OnShowStartPresentationErrorDelegate([MarshalAs(UnmanagedType.U1)] bool timeout, [MarshalAs(UnmanagedType.U1)] bool isMeetingIdEmpty, EMeetingErrorStatus meetingErrorStatus);
        public delegate void OnUpdateLocalShareButtonStatusDelegate([MarshalAs(UnmanagedType.U1)] bool isShow);


    }
}

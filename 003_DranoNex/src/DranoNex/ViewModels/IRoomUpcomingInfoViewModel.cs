/*
 * Declares the COM-visible contract for the upcoming-meetings view model. It exposes a List of
 * RoomUpcomingInfoSource both as the UpcomingInfoList property and through getUpcomingInfoList,
 * and OnUpcomingInfoList delivers a list of the same type to handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    [Guid("1208BC3C-94C4-4964-B0C9-7269B178A9D1"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IRoomUpcomingInfoViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IRoomUpcomingInfoViewModelNative
    {
        new event PropertyChangedEventHandler PropertyChanged;
        List<RoomUpcomingInfoSource> UpcomingInfoList { get; }

        event OnUpcomingInfoListDelegate OnUpcomingInfoList;

        void addSink(IRoomUpcomingInfoViewModelSink sink);
        void removeSink(IRoomUpcomingInfoViewModelSink sink);

        void init();
        void clean();
        void loadUpcomingInfo();
        List<RoomUpcomingInfoSource> getUpcomingInfoList();
        /// <summary>
        /// The meeting to join is identified only by a string id.
        /// </summary>
        void joinScheduledMeetingById(string meetingId);

        public delegate void OnUpcomingInfoListDelegate(List<RoomUpcomingInfoSource> upcomingInfoList);
    }
}

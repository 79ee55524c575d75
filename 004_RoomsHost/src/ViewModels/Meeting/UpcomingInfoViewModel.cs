/*
 * Builds the display rows for the upcoming-meeting list from the records the base view model
 * delivers. Each time the base raises the upcoming list, RefreshList empties and refills one
 * ObservableCollection, choosing the time text by all-day, ongoing, countdown or plain-time case
 * and the vertical alignment by display style. It then raises PropertyChanged for
 * FirstUpcomingInfo and MultipleUpcomingMeetings, which are computed from that collection each
 * time they are read. A culture change triggers loadUpcomingInfo, because the stored time and type
 * text is already localized.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Services;
using RoomsHost.I18N;
using RoomsHost.Utils.Logger;

namespace RoomsHost.ViewModels.Meeting
{
    public class RoomUpcomingInfo
    {
        /// <summary>
        /// Codes that MeetingType is compared with; any other code, including null, gives an empty
        /// MeetingTypeName.
        /// </summary>
        private const string MEETING_TYPE_TEAMS = "TEAMS";
        private const string MEETING_TYPE_ZOOM = "ZOOM";
        private const string MEETING_TYPE_WEBEX = "WEBEX";
        private const string MEETING_TYPE_GOTOMEETING = "GOTO";
        private const string MEETING_TYPE_GOOGLE_PEXIP = "GOOGLE_PEXIP";
        private const string MEETING_ACTION_TYPE_NONE = "NONE";

        public bool IsCardView { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public VerticalAlignment Alignment { get; set; }
        public string Title { get; set; }
        public string Status { get; set; }
        public string MeetingType { get; set; }
        public string MeetingActionType { get; set; }
        public string Organizer { get; set; }
        public string SipProvider { get; set; }
        public string MeetingTypeName
        {
            get
            {
                var meetingTypeName = string.Empty;
                // An action type of NONE hides the type name whatever the meeting type is.
                if (MeetingActionType == MEETING_ACTION_TYPE_NONE)
                {
                    return meetingTypeName;
                }

                switch (MeetingType)
                {
                    case MEETING_TYPE_TEAMS:
                        meetingTypeName = I18NKeys.MeetingListTeamsMeeting.GetLocalizationString();
                        break;
                    case MEETING_TYPE_ZOOM:
                        meetingTypeName = I18NKeys.MeetingListZoomMeeting.GetLocalizationString();
                        break;
                    case MEETING_TYPE_WEBEX:
                        meetingTypeName = I18NKeys.MeetingListWebexMeeting.GetLocalizationString();
                        break;
                    case MEETING_TYPE_GOTOMEETING:
                        meetingTypeName = I18NKeys.MeetingListGotoMeeting.GetLocalizationString();
                        break;
                    case MEETING_TYPE_GOOGLE_PEXIP:
                        meetingTypeName = I18NKeys.MeetingListGoogleMeeting.GetLocalizationString();
                        break;
                    default:
                        break;
                }
                return meetingTypeName;
            }
        }
    }

    /// <summary>
    /// Binding source for the upcoming-meeting list: one row per non-null source record, with the
    /// card-view row and the other rows exposed through two computed properties.
    /// </summary>
    public class UpcomingInfoViewModel : RoomUpcomingInfoViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The same collection instance is kept for the view model's lifetime; each refresh clears
        /// it and adds rows to it, so anything bound to RoomUpcomingInfos sees a Reset followed by
        /// one Add per row.
        /// </summary>
        private ObservableCollection<RoomUpcomingInfo> _roomUpcomingInfo = new ObservableCollection<RoomUpcomingInfo>();
        public ObservableCollection<RoomUpcomingInfo> RoomUpcomingInfos => _roomUpcomingInfo;

        public override void Init()
        {
            // The culture handler is attached before base.Init and detached after base.Clean.
            I18NManager.Culture.CultureChanged += Culture_CultureChanged;
            base.Init();
        }

        public override void Clean()
        {
            base.Clean();
            I18NManager.Culture.CultureChanged -= Culture_CultureChanged;
        }

        private void Culture_CultureChanged(object sender, CultureInfo e)
        {
            // Row text such as all-day, now-until and formatted times is stored as localized
            // strings, so it has to be loaded and built again for the new culture.
            loadUpcomingInfo();
        }

        public bool IsSupportMultipleUpcoming
        {
            get
            {
                // Both flags must be true, and their Value is read again on each access, so a flag
                // change affects the next refresh.
                return CommonServiceCenter.RoomsFeatureFlagService.IsSupportMultipleUpcomingMeetings.Value && CommonServiceCenter.FeatureCompatibleService.IsSupportMultipleUpcoming.Value;
            }
        }

        public RoomUpcomingInfo FirstUpcomingInfo
        {
            get
            {
                // Returns null when there are no rows; FirstOrDefault also returns null when rows
                // exist but none is a card view.
                if (RoomUpcomingInfos.Count <= 0)
                {
                    return null;
                }
                return RoomUpcomingInfos.FirstOrDefault(x => x.IsCardView);
            }
        }

        public List<RoomUpcomingInfo> MultipleUpcomingMeetings
        {
            get
            {
                if (RoomUpcomingInfos.Count <= 0)
                {
                    return null;
                }
                // Takes at most three non-card rows in source order, returns null when the
                // collection is empty, and returns an empty list when every row is a card view.
                return RoomUpcomingInfos.Where(x => !x.IsCardView).Take(3).ToList();
            }

        }

        protected override void raise_OnUpcomingInfoList(List<RoomUpcomingInfoSource> roomUpcomingInfoSources)
        {
            // The collection is rebuilt before the base implementation runs.
            RefreshList(roomUpcomingInfoSources);
            base.raise_OnUpcomingInfoList(roomUpcomingInfoSources);
        }

        private void RefreshList(List<RoomUpcomingInfoSource> roomUpcomingInfoSources)
        {
            // Rows are replaced, never merged; null entries in the source are skipped, and a null
            // source list would throw at its Count.
            RoomUpcomingInfos.Clear();

            Log.Instance.Info($"raise_OnUpcomingInfoList: count:{roomUpcomingInfoSources.Count}");
            for (int i = 0; i < roomUpcomingInfoSources.Count; i++)
            {
                var roomUpcomingInfoSource = roomUpcomingInfoSources[i];
                if (roomUpcomingInfoSource == null)
                    continue;
                // Organizer and title are logged only in masked form, with a separate flag showing
                // whether the organizer was empty.
                Log.Instance.Info($"roomUpcomingInfoSource:" +
                                  $"startTime={roomUpcomingInfoSource.startTime}," +
                                  $"endTime={roomUpcomingInfoSource.endTime}," +
                                  $"isAllDay={roomUpcomingInfoSource.isAllDay}," +
                                  $"fullDailInNumber={roomUpcomingInfoSource.fullDailInNumber}," +
                                  $"isHighlight={roomUpcomingInfoSource.isHighlight}," +
                                  $"isHostnameHidden={roomUpcomingInfoSource.isHostnameHidden}," +
                                  $"meetingActionType={roomUpcomingInfoSource.meetingActionType}," +
                                  $"meetingDisplayStyle={roomUpcomingInfoSource.meetingDisplayStyle}," +
                                  $"meetingId={roomUpcomingInfoSource.meetingId}," +
                                  $"meetingType={roomUpcomingInfoSource.meetingType}," +
                                  $"organizer={roomUpcomingInfoSource.organizer.SensitiveDesensitization()}," +
                                  $"IsOrganizerEmpty={string.IsNullOrEmpty(roomUpcomingInfoSource.organizer)}," +
                                  $"status={roomUpcomingInfoSource.status}," +
                                  $"title={roomUpcomingInfoSource.title.SensitiveDesensitization()}," +
                                  $"sipProvider={roomUpcomingInfoSource.sipProvider}");

                var roomUpcomingInfo = new RoomUpcomingInfo
                {
                    IsCardView = roomUpcomingInfoSource.isCardView,
                    MeetingType = roomUpcomingInfoSource.meetingType,
                    Organizer = roomUpcomingInfoSource.organizer,
                    SipProvider = roomUpcomingInfoSource.sipProvider,
                    MeetingActionType = roomUpcomingInfoSource.meetingActionType,
                    Title = roomUpcomingInfoSource.title,
                    Status = roomUpcomingInfoSource.status,
                };
                // Order of precedence: all-day, then ONGOING status, then the countdown form when
                // multiple upcoming meetings are supported, and otherwise plain start and end
                // times.
                if (roomUpcomingInfoSource.isAllDay)
                {
                    roomUpcomingInfo.StartTime = I18NKeys.MeetingListMeetingCardTimeAllDay.GetLocalizationString();
                    roomUpcomingInfo.EndTime = string.Empty;
                }
                else if (roomUpcomingInfoSource.status == "ONGOING")
                {
                    roomUpcomingInfo.StartTime = I18NKeys.MeetingListMeetingCardTimeNowUntil.GetLocalizationString();
                    roomUpcomingInfo.EndTime = FormatTimeStamp(roomUpcomingInfoSource.endTime);
                }
                else if (IsSupportMultipleUpcoming)
                {
                    // startTime is in seconds and is multiplied by 1000 for the millisecond
                    // converter; Convert.ToInt32 rounds the difference to the nearest minute. A
                    // start 9.6 minutes away gives 10, shown as "starts in" with a 10-minute
                    // string and status UPCOMING. A start already past gives zero or less, which
                    // is raised to 1. A start 40 minutes away gives formatted times and status
                    // IDLE. In both branches the computed status replaces the source status.
                    int minutes = Convert.ToInt32((DateTimeUtil.GetDateTimeFromUtcTimestamp(roomUpcomingInfoSource.startTime * 1000) - DateTime.UtcNow).TotalMinutes);
                    if (minutes <= 1)
                        minutes = 1;
                    if (minutes <= 15)
                    {
                        roomUpcomingInfo.StartTime = I18NKeys.MeetingListMeetingCardTimeStartsIn.GetLocalizationString();
                        roomUpcomingInfo.EndTime = I18NKeys.TimeStringMinute.GetLocalizationString(minutes.ToString());
                        roomUpcomingInfo.Status = "UPCOMING";
                    }
                    else
                    {
                        roomUpcomingInfo.StartTime = FormatTimeStamp(roomUpcomingInfoSource.startTime);
                        roomUpcomingInfo.EndTime = FormatTimeStamp(roomUpcomingInfoSource.endTime);
                        roomUpcomingInfo.Status = "IDLE";
                    }
                }
                else
                {
                    roomUpcomingInfo.StartTime = FormatTimeStamp(roomUpcomingInfoSource.startTime);
                    roomUpcomingInfo.EndTime = FormatTimeStamp(roomUpcomingInfoSource.endTime);
                }

                // Styles that show only an end time are centered vertically, styles showing start
                // and end times are aligned to the top, and any unlisted style falls back to top.
                if (roomUpcomingInfoSource.meetingDisplayStyle == ERoomsUpcomingEventDisplayStyle.TITLE_END_TIME)
                {
                    roomUpcomingInfo.Alignment = VerticalAlignment.Center;
                }
                else if (roomUpcomingInfoSource.meetingDisplayStyle == ERoomsUpcomingEventDisplayStyle.TITLE_START_END_TIME)
                {
                    roomUpcomingInfo.Alignment = VerticalAlignment.Top;
                }
                else if (roomUpcomingInfoSource.meetingDisplayStyle == ERoomsUpcomingEventDisplayStyle.ORGANIZER_END_TIME)
                {
                    roomUpcomingInfo.Alignment = VerticalAlignment.Center;
                }
                else if (roomUpcomingInfoSource.meetingDisplayStyle == ERoomsUpcomingEventDisplayStyle.ORGANIZER_START_END_TIME)
                {
                    roomUpcomingInfo.Alignment = VerticalAlignment.Top;
                }
                else if (roomUpcomingInfoSource.meetingDisplayStyle == ERoomsUpcomingEventDisplayStyle.ORGANIZER_EMAIL_END_TIME)
                {
                    roomUpcomingInfo.Alignment = VerticalAlignment.Center;
                }
                else
                {
                    roomUpcomingInfo.Alignment = VerticalAlignment.Top;
                }

                RoomUpcomingInfos.Add(roomUpcomingInfo);
            }
            // Both properties are computed from the collection rather than stored, so they are
            // announced once after all rows are added.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FirstUpcomingInfo"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MultipleUpcomingMeetings"));
        }

        private string FormatTimeStamp(long timeStamp)
        {
            // Source timestamps are Unix seconds, converted to milliseconds before being turned
            // into a UTC DateTime and formatted with the current culture's time format.
            var dateTime = DateTimeUtil.GetDateTimeFromUtcTimestamp(timeStamp * 1000);
            return I18NManager.TimeFormat.GetUTCTimeFormat(dateTime);
        }
    }
}

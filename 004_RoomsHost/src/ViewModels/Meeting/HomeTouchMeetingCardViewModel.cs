/*
 * Backs one meeting card on the touch home screen: it copies fields from an IJoinNowEvent into
 * bindable strings and a join-button flag, and forwards a join request to the touch home
 * controller. SetSource stores the event and controller and then calls UpdateValue, which rebuilds
 * time labels, title and organizer, meeting type text and join-button state in that order. OnInit
 * subscribes to culture and time-format change events so every label is rebuilt in the new
 * language or clock style, and OnClean removes those handlers. All bound properties have private
 * setters, so only the update methods change what the card shows.
 */
using RoomsHost.Common.UIControllers;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Common.Helpers;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Utils.Logger;
using System;
using System.Globalization;

namespace RoomsHost.ViewModels.Meeting
{
    public class HomeTouchMeetingCardViewModel : ViewModelBase
    {
        /// <summary>
        /// Fields start as empty strings and false, so a card whose source was never set binds to
        /// blank text and a hidden join button.
        /// </summary>
        private string timeLabel1 = string.Empty;
        private string timeLabel2 = string.Empty;
        private string eventStatus = string.Empty;
        private string title = string.Empty;
        private string organizer = string.Empty;
        private string meetingType = string.Empty;
        private string meetingTypeDisplay = string.Empty;
        private bool showJoinButton = false;

        private IJoinNowEvent? _joinNowEvent;
        private UITouchHomeControlPanelController? _tsHomeControlPanelController;

        /// <summary>
        /// Prefix for every log line of this card; the event part reads 0 when no event is set, so
        /// a card without a source can still be told apart by its own hash code.
        /// </summary>
        public string KeyWord => $"[{GetType().Name}],HashCode:{GetHashCode()},IJoinNowEvent.HashCode={_joinNowEvent?.GetHashCode() ?? 0},Title={Title},MeetingType={MeetingType}";
        public string TimeLabel1
        {
            get => timeLabel1;
            private set
            {
                OnPropertyChanged(ref timeLabel1, value);
            }
        }
        public string TimeLabel2
        {
            get => timeLabel2;
            private set
            {
                OnPropertyChanged(ref timeLabel2, value);
            }
        }
        public string EventStatus
        {
            get => eventStatus;
            private set
            {
                OnPropertyChanged(ref eventStatus, value);
            }
        }
        public string Title
        {
            get => title;
            private set
            {
                OnPropertyChanged(ref title, value);
            }
        }
        public string Organizer
        {
            get => organizer;
            private set
            {
                OnPropertyChanged(ref organizer, value);
            }
        }
        public string MeetingType
        {
            get => meetingType;
            private set
            {
                OnPropertyChanged(ref meetingType, value);
            }
        }
        public string MeetingTypeDisplay
        {
            get => meetingTypeDisplay;
            private set
            {
                OnPropertyChanged(ref meetingTypeDisplay, value);
            }
        }
        public bool ShowJoinButton
        {
            get => showJoinButton;
            private set
            {
                OnPropertyChanged(ref showJoinButton, value);
            }
        }
        /// <summary>
        /// Either argument may be null; with a null event UpdateValue logs and returns without
        /// clearing the fields, so the card keeps whatever it showed before.
        /// </summary>
        public void SetSource(IJoinNowEvent? viewModelSource, UITouchHomeControlPanelController? tsHomeControlPanelViewModel)
        {
            _joinNowEvent = viewModelSource;
            _tsHomeControlPanelController = tsHomeControlPanelViewModel;
            UpdateValue();
        }
        /// <summary>
        /// Culture and time-format changes both rerun the full UpdateValue, so localized texts and
        /// formatted times are recomputed together.
        /// </summary>
        private void Culture_CultureChanged(object? sender, CultureInfo e)
        {
            UpdateValue();
        }
        private void TimeFormat_TimeFormatChanged(object? sender, EventArgs e)
        {
            UpdateValue();
        }

        //设置销毁
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Unsubscribing here matters because I18NManager is reached through its type name and
            // would otherwise keep calling back into a card that has been cleaned.
            I18NManager.Culture.CultureChanged -= Culture_CultureChanged;
            I18NManager.TimeFormat.TimeFormatChanged -= TimeFormat_TimeFormatChanged;
            base.OnClean(logTransInfo);
        }
        //初始化数据
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            // Subscribed only after base.OnInit, and removed in OnClean, so each Init/Clean pair
            // adds and removes exactly one handler per event.
            I18NManager.Culture.CultureChanged += Culture_CultureChanged;
            I18NManager.TimeFormat.TimeFormatChanged += TimeFormat_TimeFormatChanged;
        }
        // 刷新 UI
        public void UpdateValue()
        {
            Log.Instance.Info(KeyWord + ",Start");
            
            // This check guards every step below; UpdateMeetingTypeDisplay relies on it and
            // dereferences the event without its own null check.
            if (_joinNowEvent == null)
            {
                Log.Instance.Warn(KeyWord + ",_joinNowEvent = null,Return");
                return;
            }
            // Time info runs first so EventStatus is set before anything else, and display info
            // sets Organizer before its own switch reads it for the organizer-as-title case.
            UpdateMeetingTimeInfo();
            UpdateMeetingDisplayInfo();
            UpdateMeetingTypeDisplay();
            UpdateJoinButtonState();
            Log.Instance.Info(KeyWord + ",End");
        }
        public void JoinMeeting()
        {
            Log.Instance.Info(KeyWord + ",Start");
            // Both the controller and the event are required; if either is missing the join is
            // only logged and nothing else happens.
            if (_tsHomeControlPanelController == null)
            {
                Log.Instance.Warn(KeyWord + ",_tsHomeControlPanelViewModel = null,Return");
                return;
            }
            if (_joinNowEvent == null)
            {
                Log.Instance.Warn(KeyWord + ",_joinNowEvent = null,Return");
                return;
            }
            // The card does not join by itself; it hands its event to the controller, which owns
            // the join flow.
            _tsHomeControlPanelController.joinScheduleList(_joinNowEvent);
            Log.Instance.Info(KeyWord + ",End");
        }
        // 加入按钮状态
        private void UpdateJoinButtonState()
        {
            Log.Instance.Info(KeyWord + ",Start");
            // With no controller the method returns before touching ShowJoinButton, so the button
            // keeps its previous state.
            if (_tsHomeControlPanelController == null)
            {
                Log.Instance.Warn(KeyWord + ",_tsHomeControlPanelViewModel = null,Return");
                return;
            }
            if (_joinNowEvent == null)
            {
                Log.Instance.Warn(KeyWord + ",_joinNowEvent = null,Return");
                return;
            }
            EJoinAction joinAction = _tsHomeControlPanelController.getJoinActionByEvent(_joinNowEvent);
            // Only EJoinActionShow makes the button visible; every other join action returned by
            // the controller hides it.
            if (joinAction == EJoinAction.EJoinActionShow)
            {
                ShowJoinButton = true;
            }
            else
            {
                ShowJoinButton = false;
            }

            Log.Instance.Info($"{KeyWord},joinAction={joinAction},End");
        }

        // 时间戳转时间字符串
        private string FormatTimeStamp(long timeStamp)
        {
            // The stored value is scaled by 1000 before conversion, so an event time of 1800 is
            // passed on as 1800000; the result is then formatted by the current time-format
            // setting.
            DateTime dateTime = DateTimeUtil.GetDateTimeFromUtcTimestamp(timeStamp * 1000);

            return I18NManager.TimeFormat.GetUTCTimeFormat(dateTime);
        }
        // 会议时间信息
        private void UpdateMeetingTimeInfo()
        {
            if (_joinNowEvent == null)
            {
                return;
            }
            EJoinNowEventStatus eventStatus = _joinNowEvent.getEventStatus();
            // EventStatus is the enum member name as text, e.g. the joinable status becomes
            // "EJoinNowEventStatusJoinable".
            EventStatus = eventStatus.ToString();
            // All-day events return early with the localized all-day text and a blank second
            // label, so the joinable check below never applies to them.
            if (_joinNowEvent.getIsAllDay())
            {
                TimeLabel1 = I18NKeys.MeetingListMeetingCardTimeAllDay.GetLocalizationString();
                TimeLabel2 = string.Empty;
                return;
            }
            // A joinable meeting shows the localized "now until" text followed by only its end
            // time; any other status shows start and end times.
            if (eventStatus is EJoinNowEventStatus.EJoinNowEventStatusJoinable)
            {
                TimeLabel1 = I18NKeys.MeetingListMeetingCardTimeNowUntil.GetLocalizationString();
                TimeLabel2 = FormatTimeStamp(_joinNowEvent.getEndTime());
            }
            else
            {
                TimeLabel1 = FormatTimeStamp(_joinNowEvent.getStartTime());
                TimeLabel2 = FormatTimeStamp(_joinNowEvent.getEndTime());
            }
        }

        // 标题 & 组织者
        private void UpdateMeetingDisplayInfo()
        {
            if (_joinNowEvent == null)
            {
                return;
            }
            // Organizer is assigned before the display-style switch because the organizer-as-title
            // case formats its title from this value.
            Organizer = _joinNowEvent.getOrganizer();
            var eventTitle = _joinNowEvent.getTitle();
            // Null and empty titles both fall back to the localized no-title text; the display
            // style below may still replace it.
            if (string.IsNullOrEmpty(eventTitle))
            {
                Title = I18NKeys.MeetingListNoTitle.GetLocalizationString();
            }
            else
            {
                Title = eventTitle;
            }
            switch (_joinNowEvent.meetingDisplayStyle())
            {
                // Private meetings hide both the real title and the organizer, replacing the title
                // with the localized private-meeting text.
                case EMeetingDisplayStyle.EMeetingDisplayStylePrivate:
                    Title = I18NKeys.MeetingListPrivateMeeting.GetLocalizationString();
                    Organizer = string.Empty;
                    break;
                case EMeetingDisplayStyle.EMeetingDisplayStyleWithoutTitle:
                    // Title-less styles build the title from the application's UserDisplayName,
                    // not from the event's organizer.
                    Title = I18NKeys.MeetingListSomebodyMeeting.GetLocalizationString(RoomsApplication.Instance.UserDisplayName);
                    break;
                case EMeetingDisplayStyle.EMeetingDisplayStyleWithoutOrganizer:
                    Organizer = string.Empty;
                    break;
                case EMeetingDisplayStyle.EMeetingDisplayStyleWithoutTitleAndOrganizer:
                    Title = I18NKeys.MeetingListSomebodyMeeting.GetLocalizationString(RoomsApplication.Instance.UserDisplayName);
                    Organizer = string.Empty;
                    break;
                case EMeetingDisplayStyle.EMeetingDisplayStyleOrganizerAsTitle:
                    // Uses the Organizer read above, so an organizer of "Alex" produces the
                    // localized somebody-meeting text filled with "Alex".
                    Title = I18NKeys.MeetingListSomebodyMeeting.GetLocalizationString(Organizer);
                    break;
                // Unlisted styles keep the event title (or its no-title fallback) and the
                // organizer as read.
                default:
                    break;
            }
        }

        // 会议类型显示
        private void UpdateMeetingTypeDisplay()
        {
            // MeetingType holds the enum member name as text and is bound on its own alongside the
            // localized MeetingTypeDisplay.
            MeetingType = _joinNowEvent!.meetingType().ToString();
            // The comparison upper-cases the name first, so "GOTO" in any letter case is blanked,
            // which leaves both MeetingType and MeetingTypeDisplay empty.
            if (MeetingType.ToUpper().Equals("GOTO"))
            {
                MeetingType = string.Empty;
            }
            if (string.IsNullOrEmpty(MeetingType))
            {
                MeetingTypeDisplay = string.Empty;
                return;
            }
            // Cases match the exact upper-case names; a name outside the listed cases keeps
            // MeetingType set but leaves MeetingTypeDisplay empty.
            switch (MeetingType)
            {
                case "ZOOM":
                    MeetingTypeDisplay = I18NKeys.MeetingListZoomMeeting.GetLocalizationString();
                    break;
                case "TEAMS":
                    MeetingTypeDisplay = I18NKeys.MeetingListTeamsMeeting.GetLocalizationString();
                    break;
                case "WEBEX":
                    MeetingTypeDisplay = I18NKeys.MeetingListWebexMeeting.GetLocalizationString();
                    break;
                case "GOTO":
                    MeetingTypeDisplay = I18NKeys.MeetingListGotoMeeting.GetLocalizationString();
                    break;
                default:
                    MeetingTypeDisplay = string.Empty;
                    break;
            }
        }
    }
}

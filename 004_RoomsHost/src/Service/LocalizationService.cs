/*
 * Supplies localized text for upcoming meeting and webinar entries. On initialization the service
 * hands a private provider object to BootstraplService.CommonProviderUIService. That provider
 * answers title requests by picking an I18N key per EUpcomingLocalizationType and formatting it
 * through GetLocalizationString. OnClean does nothing, so the registration made in OnInit is left
 * in place.
 */
using RoomsHost.I18N;
using RoomsHost.Service.Base;
using RoomsHost.UIController;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils;
using System.Windows;
using Ixvalin;
using RoomsHost.Utils.Base;
using RoomsHost.Common.Extensions;

namespace RoomsHost.Service
{
    public class LocalizationService : ServiceBase
    {
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            BootstraplService.CommonProviderUIService.SetUpcomingProvider(_upcomingLocalizationProvider);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
        }

        /// <summary>
        /// Created together with the service, so every OnInit call on one service instance hands
        /// over the same provider object.
        /// </summary>
        private UpcomingLocalizationProvider _upcomingLocalizationProvider = new UpcomingLocalizationProvider();
        private class UpcomingLocalizationProvider : RoomsBaseClass, IUpcomingLocalizationProvider
        {
            public string meetingOrganizerWebinarLocalization()
            {
                return I18NKeys.UpcomingWebinar.GetLocalizationString();
            }
            public string meetingTitleLocalization(string organizer, EUpcomingLocalizationType type)
            {
                // Starts from the no-title text, so KEUpcomingMeetingNoTitle and any type not
                // matched by a case below both return it.
                string localizedTitle = I18NKeys.MeetingListNoTitle.GetLocalizationString();
                switch (type)
                {
                    case EUpcomingLocalizationType.KEUpcomingMeetingNoTitle:
                        localizedTitle = I18NKeys.MeetingListNoTitle.GetLocalizationString();
                        break;
                    case EUpcomingLocalizationType.KEUpcomingMeetingOther:
                        // The organizer name is formatted into the "somebody's meeting" text.
                        localizedTitle = I18NKeys.MeetingListSomebodyMeeting.GetLocalizationString(organizer);
                        break;
                    case EUpcomingLocalizationType.KEUpcomingMeetingPrivate:
                        localizedTitle = I18NKeys.MeetingListPrivateMeeting.GetLocalizationString();
                        break;
                    // Self reuses the "somebody's meeting" format but fills it with the local
                    // user's display name, so the organizer argument is not used for this type.
                    case EUpcomingLocalizationType.KEUpcomingMeetingSelf:
                        localizedTitle = I18NKeys.MeetingListSomebodyMeeting.GetLocalizationString(RoomsApplication.Instance.UserDisplayName);
                        break;
                    case EUpcomingLocalizationType.KEUpcomingWebinarPrivate:
                        localizedTitle = I18NKeys.MeetingListPrivateWebinar.GetLocalizationString();
                        break;
                }
                // Organizer and title are passed through SensitiveDesensitization only for the log
                // line; the returned title is the unaltered localized string.
                LogInfo($"organizer={organizer.SensitiveDesensitization()},type={type},title:{localizedTitle.SensitiveDesensitization()}");
                return localizedTitle;
            }
        }
    }
}

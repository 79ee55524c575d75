using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.Service;
using RoomsHost.Utils;

namespace RoomsHost.I18N
{
    /// <summary>
    /// Keys whose variant depends on the room's state when the text is shown.
    /// </summary>
    public static class I18NKeysSelector
    {
        public static I18NKeys TouchSettingsTabAboutItemSendFeedback()
        {
            // Chosen at each call; a key taken before the brand changes keeps the old variant.
            return ServiceCenter.DynamicBrandService.CheckAccountBrandIsRc()
                ? I18NKeys.TouchSettingsTabAboutItemSendFeedbackForRC
                : I18NKeys.TouchSettingsTabAboutItemSendFeedbackForOthers;
        }

        public static I18NKeys BannerEchoLeak()
        {
            // Every mode other than TouchRooms gets the standard text.
            return CommonServiceCenter.RoomsStateService.CurrentRoomsInteractiveMode == RoomsInteractiveMode.TouchRooms
                ? I18NKeys.BannerEchoLeakForTouch
                : I18NKeys.BannerEchoLeakForStandard;
        }

        public static I18NKeys BannerActiveCallConnectingAfterError()
        {
            // Depends on the meeting id at the moment of the call.
            return CommonServiceCenter.ApplicationService.IsWebinarMeeting(RoomsApplication.Instance.MeetingId)
                ? I18NKeys.NewWebinarReconnectingBanner
                : I18NKeys.NewReconnectingBanner;
        }

        /// <summary>
        /// No variant: this and the transcription selectors below return the same key in every
        /// state.
        /// </summary>
        public static I18NKeys BannerMeetingFull()
        {
            return I18NKeys.BannerMeetingFull;
        }

        public static I18NKeys GetBannerTranscriptionStarted()
        {
            return I18NKeys.BannerTranscriptionStarted;
        }

        public static I18NKeys GetBannerTranscriptionPaused()
        {
            return I18NKeys.BannerTranscriptionPaused;
        }

        public static I18NKeys GetBannerTranscriptionResumed()
        {
            return I18NKeys.BannerTranscriptionResumed;
        }

        public static I18NKeys GetAfterPartitionSwitchoverBanner()
        {
            // Any role other than host, including an unknown one, gets the normal banner.
            return ServiceCenter.RoomsBeldavoMeetingService.GetCurrentUserRole() == Ixvalin.ERoomParticipantRole.ROOM_PARTICIPANT_ROLE_HOST
                ? I18NKeys.HostAfterPartitionSwitchoverBanner
                : I18NKeys.NormalAfterPartitionSwitchoverBanner;
        }
    }
}

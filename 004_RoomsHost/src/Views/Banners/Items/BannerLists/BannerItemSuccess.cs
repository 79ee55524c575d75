/*
 * Defines the success banner, a success-level banner whose nested match attribute, applied to the
 * class, keeps a static map from event names to localized text for outcomes such as readiness,
 * reconnection, invites and webinar recovery. Most entries pair a key with fixed text. Two entries
 * use delegates instead, so their values are read when the delegate runs rather than when the map
 * is built: one chooses text by whether the current meeting is a webinar, and one reads the user's
 * display name. The map is built once in the static constructor and EventMap returns it for every
 * instance.
 */
using System.Windows.Media;
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Views.Banners.Templates;

namespace RoomsHost.Views.Banners.Items.BannerLists
{
    [BannerItemMatchSuccess]
    public class BannerItemSuccess : BannerItemAbstractIconColorText<BannerItemSuccess, BannerItemTemplateIconColorText>
    {
        public override ImageSource SvgImageSource => FindBannerResource<ImageSource>(nameof(BannerIconResource.BannerIconSuccess));
        public override BannerLevelEnum Level => BannerLevelEnum.Success;

        public class BannerItemMatchSuccessAttribute : BannerItemMatchAttribute
        {
            static BannerItemMatchSuccessAttribute()
            {
                roomsEventMap = new RoomsUiEventMap();

                // The delegate ignores its argument. Each time it runs, it asks the application
                // service, using the current meeting id, whether this is a webinar, so the same
                // event yields either webinar or regular controller-ready text.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventRoomControllerIsReady.ToString())
                    .SetBannerContent(d =>
                        CommonServiceCenter.ApplicationService.IsWebinarMeeting(RoomsApplication.Instance.MeetingId)
                        ? I18NKeys.WebinarRoomControllerIsReady.GetLocalizationString()
                        : I18NKeys.BannerControllerReady.GetLocalizationString());

                // The reconnect and join-finished events are added in one chain ahead of a single
                // content call, giving both the room-ready text.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoMeetingConnectedAfterReconnect.ToString()).AddKey(BeldavoEventName.BeldavoMeetingJoinedFinish.ToString())
                    .SetBannerContent(I18NKeys.BannerRoomReady);
                // The welcome name comes from a function, not an event parameter, so the display
                // name is read when the function runs and a later name change is picked up.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventDisplayWelcomeMessage.ToString())
                    .SetBannerContent(I18NKeys.BannerWelcomeTo)
                    .SetFuncParameter(() => RoomsApplication.Instance.UserDisplayName, IFormatProvider.BannerUserNameDisplayNameTruncation);
                // The extension parameter uses the event time formatter and no color key.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoMeetingParticipantWasExtend.ToString())
                    .SetBannerContent(I18NKeys.BannerMeetingExtended)
                    .SetEventParameter(kParam1, IFormatProvider.BeldavoEventTimeFormat);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoMeetingHostDataNotifyEveryoneCanShare.ToString())
                    .SetBannerContent(I18NKeys.BannerAnyParticipantCanShare);

                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventDeviceTwoFactorPairing.ToString())
                    .SetBannerContent(I18NKeys.BannerSignInPairingComplete);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoMeetingWebinarLiveStreamRecovered.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarStreamRecover);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventStageStreamLiveStart.ToString())
                    .SetBannerContent(I18NKeys.WebinarIsNowLiveTip);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoMeetingWebinarLiveStreamRecoveredFromHalt.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarUnexpectedBreakRecover);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventMultiPartitionWarnMuteDndMode.ToString())
                    .SetBannerContent(I18NKeys.WebinarDoNotDisturbTip);


                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventReclaimHostDone.ToString())
                    .SetBannerContent(I18NKeys.BannerModeratorControlsGranted);

                // The resend and invite entries differ only in their text key; both color and
                // format kParam1 the same way.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventResendInviteToDeviceSuccess.ToString())
                    .SetBannerContent(I18NKeys.BannerInviteWithName)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventInviteDeviceToMeetingSuccess.ToString())
                    .SetBannerContent(I18NKeys.BannerInviteWithNumber)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation);

                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventMeetingResume.ToString())
                    .SetBannerContent(I18NKeys.WebinarResumed);
                // Network recovery names a participant through kParam1, colored and formatted like
                // the invite entries.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventRemoteNetworkStatusToNormal.ToString())
                    .SetBannerContent(I18NKeys.BannerNetworkAlertScenario5_StreamIssueDueToRemoteNetworkDisconnectedRecovery)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation);
                // Meeting and webinar rejoin success are separate custom events with separate text
                // keys.
                roomsEventMap.AddKey(CustomEventName.CustomEventReconnectingPhase4RejoinSucceeded.ToString())
                    .SetBannerContent(I18NKeys.BannerReconnectingPhase4RejoinSucceeded);
                roomsEventMap.AddKey(CustomEventName.CustomEventWebinarReconnectingPhase4RejoinSucceeded.ToString())
                    .SetBannerContent(I18NKeys.WebinarBannerReconnectingPhase4RejoinSucceeded);


            }
            private static readonly RoomsUiEventMap roomsEventMap;
            public override RoomsUiEventMap EventMap => roomsEventMap;
        }
    }
}

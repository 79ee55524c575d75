/*
 * Defines the general informational banner, an info-level banner whose nested match attribute,
 * applied to the class, holds the largest static event map here. It covers waiting room, lock
 * state, host requests, sharing, whiteboard, live stream, recording, transcription, renames,
 * camera presets and reactions. Keys are the ToString() of members of BeldavoEventName,
 * CustomUiEvent and CustomEventName, and all of them land in one map, so two members that render
 * the same string would share a key. Content is usually a fixed localization key, but some entries
 * use selector methods or a literal string. Parameters come from numbered or named event fields.
 */
using DranoNex;
using System.Windows.Media;
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Views.Banners.Templates;
using RoomsHost.Common.Services;
using System;
using RoomsHost.Event;

namespace RoomsHost.Views.Banners.Items.BannerLists
{
    [BannerItemMatchNormal]
    public class BannerItemNormal : BannerItemAbstractIconColorText<BannerItemNormal, BannerItemTemplateIconColorText>
    {
        public override ImageSource SvgImageSource => FindBannerResource<ImageSource>(nameof(BannerIconResource.BannerIconNormal));
        public override BannerLevelEnum Level => BannerLevelEnum.Info;

        public class BannerItemMatchNormalAttribute : BannerItemMatchAttribute
        {
            static BannerItemMatchNormalAttribute()
            {
                // Created first; the runtime runs this constructor once per attribute type, before
                // the first instance, so each entry below is added once.
                roomsEventMap = new RoomsUiEventMap();
                // A single waiter is named through a colored, formatted kParam1; the
                // multiple-waiter entry below formats kParam1 but sets no color.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventSingleParticipantWaiting.ToString())
                    .SetBannerContent(I18NKeys.BannerWaitingRoomSingleParticipant)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventMultipleParticipantsWaiting.ToString())
                    .SetBannerContent(I18NKeys.BannerWaitingRoomMulpitleParticipants)
                    .SetEventParameter(kParam1, IFormatProvider.BannerUserNameDisplayNameTruncation);

                // Lock and unlock carry no parameters; the text alone states the change.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoMeetingHostDataNotifyMeetingWasLocked.ToString())
                    .SetBannerContent(I18NKeys.BannerModeratorLockedMeeting);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoMeetingHostDataNotifyMeetingWasUnlocked.ToString())
                    .SetBannerContent(I18NKeys.BannerModeratorUnlockedMeeting);

                // Two host unmute events, a confirm request and an automatic unmute, are added in
                // one chain ahead of a single content call, so the same text follows both keys.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventRequestedConfirmToUnmuteByHost.ToString()).AddKey(BeldavoEventName.BeldavoEventAutomaticUnmutedByHost.ToString())
                    .SetBannerContent(I18NKeys.BannerUnmuteByModerator);
                // Meeting end and the participant limit warning show fixed text with no
                // parameters.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoMeetingWasFinished.ToString())
                    .SetBannerContent(I18NKeys.BannerMeetingHasEnded);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoMeetingParticipantsLimitReached.ToString())
                    .SetBannerContent(I18NKeys.BannerMeetingMaxCapacityLimitWarning);

                // The request to begin sharing from mobile shows fixed text with no parameters.
                roomsEventMap.AddKey((BeldavoEventName.BeldavoEventRequestBeginSharingFromMobile.ToString()))
                    .SetBannerContent(I18NKeys.BannerStartPresentationFromJupiter);

                // The sharer's name is taken from kParam1, colored and formatted as a user name.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventNotificationSomeoneStartSharing.ToString())
                    .SetBannerContent(I18NKeys.BannerSomeoneStartSharing)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation);
                // Remote screen-share stop and local stop share one chain and one text, with the
                // sharer in kParam1.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoMeetingNotifyScreenShareStop.ToString()).AddKey(BeldavoEventName.BeldavoEventLocalParticipantStopSharing.ToString())
                    .SetBannerContent(I18NKeys.BannerSomeoneStopSharing)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation);

                // BannerWebinarEnded serves both this event and CustomEventNameWebinarLiveEnded
                // below, so editing that key changes both banners.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoMeetingWebinarLiveEnded.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarEnded);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventStageStreamStoppedInFocusMode.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarFocusEnded);
                // Local sharing start reuses BannerSomeoneStartSharing with the same colored,
                // formatted kParam1 as the remote start entry above.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoLocalParticipantSharingStateStart.ToString())
                    .SetBannerContent(I18NKeys.BannerSomeoneStartSharing)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation);
                // As with unmute, the confirm and automatic start-video host requests share one
                // chain and one text.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventRequestedConfirmToStartVideoByHost.ToString()).AddKey(BeldavoEventName.BeldavoEventRequestAutomaticStartVideoByHost.ToString())
                    .SetBannerContent(I18NKeys.BannerModeratorTurnOnYourVideo);
                // Waiting-room admission and pre-join admission are separate events mapped to
                // separate keys.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventWaitingRoomUserWasAdmitted.ToString())
                    .SetBannerContent(I18NKeys.WaitingRoomAdmitted);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventPrejoinWaitingRoomUserWasAdmitted.ToString())
                    .SetBannerContent(I18NKeys.JoinAfterHost);

                // The whiteboard entries read the sender through the named SenderName key rather
                // than a numbered parameter.
                roomsEventMap.AddKey(CustomUiEvent.CustomUiEventEtherPadOpenNotification.ToString())
                    .SetBannerContent(I18NKeys.WhiteboardOpen)
                    .SetEventParameter(EventParamKey.SenderName.ToString(), SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation);
                // Content is a literal placeholder rather than a localization key, and the Text
                // field is registered with a null formatter.
                roomsEventMap.AddKey(CustomUiEvent.CustomUiEventEtherpadConvertError.ToString())
                    .SetBannerContent("{rcrooms_any}") // Show raw text
                    .SetEventParameter(EventParamKey.Text.ToString(), null);
                roomsEventMap.AddKey(CustomUiEvent.CustomUiEventEtherPadCloseNotification.ToString())
                    .SetBannerContent(I18NKeys.WhiteboardClose)
                    .SetEventParameter(EventParamKey.SenderName.ToString(), SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation);

                // Webinar host unmute and camera requests come from custom events with their own
                // text, separate from the meeting host entries above.
                roomsEventMap.AddKey(CustomEventName.HostOrManageUnmuteMePointNotify.ToString())
                    .SetBannerContent(I18NKeys.WebinarUnmuteByHost);
                roomsEventMap.AddKey(CustomEventName.HostOrManageTurnOnMyVideoPointNotify.ToString())
                    .SetBannerContent(I18NKeys.WebinarTurnOnCameraByHost);
                roomsEventMap.AddKey(CustomEventName.CustomEventNameWebinarLiveEnded.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarEnded);

                // Only kParam2 is registered, through the on/off formatter; the variant below also
                // formats the device name from kParam1.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventNotificationAIPtzFramePreview.ToString())
                    .SetBannerContent(I18NKeys.BannerPtzAutoFramingPreview)
                    .SetEventParameter(kParam2, IFormatProvider.BannerParameterOnOffFormat);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventNotificationAIPtzFramePreviewWithDeviceName.ToString())
                    .SetBannerContent(I18NKeys.BannerPtzAutoFramingPreviewWithDeviceName)
                    .SetEventParameter(kParam1, IFormatProvider.BannerDeviceNameTruncation)
                    .SetEventParameter(kParam2, IFormatProvider.BannerParameterOnOffFormat);
                // The touch-mode, auto-record and super resolution entries below carry no
                // parameters.
                roomsEventMap.AddKey(CustomUiEvent.BannerDisableAutoSwitchToTouchModel.ToString())
                    .SetBannerContent(I18NKeys.BannerDisableAutoSwitchToTouchModel);

                roomsEventMap.AddKey(CustomUiEvent.AutoRecordStart.ToString())
                    .SetBannerContent(I18NKeys.BannerAutoRecording);

                // Both camera preset entries pass kParam1 with a null formatter and no color.
                roomsEventMap.AddKey(CustomUiEvent.CustomUiEventCameraBindWithPreset.ToString())
                    .SetBannerContent(I18NKeys.BannerSetCameraPreset)
                    .SetEventParameter(kParam1, null);
                roomsEventMap.AddKey(CustomUiEvent.CustomUiEventCameraRecallToPreset.ToString())
                    .SetBannerContent(I18NKeys.BannerSwitchCameraPreset)
                    .SetEventParameter(kParam1, null);

                // The four live stream states each have their own key and no parameters.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventLiveStreamOfMeetingHasStarted.ToString())
                    .SetBannerContent(I18NKeys.BannerLiveStreamHasStarted);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventLiveStreamOfMeetingHasPaused.ToString())
                    .SetBannerContent(I18NKeys.BannerliveStreamHasPaused);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventLiveStreamOfMeetingHasContinued.ToString())
                    .SetBannerContent(I18NKeys.BannerLiveStreamHasResumed);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventLiveStreamOfMeetingHasEnded.ToString())
                    .SetBannerContent(I18NKeys.BannerLiveSreamHasEnded);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventRecordingPaused.ToString())
                    .SetBannerContent(I18NKeys.BannerRecordPaused);
                // Auto recording on local share is a custom event distinct from AutoRecordStart
                // above, with its own text.
                roomsEventMap.AddKey(CustomEventName.CustomEventAutoRecordWhenSharingStart.ToString())
                    .SetBannerContent(I18NKeys.BannerLocalSharingAutoRecording);
                // The transcription texts come from selector methods passed as method groups
                // instead of fixed keys.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventNotificationTscStatusChanged.ToString())
                    .SetBannerContent(I18NKeysSelector.GetBannerTranscriptionStarted);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventNotificationTscPaused.ToString())
                    .SetBannerContent(I18NKeysSelector.GetBannerTranscriptionPaused);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventNotificationTscResumed.ToString())
                    .SetBannerContent(I18NKeysSelector.GetBannerTranscriptionResumed);

                // Moderator-driven renames register kParam2 before kParam1, both colored and
                // formatted as user names; the self rename by an unknown party uses kParam1 only.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventRenameModeratorUpdateNameSuccess.ToString())
                    .SetBannerContent(I18NKeys.BannerSelfNameChangedByModerator)
                    .SetEventParameter(kParam2, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventLatetUpdateDisplayNameModeratorSuccess.ToString())
                    .SetBannerContent(I18NKeys.BannerParticipantNameChangedByModerator)
                    .SetEventParameter(kParam2, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation);
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventRenameUserUpdateNameSuccess.ToString())
                    .SetBannerContent(I18NKeys.BannerSelfNameChangedByUnknown)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, IFormatProvider.BannerUserNameDisplayNameTruncation);

                roomsEventMap.AddKey(CustomEventName.SuperResStart.ToString())
                    .SetBannerContent(I18NKeys.BannerSuperRsolutionTurnOn);
                roomsEventMap.AddKey(CustomEventName.SuperResStop.ToString())
                    .SetBannerContent(I18NKeys.BannerSuperRsolutionTurnOff);

                // Both parameters are colored but registered with a null formatter, unlike the
                // name entries.
                roomsEventMap.AddKey(CustomEventName.CustomEventNotifyDeviceInTakerMode.ToString())
                    .SetBannerContent(I18NKeys.BannerNotifyTapShareSwapHDMI)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerTextTextColor, null)
                    .SetEventParameter(kParam2, SolidColorBrushResourceKey.BannerTextTextColor, null);

                // Reactions allowed and no longer allowed are a pair of parameterless custom UI
                // events.
                roomsEventMap.AddKey(CustomUiEvent.ReactionsAllowed.ToString())
                    .SetBannerContent(I18NKeys.BannerReactionsAllowed);
                roomsEventMap.AddKey(CustomUiEvent.ReactionsNoLongerAllowed.ToString())
                    .SetBannerContent(I18NKeys.BannerReactionsNoLongerAllowed);
                // The partition switch text comes from a selector method, like the transcription
                // entries.
                roomsEventMap.AddKey(BeldavoEventName.BeldavoEventMultiPartitionPhysicalRoomSwitch.ToString())
                    .SetBannerContent(I18NKeysSelector.GetAfterPartitionSwitchoverBanner);
            }
            /// <summary>
            /// Every attribute instance shares this one map, which EventMap hands out.
            /// </summary>
            private static readonly RoomsUiEventMap roomsEventMap;
            public override RoomsUiEventMap EventMap => roomsEventMap;
        }
    }
}

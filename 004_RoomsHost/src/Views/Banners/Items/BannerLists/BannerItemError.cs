/*
 * Defines the error-level banner with the BannerIconError icon, plus a large event map that the
 * nested attribute builds once in its static constructor. Each entry links one or more event names
 * to banner content. Event names come from the BeldavoEventName, CustomEventName or CustomUiEvent
 * enums. Content is an I18NKeys member, an I18NKeysSelector member, a lambda over the event
 * parameters, or a literal string. Some entries also register event parameters with a brush, a
 * formatter or bold styling. BannerParameterKey supplies the string parameter names that the
 * countdown and pairing entries depend on.
 */
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.I18N;
using RoomsHost.Event;
using RoomsHost.Utils;
using System;
using System.Text.Json;
using System.Windows.Media;
using RoomsHost.Common.Services;
using RoomsHost.Tracking;
using RoomsHost.Views.Banners.Templates;

namespace RoomsHost.Views.Banners.Items.BannerLists
{
    /// <summary>
    /// Tags the class with the nested attribute, whose EventMap lists every event linked to this
    /// banner.
    /// </summary>
    [BannerItemMatchError]
    public class BannerItemError : BannerItemAbstractIconColorText<BannerItemError, BannerItemTemplateIconColorText>
    {
        /// <summary>
        /// The property is expression-bodied, so the icon resource is looked up on each read.
        /// </summary>
        public override ImageSource SvgImageSource => this.FindBannerResource<ImageSource>("BannerIconError");

        public override BannerLevelEnum Level => BannerLevelEnum.Error;

        public class BannerItemMatchErrorAttribute : BannerItemMatchAttribute
        {
            /// <summary>
            /// The field is static and readonly, so every instance of the attribute shares one map,
            /// which the static constructor fills.
            /// </summary>
            private static readonly RoomsUiEventMap roomsUiEventMap;
            public override RoomsUiEventMap EventMap => roomsUiEventMap;

            /// <summary>
            /// The runtime runs this constructor once, before any static member is first used, so
            /// the map is complete before EventMap can return it.
            /// </summary>
            static BannerItemMatchErrorAttribute()
            {
                roomsUiEventMap = new RoomsUiEventMap();
                // Each key is an enum member name produced by ToString, so renaming a member
                // changes the key string the map holds. Content here is a fixed I18NKeys member.
                roomsUiEventMap.AddKey(BeldavoEventName.ConnectionLost.ToString()).SetBannerContent(I18NKeys.BannerLostNetwork);
                // Chained AddKey calls let both webinar network events share the single
                // SetBannerContent that follows.
                roomsUiEventMap.AddKey(BeldavoEventName.ConnectionLostForWebinar.ToString())
                    .AddKey(BeldavoEventName.InternetNetworkAbnormalityForWebinar.ToString())
                    .SetBannerContent(I18NKeys.BannerSignInLostNetwork);
                roomsUiEventMap.AddKey(BeldavoEventName.NetworkUnavailable.ToString()).SetBannerContent(I18NKeys.BannerNoNetwork);
                // Content comes from I18NKeysSelector rather than a fixed I18NKeys member, as it
                // does for the meeting-full entry below.
                roomsUiEventMap.AddKey(BeldavoEventName.ReconnectingStart.ToString())
                    .SetBannerContent(I18NKeysSelector.BannerActiveCallConnectingAfterError);
                roomsUiEventMap.AddKey(BeldavoEventName.TimeOutForWaitingRoom.ToString()).SetBannerContent(I18NKeys.BannerTimeoutDisconnect);
                roomsUiEventMap.AddKey(BeldavoEventName.MoveToWaitingRoom.ToString()).SetBannerContent(I18NKeys.BannerMoveToWaitingRoom);
                roomsUiEventMap.AddKey(BeldavoEventName.UnableToJoinMeeting.ToString()).SetBannerContent(I18NKeys.BannerUnableConnectMeeting);
                roomsUiEventMap.AddKey(BeldavoEventName.ServiceIssueTemporarilyUnavailable.ToString())
                    .SetBannerContent(I18NKeys.BannerServiceIssueTemporarilyUnavailable);
                roomsUiEventMap.AddKey(BeldavoEventName.ReconnectServiceSuccess.ToString())
                    .SetBannerContent(I18NKeys.BannerReconnectService);
                // The lambda ignores its parameter dictionary d and chooses by meeting type. It
                // passes RoomsApplication.Instance.MeetingId to IsWebinarMeeting and localizes the
                // webinar host text when that returns true, otherwise the general
                // controller-disconnected text. Because the check runs inside the lambda, it uses
                // the meeting id current when the content is produced, not the one present when
                // the map was built.
                roomsUiEventMap.AddKey(BeldavoEventName.ControllerDisconnected.ToString()).SetBannerContent(d =>
                {
                    return CommonServiceCenter.ApplicationService.IsWebinarMeeting(RoomsApplication.Instance.MeetingId) ? I18NKeys.WebinarRoomControllerIsDisconnectOnHost.GetLocalizationString() : I18NKeys.BannerControllerDisconnected.GetLocalizationString();
                });
                // Unmute failures and mute failures get separate texts, both pointing at the
                // network.
                roomsUiEventMap.AddKey(BeldavoEventName.FailedToUnMutePresenter.ToString())
                    .SetBannerContent(I18NKeys.BannerCannotUnmuteCheckNetwork);
                roomsUiEventMap.AddKey(BeldavoEventName.FailedToMutePresenter.ToString())
                   .SetBannerContent(I18NKeys.BannerCannotMuteCheckNetwork);
                roomsUiEventMap.AddKey(BeldavoEventName.CannotUnMuteOrStartVideo.ToString())
                    .SetBannerContent(I18NKeys.BannerCannotUnmuteHostDisabled);

                // Video, share and audio start refusals all share the BannerCannotStartMeeting
                // text.
                roomsUiEventMap.AddKey(BeldavoEventName.CannotStartVideo.ToString())
                    .AddKey(BeldavoEventName.CannotStartShare.ToString())
                    .AddKey(BeldavoEventName.CannotStartAudio.ToString())
                    .SetBannerContent(I18NKeys.BannerCannotStartMeeting);

                // Share and annotation start failures, and the annotation timeout, all show the
                // BannerCannotStartSharing text.
                roomsUiEventMap.AddKey(BeldavoEventName.StartingShareFailed.ToString())
                    .AddKey(BeldavoEventName.StartingAnnotationFailed.ToString())
                    .AddKey(BeldavoEventName.AnnotationTimeout.ToString())
                    .SetBannerContent(I18NKeys.BannerCannotStartSharing);


                roomsUiEventMap.AddKey(BeldavoEventName.MeetingReachConcurrentParticipantLimit.ToString())
                    .SetBannerContent(I18NKeysSelector.BannerMeetingFull);
                roomsUiEventMap.AddKey(BeldavoEventName.CannotCreateMultiMeeting.ToString())
                    .SetBannerContent(I18NKeys.BannerCannotHostMultipleMeetings);
                roomsUiEventMap.AddKey(BeldavoEventName.CannotCreateMultiMeetingFromParticipant.ToString())
                    .SetBannerContent(I18NKeys.BannerCannotHostMultipleMeetingsParticipant);

                // Timeouts are split by situation. There is a general ack timeout, a video-unmute
                // timeout, one presentation timeout shared by present and annotation starts, and a
                // separate text for a share timeout while someone else is sharing.
                roomsUiEventMap.AddKey(BeldavoEventName.AckTimeout.ToString())
                    .SetBannerContent(I18NKeys.BannerTimeout);
                roomsUiEventMap.AddKey(BeldavoEventName.UnmuteVideoTimeout.ToString())
                    .SetBannerContent(I18NKeys.BannerTimeoutInMeeting);
                roomsUiEventMap.AddKey(BeldavoEventName.StartPresentTimeout.ToString())
                    .AddKey(BeldavoEventName.StartAnnotationTimeout.ToString())
                    .SetBannerContent(I18NKeys.BannerTimeoutPresentation);
                roomsUiEventMap.AddKey(BeldavoEventName.ShareTimeoutWhenSomeoneSharing.ToString())
                    .SetBannerContent(I18NKeys.BannerTimeoutPresentationAndSomeoneSharing);

                roomsUiEventMap.AddKey(BeldavoEventName.MeetingLocked.ToString())
                    .SetBannerContent(I18NKeys.BannerMeetingLocked);

                roomsUiEventMap.AddKey(BeldavoEventName.MeetingDurationLimitAlert.ToString())
                    .SetBannerContent(I18NKeys.BannerMeetingDurationLimit);
                roomsUiEventMap.AddKey(BeldavoEventName.ScreenSharingDurationLimitAlert.ToString())
                    .SetBannerContent(I18NKeys.BannerSharingDurationLimit);
                roomsUiEventMap.AddKey(BeldavoEventName.MeetingDurationLimitAlertForParticipant.ToString())
                    .SetBannerContent(I18NKeys.BannerMeetingDurationLimitParticipant);
                roomsUiEventMap.AddKey(BeldavoEventName.SFUNotAvailableError.ToString())
                    .SetBannerContent(I18NKeys.BannerNoSFU);
                roomsUiEventMap.AddKey(BeldavoEventName.SFUsNotAvailableError.ToString())
                    .SetBannerContent(I18NKeys.BannerNoSFUForPresentation);
                // UnknowError and ExternalSharingCaptureError fall back to the same generic text.
                // The member names are used as they stand.
                roomsUiEventMap.AddKey(BeldavoEventName.UnknowError.ToString())
                   .AddKey(BeldavoEventName.ExternalSharingCaptureError.ToString())
                   .SetBannerContent(I18NKeys.BannerUnknowError);
                roomsUiEventMap.AddKey(BeldavoEventName.ScreenShareAckTimeoutFromSFUs.ToString())
                    .SetBannerContent(I18NKeys.BannerUnknowErrorPresentation);

                // The can-extend and plain auto-stop entries differ only in their text key. Both
                // register kParam1 through BeldavoEventTimeFormat.
                roomsUiEventMap.AddKey(BeldavoEventName.MeetingWillAutoStopInMinutes_CanExtend.ToString())
                    .SetBannerContent(I18NKeys.BannerAutoStopCanExtend)
                    .SetEventParameter(kParam1, IFormatProvider.BeldavoEventTimeFormat);
                roomsUiEventMap.AddKey(BeldavoEventName.MeetingWillAutoStopInMinutes.ToString())
                    .SetBannerContent(I18NKeys.BannerAutoStop)
                    .SetEventParameter(kParam1, IFormatProvider.BeldavoEventTimeFormat);
                roomsUiEventMap.AddKey(BeldavoEventName.MeetingEnded.ToString())
                    .SetBannerContent(I18NKeys.BannerMeetingCanceled);

                // The two restricted variants are registered as separate entries but show the same
                // BannerMeetingRestricted text.
                roomsUiEventMap.AddKey(BeldavoEventName.MeetingRestricted_BlockAll.ToString())
                    .SetBannerContent(I18NKeys.BannerMeetingRestricted);
                roomsUiEventMap.AddKey(BeldavoEventName.MeetingRestricted.ToString())
                    .SetBannerContent(I18NKeys.BannerMeetingRestricted);
                // kParam1 is registered with null as its second argument, where other entries pass
                // a brush or a formatter.
                roomsUiEventMap.AddKey(BeldavoEventName.UpgradeProcessFailed.ToString())
                    .SetBannerContent(I18NKeys.BannerUpgradeFaild)
                    .SetEventParameter(kParam1, null);
                // Camera, microphone and speaker absence each have their own text, and
                // AudioSpeakerCameraUnavailable has a combined one.
                roomsUiEventMap.AddKey(BeldavoEventName.CameraUnavailable.ToString())
                    .SetBannerContent(I18NKeys.BannerNoCameraConnected);
                roomsUiEventMap.AddKey(BeldavoEventName.AudioDeviceUnavailable.ToString())
                    .SetBannerContent(I18NKeys.BannerNoMicConnected);
                roomsUiEventMap.AddKey(BeldavoEventName.SpeakerUnavailable.ToString())
                    .SetBannerContent(I18NKeys.BannerNoSpeakerConnected);
                roomsUiEventMap.AddKey(BeldavoEventName.AudioSpeakerCameraUnavailable.ToString())
                    .SetBannerContent(I18NKeys.BannerNoMicSpeakerCameraConnected);
                // The calendar parameter goes through BannerCalendarUnavalibleFormat, the same
                // formatter the CalendarERROR entry uses below.
                roomsUiEventMap.AddKey(BeldavoEventName.CalendarUnavalible.ToString())
                    .SetBannerContent(I18NKeys.CalendarUnavalible)
                    .SetEventParameter(kParam1, IFormatProvider.BannerCalendarUnavalibleFormat);
                // Eight sign-in failure events share BannerSignInUnknowError. The blank line
                // inside the chain does not end it, because the chain continues until the
                // semicolon after SetBannerContent.
                roomsUiEventMap.AddKey(BeldavoEventName.SignInInternalError.ToString())
                    .AddKey(BeldavoEventName.SignInFailedDueToNotJoinWfwOnRCC.ToString())
                    .AddKey(BeldavoEventName.LoginProhibit.ToString())
                    .AddKey(BeldavoEventName.LoginOtherFailed.ToString())
                    .AddKey(BeldavoEventName.AuthenticationDataInvalid.ToString())
                    .AddKey(BeldavoEventName.SignInForbid.ToString())
                    .AddKey(BeldavoEventName.SignInNetworkAbnormality.ToString())
                    .AddKey(BeldavoEventName.SignInSessionInfoDeleted.ToString())

                    .SetBannerContent(I18NKeys.BannerSignInUnknowError);
                // Credential, locked-account and deleted-room sign-in failures each get a
                // dedicated text instead of the generic one above.
                roomsUiEventMap.AddKey(BeldavoEventName.AccountInformationError.ToString())
                    .SetBannerContent(I18NKeys.BannerInvalidCredentials);
                roomsUiEventMap.AddKey(BeldavoEventName.SignInLockedAccount.ToString())
                    .SetBannerContent(I18NKeys.SignInErrorAccountLockedMessage);
                roomsUiEventMap.AddKey(BeldavoEventName.SignInRoomDeleted.ToString())
                    .SetBannerContent(I18NKeys.SelectRoomCannotSelectMessageDeleted);


                // Encryption connection timeouts and client-version problems get separate texts.
                roomsUiEventMap.AddKey(BeldavoEventName.E2EEConnectTimeout.ToString())
                    .SetBannerContent(I18NKeys.BannerE2EEDisconnect);
                roomsUiEventMap.AddKey(BeldavoEventName.JoinE2EEClientUsageError.ToString())
                    .SetBannerContent(I18NKeys.BannerE2eeNeedUpgrade);
                // Breakout failures are split into entering a breakout room and returning to the
                // main meeting.
                roomsUiEventMap.AddKey(BeldavoEventName.CannotJoinBreakoutRoom.ToString())
                    .SetBannerContent(I18NKeys.BannerBreakoutRoomFailsToEnterBR);
                roomsUiEventMap.AddKey(BeldavoEventName.MoveToMainMeeting.ToString())
                    .SetBannerContent(I18NKeys.BannerBreakoutRoomFailsToReturnMR);

                roomsUiEventMap.AddKey(BeldavoEventName.PairSignInConnectionLost_Retry.ToString())
                    .SetBannerContent(I18NKeys.BannerPairSignInConnectionLost);
                // Uses the custom event enum, distinct from the BeldavoEventName retry key above,
                // so the two lost-connection banners can differ.
                roomsUiEventMap.AddKey(CustomEventName.PairSignInConnectionLost.ToString())
                    .SetBannerContent(I18NKeys.BannerPairSignInConnectionLostForTouchRooms);
                // This is a separate text for a pair sign-in that lacks its pairing code.
                roomsUiEventMap.AddKey(BeldavoEventName.PairSignInMissingParameter.ToString())
                    .SetBannerContent(I18NKeys.BannerPairSignInNoPairCode);
                roomsUiEventMap.AddKey(BeldavoEventName.PubnubServiceUnavailable.ToString())
                    .SetBannerContent(I18NKeys.RoomsControllerPubnubServiceUnavailable);

                roomsUiEventMap.AddKey(BeldavoEventName.JoinSipTlsError.ToString())
                    .SetBannerContent(I18NKeys.JoinSipTlsError);
                roomsUiEventMap.AddKey(BeldavoEventName.RtmpDetectedNoInputAudioDelay.ToString())
                    .SetBannerContent(I18NKeys.BannerAudioInputOutputInconsistent);
                roomsUiEventMap.AddKey(BeldavoEventName.InvalidConMeetingId.ToString())
                    .SetBannerContent(I18NKeys.BannerMeetingIDNotValid);
                // The StreamsHtml events, from here through the stream-offline and not-audience
                // entries, each map to their own webinar stream text.
                roomsUiEventMap.AddKey(BeldavoEventName.StreamsHtmlInvalidNetwork.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarNetworkError);
                roomsUiEventMap.AddKey(BeldavoEventName.StreamsHtmlStreamFailed.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarStreamError);
                roomsUiEventMap.AddKey(BeldavoEventName.StreamsHtmlStreamFailedOverTime.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarLongTimeStreamError);
                roomsUiEventMap.AddKey(BeldavoEventName.StreamsHtmlOffLine.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarOffline);
                roomsUiEventMap.AddKey(BeldavoEventName.StreamsHtmlNotAudience.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarNotAudienceError);
                roomsUiEventMap.AddKey(BeldavoEventName.StopEvent.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarUnexpectedBreakError);
                roomsUiEventMap.AddKey(BeldavoEventName.HDMIStartSharingTimeout.ToString())
                    .SetBannerContent(I18NKeys.HDMIStartSharingTimeout);                
                // Content here is a literal string rather than an I18NKeys member. Its only
                // parameter is named by EventParamKey.kParam1.ToString(), where the other entries
                // pass kParam1 directly.
                roomsUiEventMap.AddKey(CustomUiEvent.RenroriaErrBasedOnEvent.ToString())
                    .SetBannerContent("{syrevel_any}")
                    .SetEventParameter(EventParamKey.kParam1.ToString());
                // The whiteboard and network-message entries are keyed by the CustomUiEvent enum,
                // not by BeldavoEventName.
                roomsUiEventMap.AddKey(CustomUiEvent.OpenWhiteboardFailed.ToString())
                   .SetBannerContent(I18NKeys.WhiteboardOpenFailed);
                roomsUiEventMap.AddKey(CustomUiEvent.NetworkDisconnectedMessage.ToString())
                   .SetBannerContent(I18NKeys.NetworkDisconnectedMessage);
                roomsUiEventMap.AddKey(CustomUiEvent.WhiteboardMonitorOverTwo.ToString())
                    .SetBannerContent(I18NKeys.WhiteboardMonitorOverTwo);
                // These webinar join failures cover unknown reasons, invalid links and unexpected
                // closure from the server side.
                roomsUiEventMap.AddKey(BeldavoEventName.JoinUnknownReason.ToString())
                    .SetBannerContent(I18NKeys.WebinarCanNotJoin);
                roomsUiEventMap.AddKey(BeldavoEventName.JoinFailInvalidWebinarLink.ToString())
                    .SetBannerContent(I18NKeys.WebinarInvalidUrl);
                roomsUiEventMap.AddKey(BeldavoEventName.UnexpectedMeetingCloseFromBE.ToString())
                    .SetBannerContent(I18NKeys.WebinarUnexpectedBreakFromBE);
                roomsUiEventMap.AddKey(CustomUiEvent.WhatsNewError.ToString())
                    .SetBannerContent(I18NKeys.WhatsNewError);
                // AuthenticationLimitedMode uses a CustomEventName key, while the auto-reconnect
                // entries after it use BeldavoEventName keys.
                roomsUiEventMap.AddKey(CustomEventName.AuthenticationLimitedMode.ToString())
                    .SetBannerContent(I18NKeys.BannerCPRLimited5Min);
                roomsUiEventMap.AddKey(BeldavoEventName.AutoReconnectLimitedMode.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarAutoRejoinStart);
                roomsUiEventMap.AddKey(BeldavoEventName.AutoReconnectFailed.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarAutoRejoinFailed);

                roomsUiEventMap.AddKey(CustomEventName.RestrictedAttendeeJoinWebinar500.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarAttendeeRestricted500);
                roomsUiEventMap.AddKey(CustomEventName.CannotEnterWaitingRoomWebinarUnknown.ToString())
                    .SetBannerContent(I18NKeys.BannerWebinarAttendeeWebinarWaitingUnknown);
                // A local sign-out and a sign-out from another device get different texts.
                roomsUiEventMap.AddKey(BeldavoEventName.SignOut.ToString())
                    .SetBannerContent(I18NKeys.BannerSignedOutFromRoom);
                roomsUiEventMap.AddKey(BeldavoEventName.SignOutOnOtherDevice.ToString())
                    .SetBannerContent(I18NKeys.BannerSignedOutByAnotherDevice);
                // ErrorCode registers kParam1 with no brush or formatter, so only the parameter
                // name is given.
                roomsUiEventMap.AddKey(CustomEventName.ErrorCode.ToString())
                    .SetBannerContent(I18NKeys.BannerDigitalSignageError)
                    .SetEventParameter(kParam1);
                roomsUiEventMap.AddKey(BeldavoEventName.ForceUpgradeRejected.ToString())
                .SetBannerContent(I18NKeys.BannerHostControlForceUpgradeBlock);
                roomsUiEventMap.AddKey(CustomEventName.UpgradeFailed.ToString())
                    .SetBannerContent(I18NKeys.UpgradeFailMessage);
                // The content lambda chooses between singular and plural countdown text. The
                // leftTime parameter is drawn in the ProtonTextEmphasisColor brush.
                roomsUiEventMap.AddKey(CustomEventName.BreakoutMeetingLeftTime.ToString())
                    .SetBannerContent(d =>
                    {
                        // The null and ContainsKey checks come first, and && stops evaluation
                        // early, so the indexer is read only when leftTime is present. The
                        // singular key is used only when that value is exactly "1" or "0". For
                        // example, "1" gives BannerBreakoutRoomCountdownTimerSecond, while "30",
                        // "01", a null d or an absent key give
                        // BannerBreakoutRoomCountdownTimerSeconds, because the test is an exact
                        // string comparison.
                        return (d != null && d.ContainsKey(BannerParameterKey.BR_COUNTDOWN_PARAMETER_KEY) &&
                            (d[BannerParameterKey.BR_COUNTDOWN_PARAMETER_KEY] == "1" ||
                            d[BannerParameterKey.BR_COUNTDOWN_PARAMETER_KEY] == "0")) ? I18NKeys.BannerBreakoutRoomCountdownTimerSecond : I18NKeys.BannerBreakoutRoomCountdownTimerSeconds;
                    })
                    .SetEventParameter(BannerParameterKey.BR_COUNTDOWN_PARAMETER_KEY, SolidColorBrushResourceKey.ProtonTextEmphasisColor);
                // The pairing code is registered under PAIRING_CODE_PARAMETER_KEY with
                // SetEventParameterBold. This is the only entry here that styles its parameter in
                // bold as well as with the accent brush.
                roomsUiEventMap.AddKey(CustomEventName.PairCode.ToString())
                    .SetBannerContent(I18NKeys.BannerEnterPairingCode)
                    .SetEventParameterBold(BannerParameterKey.PAIRING_CODE_PARAMETER_KEY, SolidColorBrushResourceKey.AccentSolidColorBrush);
                roomsUiEventMap.AddKey(BeldavoEventName.ScreenCaptureFailed.ToString())
                    .SetBannerContent(I18NKeys.CameraCaptureFailed);
                roomsUiEventMap.AddKey(CustomEventName.ExternalVideoError.ToString())
                                    .SetBannerContent(I18NKeys.CameraNotResponding);
                // The rejected user's name goes through BannerUserNameDisplayNameTruncation
                // without a brush. The sharing-paused entry below uses the same formatter and adds
                // the accent brush.
                roomsUiEventMap.AddKey(BeldavoEventName.JoinNonRccReject.ToString())
                    .SetBannerContent(I18NKeys.JoinNonBeldavoMeetingError)
                    .SetEventParameter(kParam1, IFormatProvider.BannerUserNameDisplayNameTruncation);

                roomsUiEventMap.AddKey(BeldavoEventName.SharingPausedDueToPresenterNetworkDisconnected.ToString())
                    .SetBannerContent(I18NKeys.BannerSharingPausedDueToPresenterNetworkDisconnectedAsViewer)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.AccentSolidColorBrush, IFormatProvider.BannerUserNameDisplayNameTruncation);

                // SIP invite timeouts and business-grade rejections get their own texts.
                roomsUiEventMap.AddKey(CustomEventName.SipInviteTimeout.ToString())
                    .SetBannerContent(I18NKeys.SipJoinTimeout);

                roomsUiEventMap.AddKey(CustomEventName.SipRejecteBusinessGrade.ToString())
                    .SetBannerContent(I18NKeys.BannerSipGoogleMeetReject);

                // The calendar error with a known cause takes kParam1 through the calendar
                // formatter, while the not-connected variant takes no parameter.
                roomsUiEventMap.AddKey(CustomEventName.CalendarERROR.ToString())
                    .SetBannerContent(I18NKeys.BannerCalendarErrKnownIssue)
                    .SetEventParameter(kParam1, IFormatProvider.BannerCalendarUnavalibleFormat);
                roomsUiEventMap.AddKey(CustomEventName.CalendarERRNotConnected.ToString())
                    .SetBannerContent(I18NKeys.BannerCalendarErrNotConnected);

                // The caller name is drawn in the accent brush and truncated with the user-name
                // formatter.
                roomsUiEventMap.AddKey(BeldavoEventName.MissingInviteVideoCall.ToString())
                    .SetBannerContent(I18NKeys.BannerMissingInviteVideoCall)
                    .SetEventParameter(kParam1, SolidColorBrushResourceKey.AccentSolidColorBrush, IFormatProvider.BannerUserNameDisplayNameTruncation);
                // This is the last entry; after it the map is complete and EventMap returns it
                // unchanged.
                roomsUiEventMap.AddKey(CustomEventName.CannotSwitchRCMWebinar.ToString())
                    .SetBannerContent(I18NKeys.BannerNotSupportRCM);
            }
        }
    }

    /// <summary>
    /// Holds the parameter-name constants shared by the map entries above. A producer must put
    /// these exact strings into the event parameters for the countdown lambda and the bold pairing
    /// parameter to find their values.
    /// </summary>
    public class BannerParameterKey
    {
        /// <summary>
        /// The countdown lambda reads this name, and the countdown entry registers it as the
        /// colored parameter.
        /// </summary>
        public const string BR_COUNTDOWN_PARAMETER_KEY = "leftTime";
        /// <summary>
        /// The pair-code entry registers this name as its bold parameter.
        /// </summary>
        public const string PAIRING_CODE_PARAMETER_KEY = "PairCode";
    }
}

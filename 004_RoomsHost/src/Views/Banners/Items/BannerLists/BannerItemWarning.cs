/*
 * Defines the warning-level banner item: an icon from the banner resources, a fixed Warning level,
 * and a nested match attribute with an event map. The map ties each event-name string that raises
 * a warning banner to an I18N content key. For some events it also sets how named parameters are
 * highlighted, bolded, truncated or formatted. The attribute's static constructor fills the map
 * once, before EventMap is first read. Every attribute instance returns that same map object.
 */
using System.Windows.Media;
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Views.Banners.Templates;

namespace RoomsHost.Views.Banners.Items.BannerLists;

/// <summary>
/// Tags the class with the nested match attribute below, whose EventMap holds the event names this
/// item is configured for.
/// </summary>
[BannerItemMatchWarning]
public class BannerItemWarning :
    BannerItemAbstractIconColorText<BannerItemWarning, BannerItemTemplateIconColorText>
{
    /// <summary>
    /// Expression-bodied, so the resource is looked up by key on every read rather than cached.
    /// </summary>
    public override ImageSource SvgImageSource => FindBannerResource<ImageSource>("BannerIconWarning");

    /// <summary>
    /// Fixed at Warning for every instance, whichever event raised the banner.
    /// </summary>
    public override BannerLevelEnum Level => BannerLevelEnum.Warning;

    /// <summary>
    /// Overrides only EventMap from BannerItemMatchAttribute, returning the one static map filled
    /// in its static constructor.
    /// </summary>
    public class BannerItemMatchWarningAttribute : BannerItemMatchAttribute
    {
        /// <summary>
        /// Static and readonly, so one map object serves every attribute instance; in this code
        /// entries are added to it only in the static constructor.
        /// </summary>
        private static readonly RoomsUiEventMap roomsEventMap = new RoomsUiEventMap();

        public override RoomsUiEventMap EventMap => roomsEventMap;

        /// <summary>
        /// Runs once, before the first instance is created or a static member is used, so EventMap
        /// is never read before the map is filled. Each statement starts a chain with AddKey on an
        /// event-name string. SetBannerContent then gives the I18N key for the text. Optional
        /// parameter calls name a parameter with its brush key and format provider.
        /// </summary>
        static BannerItemMatchWarningAttribute()
        {
            roomsEventMap.AddKey(BeldavoEventName.HostHasMoveYouToWaitingRoom.ToString()).
                SetBannerContent(I18NKeys.BannerHostHasMoveYouToWaitingRoom);

            roomsEventMap.AddKey(BeldavoEventName.AudioDeviceDisconnect.ToString()).
                SetBannerContent(I18NKeys.BannerYourAudioIsDisconnected);
            // Two event names are added in one chain ahead of a single SetBannerContent call, so
            // both are configured by the same chain.
            roomsEventMap.AddKey(BeldavoEventName.AudioMutedByHostAdmin.ToString()).
                AddKey(BeldavoEventName.WaitingUnMuteByHostAdmin.ToString()).
                SetBannerContent(I18NKeys.BannerYouWereMuted);

            roomsEventMap.AddKey(BeldavoEventName.VideoMutedByHostAdmin.ToString()).
                SetBannerContent(I18NKeys.BannerVideoDisabled);

            roomsEventMap.AddKey(BeldavoEventName.VideoModeratorOffline.ToString()).
                SetBannerContent(I18NKeys.BannerYourModeratorWasRevoked);

            roomsEventMap.AddKey(BeldavoEventName.VideoModeratorOnline.ToString()).
                SetBannerContent(I18NKeys.BannerModeratorTurnOffYourVideo);
            roomsEventMap.AddKey(BeldavoEventName.ScreenSharingEnded.ToString()).
                SetBannerContent(I18NKeys.BannerScreenSharingEnded);
            roomsEventMap.AddKey(BeldavoEventName.ScreenSharingPausedDeviceChanged.ToString()).
                SetBannerContent(I18NKeys.BannerScreenSharingPaused);

            // Same two-key pattern: both disconnect causes go through one chain and one content
            // key.
            roomsEventMap.AddKey(BeldavoEventName.DisconnectByAdminBreakOut.ToString()).
                AddKey(BeldavoEventName.DisconnectByVideoDeviceRoutedToBackAudio.ToString()).
                SetBannerContent(I18NKeys.BannerModeratorDisconnectedYou);

            // BannerRoomsVideoIsDisbaled is also used by CustomEventName.ShareVideoDeviceOccupy
            // further down. The two are set in separate chains, so editing one entry leaves the
            // other unchanged.
            roomsEventMap.AddKey(BeldavoEventName.VideoDeviceOccupy.ToString()).
                SetBannerContent(I18NKeys.BannerRoomsVideoIsDisbaled);
            roomsEventMap.AddKey(BeldavoEventName.VideoDeviceNoData.ToString()).
                SetBannerContent(I18NKeys.BannerRoomsVideoIsTurnedOff);
            // This entry and the next point different event names at the same restricted-sharing
            // key through separate chains, unlike the shared-chain entries above.
            roomsEventMap.AddKey(BeldavoEventName.ScreenSharingNotSupport.ToString()).
                SetBannerContent(I18NKeys.BannerScreenSharingRestricted);
            roomsEventMap.AddKey(BeldavoEventName.CloudGatewayNotSupportScreenSharingUseLine.ToString()).
                SetBannerContent(I18NKeys.BannerScreenSharingRestricted);


            roomsEventMap.AddKey(BeldavoEventName.BluetoothDeviceChangedOff.ToString()).
                SetBannerContent(I18NKeys.BannerBluetoothTurnOff);


            // The two forced room-mode requests get different tips. The free-sharing variant added
            // later reuses the separate-request tip in its own chain.
            roomsEventMap.AddKey(BeldavoEventName.RoomModeChangedFroceSeparateRequest.ToString()).
                SetBannerContent(I18NKeys.WebinarOnlyHostCanSeeEachOtherTip);
            roomsEventMap.AddKey(BeldavoEventName.RoomModeChangedFroceGatherRequest.ToString()).
                SetBannerContent(I18NKeys.WebinarDebriefPrivatelyTip);

            // kParam1 is drawn with the highlight brush and cut with the user-name truncation
            // provider. The incoming-call entries below follow this shape, except the auto-accept
            // entry, where kParam2 is the truncated name and kParam1 takes the event time format.
            roomsEventMap.AddKey(BeldavoEventName.IncomingPhoneCallDND.ToString()).
                SetBannerContent(I18NKeys.BannerIncomingPhoneCallDND).
                SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerForegroundHighlight, IFormatProvider.BannerUserNameDisplayNameTruncation);

            roomsEventMap.AddKey(BeldavoEventName.ActivecallCloudRecordingStartedConsent.ToString()).
                SetBannerContent(I18NKeys.BannerActivecallRecordingConsent);

            roomsEventMap.AddKey(BeldavoEventName.RoomModeChangedFroceSeparateRequestFreeSharing.ToString()).
                SetBannerContent(I18NKeys.WebinarOnlyHostCanSeeEachOtherTip);

            // From here the map also takes keys from CustomEventName, and later CustomUiEvent. All
            // are stored as their ToString text in the same map as the BeldavoEventName keys.
            roomsEventMap.AddKey(CustomEventName.HostMutedByHostAdmin.ToString()).
                SetBannerContent(I18NKeys.BannerHostMutedYou);

            roomsEventMap.AddKey(CustomEventName.HostVideoMutedByHostAdmin.ToString()).
                SetBannerContent(I18NKeys.BannerHostTurnedOffYourCamera);

            roomsEventMap.AddKey(CustomEventName.ConnectWithWebinar.ToString()).
                SetBannerContent(I18NKeys.WebinarPanelistIsEjectedTip);

            roomsEventMap.AddKey(CustomEventName.ShareVideoDeviceOccupy.ToString()).
                SetBannerContent(I18NKeys.BannerRoomsVideoIsDisbaled);

            //COnnectWithWebinarPrepare
            roomsEventMap.AddKey(CustomEventName.ConnectWithWebinarPrepare.ToString()).
                SetBannerContent(I18NKeys.WebinarIncomingInvitationDND).
                SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerForegroundHighlight, IFormatProvider.BannerUserNameDisplayNameTruncation);

            //Video Call Window 呼叫
            roomsEventMap.AddKey(BeldavoEventName.VideoCallWindowCall.ToString()).
                SetBannerContent(I18NKeys.BannerComesAnIncomingVideoCall).
                SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerForegroundHighlight, IFormatProvider.BannerUserNameDisplayNameTruncation);

            //Video Call Window  Auto Accept
            roomsEventMap.AddKey(BeldavoEventName.VideoCallWindowAutoAccept.ToString()).
                SetBannerContent(I18NKeys.BannerComesAnIncomingVideoCallWithAutoAccept).
                SetEventParameter(kParam2, SolidColorBrushResourceKey.BannerForegroundHighlight, IFormatProvider.BannerUserNameDisplayNameTruncation).
                SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerForegroundHighlight, IFormatProvider.BeldavoEventTimeFormat);

            //Video Call Window  Auto Ignore
            roomsEventMap.AddKey(BeldavoEventName.VideoCallWindowAutoIgnore.ToString()).
                SetBannerContent(I18NKeys.BannerComesAnIncomingVideoCallWithAutoIgnore).
                SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerForegroundHighlight, IFormatProvider.BannerUserNameDisplayNameTruncation);

            // Each CustomUiEvent entry in this map sets content only, with no parameters.
            roomsEventMap.AddKey(CustomUiEvent.NotifyRoomsIsOutOfDate.ToString()).
                    SetBannerContent(I18NKeys.ControllerShoudUpdate);

            roomsEventMap.AddKey(CustomUiEvent.NeedUseTouchRooms.ToString()).
                    SetBannerContent(I18NKeys.BannerFeatureCompatibleForTouchRooms);

            roomsEventMap.AddKey(CustomUiEvent.RemoteControllerOldVersion.ToString()).
                    SetBannerContent(I18NKeys.BannerCtrollerCompatibleForTouchRooms);

            // The echo entries name their parameters with literal strings such as
            // firstEchoParticipantName instead of kParam constants, and truncate with the
            // echo-specific provider.
            roomsEventMap.AddKey(BeldavoEventName.EchoSingleLeaker.ToString()).
                SetBannerContent(I18NKeys.BannerEchoSingleLeaker).
                SetEventParameter("firstEchoParticipantName", SolidColorBrushResourceKey.BannerForegroundHighlight, IFormatProvider.BannerEchoUserNameTruncation).
                SetEventParameter("firstEchoParticipantName", SolidColorBrushResourceKey.BannerForegroundHighlight, IFormatProvider.BannerEchoUserNameTruncation);
            // The participant count is highlighted but has no format provider. The webinar
            // duration entry after it is the only parameter here with a format provider and no
            // brush.
            roomsEventMap.AddKey(BeldavoEventName.EchoMultipleLeakers.ToString()).
                SetBannerContent(I18NKeys.BannerEchoMultipleLeakers).
                SetEventParameter("firstEchoParticipantName", SolidColorBrushResourceKey.BannerForegroundHighlight, IFormatProvider.BannerEchoUserNameTruncation).
                SetEventParameter("uiShowEchoParticipantsNum", SolidColorBrushResourceKey.BannerForegroundHighlight);

            // Webinar
            roomsEventMap.AddKey(BeldavoEventName.WebinarLiveSessionMaxDuration.ToString()).
                SetBannerContent(I18NKeys.BannerWebinarMaximumDurationWarning).
                SetEventParameter(kParam1, IFormatProvider.BannerWebinarMaxLiveSessionDurationFormat);
            // 本地开启录制(Local)
            roomsEventMap.AddKey(CustomUiEvent.LocalRecordingStarted.ToString()).
                SetBannerContent(I18NKeys.BannerLocalSharinglRecordingConsent);

            // The echo-warning entry after this takes its content from I18NKeysSelector rather
            // than I18NKeys and sets no parameters. The force-upgrade entry sets kParam1 through
            // SetEventParameterBold with the bold highlight brush.
            roomsEventMap.AddKey(BeldavoEventName.CastHasStart.ToString()).
                SetBannerContent(I18NKeys.HDMINotifyAudioShare);

            // Echo Single or Echo Multiple
            roomsEventMap.AddKey(CustomEventName.UiShowEchoWarning.ToString()).
                SetBannerContent(I18NKeysSelector.BannerEchoLeak);

            // Host's Force Upgrade (countdown part should be bold and highlighted)
            roomsEventMap.AddKey(BeldavoEventName.UpgradeWaitingTimeChanged.ToString()).
                SetBannerContent(I18NKeys.BannerHostControlForceUpgradeCountdown).SetEventParameterBold(kParam1, SolidColorBrushResourceKey.BannerForegroundHighlightBold);

            // Digital Signage
            roomsEventMap.AddKey(CustomEventName.DSUrlEmpty.ToString()).
                SetBannerContent(I18NKeys.BannerDigitalSignageUrlEmpty);

            // Pauses blamed on the network are split further in the network-alert group below, by
            // whose network is at fault and by role.
            roomsEventMap.AddKey(BeldavoEventName.SharingPausedPoorNetwork.ToString()).
                SetBannerContent(I18NKeys.SharingIsPausedWithPoorNetwork);


            // Device Abnormal
            // COMAudioDeviceMissed
            roomsEventMap.AddKey(BeldavoEventName.AudioDeviceMissingNotConnected.ToString()).
                SetBannerContent(I18NKeys.BannerNoSoundFromDevice);
            // COMMicDamaged
            roomsEventMap.AddKey(BeldavoEventName.AdmicExceptionInMeeting.ToString()).
                SetBannerContent(I18NKeys.BannerMicNotWorkingProperly);
            // COMSpeakerDamaged
            roomsEventMap.AddKey(BeldavoEventName.SpeakerExceptionInMeeting.ToString()).
                SetBannerContent(I18NKeys.BannerSpeakerNotWorkingProperly);
            // COMMicAndSpeakerDamaged
            roomsEventMap.AddKey(BeldavoEventName.AdmicSpeakerExceptionInMeeting.ToString()).
                SetBannerContent(I18NKeys.BannerMicAndSpeakerNotWorkingProperly);
            // when auto enter touch rooms
            roomsEventMap.AddKey(CustomUiEvent.AutoEnterTouchRoomsMode.ToString()).
                SetBannerContent(I18NKeys.BannerSwitchToTouchMode);


            //network issue
            ////////////////// Network Alert ////////////////////
            roomsEventMap.AddKey(BeldavoEventName.SharingPausedLocalNetworkIssueAsViewer.ToString()).
                SetBannerContent(I18NKeys.BannerSharingPausedDueToLocalNetworkIssueAsViewer);
            // Only the cases that blame another participant's network set kParam1, the highlighted
            // truncated name: this presenter case and remote scenarios 3 to 5. Cases about the
            // local network carry no parameter.
            roomsEventMap.AddKey(BeldavoEventName.SharingPausedPresenterNetworkIssueAsViewer.ToString()).
                SetBannerContent(I18NKeys.BannerSharingPausedDueToPresenterNetworkIssueAsViewer).
                SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerForegroundHighlight, IFormatProvider.BannerUserNameDisplayNameTruncation);
            roomsEventMap.AddKey(BeldavoEventName.SharingPausedLocalNetworkIssueAsPresenter.ToString()).
                SetBannerContent(I18NKeys.BannerSharingPausedDueToLocalNetworkIssueAsPresenter);
            roomsEventMap.AddKey(BeldavoEventName.VideoNetworkIssueAsRemote.ToString()).
                SetBannerContent(I18NKeys.BannerNetworkAlertScenario1_StreamIssueDueToLocalNetworkPoor);
            roomsEventMap.AddKey(BeldavoEventName.VideoNetworkIssueAsRemoteMulti.ToString()).
                SetBannerContent(I18NKeys.BannerNetworkAlertScenario2_StreamIssueDueToLocalNetworkPoorMulti);
            // Scenarios 3 to 5 differ by the remote participant's state (video off, video on,
            // disconnected) but format the name the same way.
            roomsEventMap.AddKey(BeldavoEventName.VideoNetworkIssueAsRemoteWithPartipantVideoOff.ToString()).
                SetBannerContent(I18NKeys.BannerNetworkAlertScenario3_StreamIssueDueToRemoteNetworkPoorVideoOff).
                SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerForegroundHighlight, IFormatProvider.BannerUserNameDisplayNameTruncation);
            roomsEventMap.AddKey(BeldavoEventName.VideoNetworkIssueAsRemoteWithPartipantVideoOn.ToString()).
                SetBannerContent(I18NKeys.BannerNetworkAlertScenario4_StreamIssueDueToRemoteNetworkPoorVideoOn).
                SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerForegroundHighlight, IFormatProvider.BannerUserNameDisplayNameTruncation);
            roomsEventMap.AddKey(BeldavoEventName.VideoNetworkIssueAsRemoteWithPartipantDisconnected.ToString()).
                SetBannerContent(I18NKeys.BannerNetworkAlertScenario5_StreamIssueDueToRemoteNetworkDisconnected).
                SetEventParameter(kParam1, SolidColorBrushResourceKey.BannerForegroundHighlight, IFormatProvider.BannerUserNameDisplayNameTruncation);
            // Scenarios 6 to 8 cover the local network while receiving or sending and set content
            // only.
            roomsEventMap.AddKey(BeldavoEventName.VideoNetworkIssueAsViewerWithPartipantVideoOff.ToString()).
                SetBannerContent(I18NKeys.BannerNetworkAlertScenario6_ReceiveOutgoingStreamIssueDueToLocalNetworkPoorVideoOff);
            roomsEventMap.AddKey(BeldavoEventName.VideoNetworkIssueAsViewerWithPartipantVideoOn.ToString()).
                SetBannerContent(I18NKeys.BannerNetworkAlertScenario7_ReceiveOutgoingStreamIssueDueToLocalNetworkPoorVideoOn);
            roomsEventMap.AddKey(BeldavoEventName.VideoNetworkIssueAsViewerWithPartipantParticipantMyself.ToString()).
                SetBannerContent(I18NKeys.BannerNetworkAlertScenario8_OutgoingVideoIssueDueToLocalNetworkPoor);
            // Webinar
            roomsEventMap.AddKey(CustomEventName.ShowBannerWebinarAttendeeWebinarPoorNetwork.ToString()).
                SetBannerContent(I18NKeys.BannerHostWebinarAttendeeWebinarPoorNetwork);
            // LiveChannel -> ALERT_DISCONNECTED_IN_MEETING
            roomsEventMap.AddKey(CustomEventName.ShowBannerLcAlertDisconnectedInMeeting.ToString()).
                SetBannerContent(I18NKeys.BannerHostLcAlertDisconnectedInMeeting);
            // LiveChannel -> ALERT_DISCONNECTED_OUT_OF_MEETING
            roomsEventMap.AddKey(CustomEventName.ShowBannerLcAlertDisconnectedOutOfMeeting.ToString()).
                SetBannerContent(I18NKeys.BannerHostLcAlertDisconnectedOutOfMeeting);
            // StreamAudio -> AudioRecordingDeviceCanNotWork
            roomsEventMap.AddKey(BeldavoEventName.AudioRecordingDeviceCanNotWork.ToString()).
                SetBannerContent(I18NKeys.BannerAudioRecordingDeviceCanNotWork);
            // StreamAudio -> AudioPlayoutDeviceCanNotWork
            roomsEventMap.AddKey(BeldavoEventName.AudioPlayoutDeviceCanNotWork.ToString()).
                SetBannerContent(I18NKeys.BannerAudioPlayoutDeviceCanNotWork);

            // The reservation entry after this one pairs a bold, formatted kParam1 with a bold
            // function parameter. Because a lambda is passed, GetLocalizationString runs whenever
            // the map invokes it, not once while this constructor runs. The reconnect entry that
            // follows sets content only.
            roomsEventMap.AddKey(CustomEventName.AirPlayNotYetConnected.ToString()).
                SetBannerContent(I18NKeys.BannerAirplayCurrentlyUnavailable);

            //Reserve
            roomsEventMap.AddKey(CustomEventName.ReserveReleaseNotification.ToString()).
               SetBannerContent(I18NKeys.BannerAutoReleaseReservationMain).SetEventParameterBold(kParam1, SolidColorBrushResourceKey.BannerForegroundHighlightBold, IFormatProvider.BannerAutoReleaseReservationFormat).
               SetFuncParameterBold(() => I18NKeys.BannerAutoReleaseReservationPartAction.GetLocalizationString(), SolidColorBrushResourceKey.BannerForegroundHighlightBold);

            // Banner : CONNECT TO MEETING SERVICE
            roomsEventMap.AddKey(CustomEventName.ReConnectingPhase2TryReconnect.ToString()).
                SetBannerContent(I18NKeys.BannerReconnectingPhase2TryReconnect);
        }


    }



}

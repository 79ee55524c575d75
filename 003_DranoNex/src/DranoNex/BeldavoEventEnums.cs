/*
 * Defines the fixed value sets that describe an in-meeting notification: which event happened,
 * which kind of client it belongs to, what UI action and surface it asks for, how severe it is,
 * how urgently it is shown, and which screen-share guide applies. Apart from UNDEFINE and a few
 * aliases, no member sets its number, so each value is its zero-based position in its list. Any
 * integer stored or exchanged for one of these enums therefore means whatever member sits at that
 * position. Reordering, inserting or removing a member changes every value after it, while
 * appending leaves the earlier values as they were. The aliases give an existing value a second
 * name and add no new value.
 */
using System.Linq;

namespace DranoNex
{
    /// <summary>
    /// Use string for analytics event name, do not use in coding
    /// This enum location should be same with v_beldavo_ev_msg.h
    /// </summary>
    public enum BeldavoEventName
    {
        /// <summary>
        /// UNDEFINE is pinned to 0, which is also default(BeldavoEventName), so an unset field or a
        /// cast from 0 reads as UNDEFINE. Each later member without an initializer takes the
        /// previous value plus one, so ACTIVECALL_NETWORK_REACHABLE is 1 and ACTIVECALL_CONNECTING
        /// is 2. In this first stretch the quoted analytics name is simply the member name in lower
        /// case, but that does not hold everywhere below.
        /// </summary>
        UNDEFINE = 0,   /// "undefine"
        /// <summary>
        /// One member added between UNDEFINE and this one would move this value from 1 to 2 and
        /// push every member below up by one as well, so an integer recorded earlier would then
        /// name a different event.
        /// </summary>
        ACTIVECALL_NETWORK_REACHABLE, /// "activecall_network_reachable"
        ACTIVECALL_NETWORK_UNREACHABLE, /// "activecall_network_unreachable"
        ACTIVECALL_CONNECTING, /// "activecall_connecting"
        ACTIVECALL_CONNECTED, /// "activecall_connected"
        ACTIVECALL_SERVICE_UNAVAILABLE, /// "activecall_service_unavailable"
        ACTIVECALL_CONNECTING_AFTER_ERROR, /// "activecall_connecting_after_error"
        ACTIVECALL_CONFERENCE_IS_LOCKED, /// "activecall_conference_is_locked"
        ACTIVECALL_CONFERENCE_IS_UNLOCKED, /// "activecall_conference_is_unlocked"
        ACTIVECALL_CONFERENCE_HAS_ENDED, /// "activecall_conference_has_ended"
        ACTIVECALL_CONFERENCE_IS_UNAUTHENTICATED, /// "activecall_conference_is_unauthenticated"
        ACTIVECALL_CONFERENCE_RESTRICTED_BY_COWORKER_ONLY, /// "activecall_conference_restricted_by_coworker_only"
        ACTIVECALL_START_MEETING, /// "activecall_start_meeting"
        ACTIVECALL_LEAVE_MEETING, /// "activecall_leave_meeting"
        ACTIVECALL_END_MEETING, /// "activecall_end_meeting"
        ACTIVECALL_INTERRUPTED_MEETING_SUCCESSFULLY, /// "activecall_interrupted_meeting_successfully"
        ACTIVECALL_AUDIO_IS_DISCONNECTED, /// "activecall_audio_is_disconnected"
        ACTIVECALL_AUDIO_START_CALLKIT, /// "activecall_audio_start_callkit"
        ACTIVECALL_AUDIO_MEDIA_RESET_START_CALLKIT, /// "activecall_audio_media_reset_start_callkit"

        /// <summary>
        /// Blank lines between groups use up no values. The stretch from UNDEFINE through
        /// ACTIVECALL_AUDIO_MEDIA_RESET_START_CALLKIT holds 19 members, values 0 to 18, so this
        /// member is 19.
        /// </summary>
        HOSTCONTROL_HANGUP_CURRENT_USER, /// "hostcontrol_hangup_current_user"
        HOSTCONTROL_AUDIO_MUTED_BY_MODERATOR, /// "hostcontrol_audio_muted_by_moderator"
        HOSTCONTROL_AUDIO_UNMUTED_BY_MODERATOR, /// "hostcontrol_audio_unmuted_by_moderator"
        HOSTCONTROL_AUDIO_MUTED_ALL_BY_MODERATOR, /// "hostcontrol_audio_muted_all_by_moderator"
        HOSTCONTROL_AUDIO_UNMUTED_ALL_BY_MODERATOR, /// "hostcontrol_audio_unmuted_all_by_moderator"

        /// <summary>
        /// The audio group ends at 23, so the video group starts here at 24. The muted, unmuted,
        /// muted-all and unmuted-all members run 24 to 27 in the same order as the audio ones at 20
        /// to 23.
        /// </summary>
        HOSTCONTROL_VIDEO_MUTED_BY_MODERATOR, /// "hostcontrol_video_muted_by_moderator"
        HOSTCONTROL_VIDEO_UNMUTED_BY_MODERATOR, /// "hostcontrol_video_unmuted_by_moderator"
        HOSTCONTROL_VIDEO_MUTED_ALL_BY_MODERATOR, /// "hostcontrol_video_muted_all_by_moderator"
        HOSTCONTROL_VIDEO_UNMUTED_ALL_BY_MODERATOR, /// "hostcontrol_video_unmuted_all_by_moderator"
        HOSTCONTROL_VIDEO_TURN_OFF_BY_MODERATOR, /// "hostcontrol_video_turn_off_by_moderator"
        HOSTCONTROL_VIDEO_DISABLE_BY_MODERATOR, /// "hostcontrol_video_disable_by_moderator"
        HOSTCONTROL_MODERATOR_ACCESS_GRANTED, /// "hostcontrol_moderator_access_granted"
        HOSTCONTROL_MODERATOR_ACCESS_REVOKED, /// "hostcontrol_moderator_access_revoked"
        /// <summary>
        /// The paired analytics name keeps an apostrophe that a member name cannot contain, so this
        /// string cannot be rebuilt from the member name alone.
        /// </summary>
        HOSTCONTROL_CANT_ENABLE_VIDEO, /// "hostcontrol_can't_enable_video"
        HOSTCONTROL_ENDED_SCREEN_SHARING, /// "hostcontrol_ended_screen_sharing"
        HOSTCONTROL_ENABLE_CHATS_BY_MODERATOR, /// "hostcontrol_enable_chats_by_moderator"
        HOSTCONTROL_DISABLE_CHATS_BY_MODERATOR, /// "hostcontrol_disable_chats_by_moderator"

        ACTIVECALL_START_SCREEN_SHARING, /// "activecall_start_screen_sharing"
        ACTIVECALL_STOP_SCREEN_SHARING, /// "activecall_stop_screen_sharing"
        ACTIVECALL_YOU_ARE_SCREEN_SHARING, /// "activecall_you_are_screen_sharing"
        ACTIVECALL_YOUR_SCREEN_SHARING_IS_STOPPED, /// "activecall_your_screen_sharing_is_stopped"

        ACTIVECALL_SESSION_TIMEOUT, /// "activecall_session_timeout"
        ACTIVECALL_DELETED_BY_MODERATOR, /// "activecall_deleted_by_moderator"

        /// <summary>
        /// The recording group takes 42 to 47. Consent and the two allow-recording members sit
        /// directly after the started, paused and resumed states in the same run of values.
        /// </summary>
        ACTIVECALL_RECORDING_STARTED, /// "activecall_recording_started"
        ACTIVECALL_RECORDING_PAUSED, /// "activecall_recording_paused"
        ACTIVECALL_RECORDING_RESUMED, /// "activecall_recording_resumed"
        ACTIVECALL_RECORDING_CONSENT, /// "activecall_recording_consent"
        ACTIVECALL_ALLOW_EVERYONE_RECORDING, /// "activecall_allow_everyone_recording"
        ACTIVECALL_ALLOW_MODERATOR_RECORDING, /// "activecall_allow_moderator_recording"

        ACTIVECALL_INVATION_SENT, /// "activecall_invatation_sent"
        ACTIVECALL_INVATIONS_SENT, /// "activecall_invatations_sent"

        ACTIVECALL_DELETED_DUE_TO_DURATION_LIMIT_HIT, /// "activecall_deleted_due_to_duration_limit_hit"
        ACTIVECALL_DELETED_DUE_TO_DURATION_LIMIT_HIT_FOR_OWNER, /// "activecall_deleted_due_to_duration_limit_hit_for_owner"
        ACTIVECALL_DELETED_DUE_TO_DURATION_LIMIT_HIT_FOR_PRESENTATION, /// "activecall_deleted_due_to_duration_limit_hit_for_presentation"

        /// <summary>
        /// These two names drop the activecall prefix, for example "call_duration_warning" for
        /// value 53. The break-out and main-room members at 57 and 58 spell out words the member
        /// names shorten. Turning a member into its analytics name therefore needs an explicit
        /// pairing rather than a lower-casing rule.
        /// </summary>
        ACTIVECALL_DURATION_WARNING, /// "call_duration_warning"
        ACTIVECALL_CAPACITY_LIMIT_WARNING, /// "call_capacity_limit_warning"

        ACTIVECALL_ALLOW_EVERYONE_TO_SHARE, /// "activecall_allow_everyone_to_share"
        ACTIVECALL_ALLOW_HOST_AND_MODERATOR_TO_SHARE, /// "activecall_allow_host_and_moderator_to_share"

        ACTIVECALL_MOVE_TO_BR_FAIL, /// "move_to_break_out_rooms_failed"
        ACTIVECALL_BACK_TO_MR_FAIL, /// "back_to_main_room_failed"


        /// <summary>
        /// From this member, value 59, no analytics name is written beside the members. Only values
        /// 0 to 58 carry a paired string in the list.
        /// </summary>
        ACTIVECALL_PARTICIPANT_RAISE_HAND,

        /// <summary>
        /// Related members are not kept together. Further chat counter changes of this kind are
        /// appended at 201 to 203 rather than placed here, since placing them here would shift
        /// every later value.
        /// </summary>
        IN_MEETING_CHAT_UMI_CHANGED,
        IN_MEETING_CHAT_PUBLIC_UMI_CHANGED,
        IN_MEETING_CHAT_PRIVATE_UMI_CHANGED,
        IN_MEETING_CHAT_NEW_MESSAGE,

        IN_WAITING_ROOM_UMI_CHANGED,
        IN_MEETING_TOTAL_UMI_CHANGED,

        ONHOLD_MEETING,
        UNHOLD_MEETING,

        PARTICIPANT_JOIN_LEAVE,
        PARTICIPANT_SPEAKING,

        LOCAL_PARTICIPANT_START_SCREEN_SHARING,
        LOCAL_PARTICIPANT_STOP_SCREEN_SHARING,

        WAITING_FOR_OTHERS,

        ROOMS_HOST_PUBNUB_SERVICE_UNAVAILABLE,
        ROOMS_HOST_YOU_ARE_SCREEN_SHARING,
        ROOMS_HOST_YOUR_SCREEN_SHARING_IS_ENDED,

        CURRENT_USER_START_OR_JOIN_MEETING,
        CURRENT_USER_UNMUTE_HARDWARE_DEVICE_BLOCK,
        CURRENT_USER_NEED_INPUT_MEETING_PASSWORD,

        ACTIVECALL_SCREEN_SHARING_IS_PAUSED,
        ACTIVECALL_SCREEN_SHARING_IS_PAUSED_AND_NETWORK_POOR,
        ACTIVECALL_SCREEN_SHARING_IS_PAUSED_AND_NETWORK_DOWN,
        ACTIVECALL_SCREEN_SHARING_RECOVERED,

        /// <summary>
        /// This block runs from 83 to 90 and lists four microphone members, then four camera
        /// members, in matching order. Each camera member is therefore its microphone counterpart
        /// plus four, for example 83 and 87, or 86 and 90.
        /// </summary>
        HOSTCONTROL_MUTE_ALL_MICROPHONE_AND_BLOCK,
        HOSTCONTROL_MUTE_ALL_MICROPHONE_AND_UNBLOCK,
        HOSTCONTROL_UNMUTE_ALL_MICROPHONE_REQUEST_SENT,
        HOSTCONTROL_UNMUTE_MICROPHONE_REQUEST_SENT,
        HOSTCONTROL_MUTE_ALL_CAMERA_AND_BLOCK,
        HOSTCONTROL_MUTE_ALL_CAMERA_AND_UNBLOCK,
        HOSTCONTROL_UNMUTE_ALL_CAMERA_REQUEST_SENT,
        HOSTCONTROL_UNMUTE_CAMERA_REQUEST_SENT,

        HOSTCONTROL_UPGRADE_FAILED,
        HOSTCONTROL_ENABLE_E2EE_FEATURE,
        HOSTCONTROL_DISABLE_E2EE_FEATURE,
        HOSTCONTROL_TURNING_ON_E2EE,
        HOSTCONTROL_TURNING_OFF_E2EE,

        ACTIVECALL_TRY_TO_UNMUTE_SELF_BUT_BLOCKED,
        ACTIVECALL_NEED_TO_INPUT_MEETING_PASSWORD,

        HOSTCONTROL_TEMPORARY_MODERATOR_GAIN,
        HOSTCONTROL_TEMPORARY_MODERATOR_LOSE,

        /// <summary>
        /// The three disconnect members take 100 to 102 in the order microphone, speaker, camera.
        /// The three switch members follow at 103 to 105 in the same order, so each switch value is
        /// its device's disconnect value plus three.
        /// </summary>
        CURRENT_USB_MICROPHONE_DEVICE_DISCONNECT,
        CURRENT_USB_SPEAKER_DEVICE_DISCONNECT,
        CURRENT_USB_CAMERA_DEVICE_DISCONNECT,
        SWITCH_TO_PREFERRED_MICROPHONE,
        SWITCH_TO_PREFERRED_SPEAKER,
        SWITCH_TO_PREFERRED_CAMERA,

        /// <summary>
        /// These take 106 to 108 in the same device order as above. The combined microphone,
        /// speaker and camera member closes the group at 109.
        /// </summary>
        NO_USB_MICROPHONE_DEVICE_DISCONNECT,
        NO_USB_SPEAKER_DEVICE_DISCONNECT,
        NO_USB_CAMERA_DEVICE_DISCONNECT,
        NO_MICROPHONE_SPEAKER_CAMERA_DEVICE_DISCONNECT,

        COULD_NOT_DETECT_CAMERA_DEVICE,

        DISCONNECTED_WITH_CONTROLLER,
        DISCONNECTED_WITH_HOST,
        HOST_NETWORK_UNAVALIBLE,
        CONTROLLER_NETWORK_UNAVALIBLE,
        CONTROLLER_CONNECTION_RECOVERED,
        HOST_CONNECTION_RECOVERED,
        WAIT_FOR_HOST,
        ROOM_IS_READY,
        NQI_PRESENTER_TRY_TO_RECONNECTING,
        NQI_YOUR_AUDIO_AND_VIDEO_NOT_CONNECT_AND_TRY_CONNECT,
        NQI_YOUR_AUDIO_AND_VIDEO_RECONNECTED,
        NQI_TRY_TO_RECONNECTING,

        CURRENT_USER_FAILED_TO_UNMUTE_HARDWARE_DEVICE,
        CURRENT_USER_FAILED_TO_MUTE_HARDWARE_DEVICE,

        OS_VERSION_TOO_OLD,
        NO_SFU_FOR_CONFERENCE,
        NO_SFU_FOR_PRESENTATION,

        //reduce api limit
        TAP_SERVER_ERROR,
        /// <summary>
        /// The TAP group runs from TAP_SERVER_ERROR at 128 to the last concurrent-conference member
        /// at 145. Several errors appear as a base member followed by qualified variants, such as
        /// the rooms-presentation ones. Each variant is a separate value, so matching the base
        /// member alone does not cover its variants.
        /// </summary>
        TAP_SERVER_ERROR_ROOMS_PRESENTATION,
        TAP_TIMEOUT_ERROR,
        TAP_TIMEOUT_ERROR_IN_MEETING,
        TAP_TIMEOUT_ERROR_ROOMS_START_PRESENTATION,
        TAP_TIMEOUT_ERROR_ROOMS_PRESENTATION,
        TAP_TIMEOUT_ERROR_ROOMS_PRESENTATION_AND_SOMEONE_IS_SHARING,
        TAP_UNKNOWN_ERROR,
        TAP_UNKNOWN_ERROR_ROOMS_PRESENTATION,
        TAP_NOT_FOUND_BRIDGE_ERROR,
        TAP_UNEXPECTED_RESPONSE_ERROR,
        TAP_UNEXPECTED_RESPONSE_ERROR_ROOMS_PRESENTATION,
        TAP_PARSE_ERROR,
        TAP_PARSE_ERROR_ROOMS_PRESENTATION,
        TAP_LOCKED_CONFERENCE,
        TAP_LOCKED_CAPACITY_LIMIT_EXCEEDED,
        TAP_LOCKED_EXCEEDED_CONCURENT_CONF_FOR_OWNER,
        TAP_LOCKED_EXCEEDED_CONCURENT_CONF_FOR_PRESENTATION,

        //for pair with account
        START_PAIRING_WITH_HOST,
        /// <summary>
        /// START_PAIRING_WITH_HOST is 146 and this member is 147, which leaves the pairing result
        /// members to start at 148.
        /// </summary>
        START_PAIRING_WITH_CONTROLLER,

        PAIR_SUCCESSFULLY,
        CURRENT_MEETING_WILL_STOP_AND_CAN_EXTEND,
        CURRENT_MEETING_WILL_STOP,
        CURRENT_MEETING_EXTENDED,
        CURRENT_MEETING_CANCELED,

        INCOMING_VIDEO_CALL_RECEIVE,
        INCOMING_VIDEO_CALL_WILL_AUTO_ACCEPT,
        INCOMING_VIDEO_CALL_AUTO_REJECTED,





        /// <summary>
        /// The empty lines above hold no members, so this member comes straight after
        /// INCOMING_VIDEO_CALL_AUTO_REJECTED at 155 and takes 156. The pairing error group then
        /// runs to PAIR_AUTHRORIZATION_PENDING at 168.
        /// </summary>
        PAIR_UNKNOWN_ERROR,
        PAIR_NETWORK_NOT_AVAILABLE,
        PAIR_REQUEST_TIMEOUT,
        PAIR_ACCOUNT_LOCKED,
        PAIR_EXTENSION_NOT_FOUND,
        PAIR_INVALID_LOGIN,
        PAIR_INVALID_CREDENTIALS,
        PAIR_INVALID_GRANT,
        PAIR_RC_NO_GLIP_PERMISSION,
        PAIR_NO_ROOMS_EXTENSION,
        PAIR_NO_ROOM_ADMIN_MEETING_PERMISSION,
        PAIR_RC_ACCOUNT_EXTENSION_MISMATCH,
        PAIR_AUTHRORIZATION_PENDING,

        PUBNUB_SERVICE_DOWN,
        PUBNUB_SERVICE_RESTORED,

        NO_ALLOW_SHARE_SCREEN_SHOW_ALERT,
        NO_ALLOW_SHARE_SCREEN_SHOW_BANNER,

        ROOMS_HOST_CONTROLLER_PUBNUB_SERVICE_RECOVER,
        ROOMS_CONTROLLER_PUBNUB_SERVICE_UNAVAILABLE,
        ROOMS_HOST_OUT_OF_MEETING_PUBNUB_SERVICE_DOWN,

        INVITE_BY_PHONE_WITH_NUMBER_JOINED,
        INVITE_BY_PHONE_WITH_NAME_JOINED,

        WAITING_FOR_MODERATOR_TO_ALLOW_JOIN,
        MODERATOR_HAS_MOVED_YOU_FROM_MEETING_TO_WAITING_ROOM,
        MODERATOR_HAS_REMOVED_YOU_FROM_WAITING_ROOM,

        SINGLE_PARTICIPANT_IN_WAITING_ROOM,
        MULTIPLE_PARTICIPANTS_IN_WAITING_ROOM,

        AUDIO_INPUT_OUTPUT_INCONSISTENT,

        PTZ_AUTO_FRAMING_PREVIEW,
        PTZ_AUTO_FRAMING_PREVIEW_WITH_DEVICE_NAME,
        SET_DISCONNECT_AUDIO_WHEN_OTHER_DEVICE_CONNECT_AUDIO,
        JOIN_MEETING_SUCCESS_FROM_MEDIA_RESET_RESTART,
        RETRY_RESTART_MEETING_DUE_TO_MEDIA_RESET,

        DISABLE_CLOSED_CAPTIONS_FAIL,
        ENABLE_CLOSED_CAPTIONS_FAIL,
        ONLY_CAN_PINNED_X_PARTICIPANT,
        REMOVE_ALL_PIN,
        YOUR_LAST_PIN_REMOVED,
        YOUR_LAST_X_PINS_REMOVED,
        VIDEO_PAUSE_WHEN_NETWORK_LOW,
        VIDEO_PAUSE_IS_RECOVER,

        REBOOT_HOST_SYSTEM,
        BLUETOOTH_TURN_OFF,
        BLUETOOTH_PERMISSION_REJECTED,
        SFU_NETWORK_DISCONNECT,

        IN_MEETING_CHAT_BROADCAST_UMI_CHANGED,
        IN_MEETING_CHAT_EVERYONE_UMI_CHANGED,
        IN_MEETING_CHAT_THIS_ROOM_UMI_CHANGED,

        /// <summary>
        /// CALENDAR_UNAVALIBLE is 204. CalendarUnavalible, far below the MAX_EVENT marker, is a
        /// different member with value 455, so the two spellings are not interchangeable.
        /// </summary>
        CALENDAR_UNAVALIBLE,

        SOFTPHONE_RECEIVE_INCOMING_CALL,
        SOFTPHONE_IGNORE_INCOMING_CALL,
        SOFTPHONE_UNKNOWN_ERROR,

        E2EE_BKOS_DISCONNECT,
        E2EE_NEED_UPGRADE,

        //AI Live Transcription
        LIVE_TRANSCRIPTION_STARTED,
        LIVE_TRANSCRIPTION_PAUSED,

        //native low power mode
        ENTER_NATIVE_LOW_POWER_MODE_AND_POWER_LOW,
        ENTER_NATIVE_LOW_POWER_MODE_AND_POWER_NORMAL,
        ENTER_NATIVE_LOW_POWER_MODE_AND_POWER_VERY_LOW,
        ENTER_NATIVE_LOW_POWER_MODE_AND_POWER_NO_VERY_LOW,
        LEAVE_NATIVE_LOW_POWER_MODE,

        //WebinarView
        CAMERA_SHARING_START_SHARING,
        CAMERA_SHARING_PAUSE_SHARING,
        WEBINAR_LIVE_SESSION_STATE,
        WEBINAR_RESUME_LIVE_SESSION_STATE,
        WEBINAR_PRACTICE_SESSION_STATE,
        WEBINAR_BREAK_SESSION_STATE,
        WEBINAR_DEBRIEF_SESSION_STATE,
        WEBINAR_QA_ENABLED,
        WEBINAR_QA_DISABLED,
        WEBINAR_NETWORK_ERROR,
        WEBINAR_STREAM_ERROR,
        WEBINAR_LONG_TIME_STREAM_ERROR,
        WEBINAR_STREAM_RECOVER,
        WEBINAR_OFFLINE,
        WEBINAR_NOT_AUDIENCE_ERROR,
        WEBINAR_MEETING_ENDED,
        WEBINAR_LAYOUT_CONTROL_ENABLE,
        WEBINAR_LAYOUT_CONTROL_DISABLE,

        //Pair account with sign-in code step
        PAIR_CODE_SIGN_IN_FAILED,
        PAIR_SIGN_IN_CONNECTION_LOST,
        PAIR_SIGN_IN_NO_PAIR_CODE,
        PAIR_SIGN_IN_PAIRING_COMPLETE,
        PAIR_SIGN_IN_IN_PROGRESS,
        START_PRESENTATION_FROM_JUPITER,
        ACTIVECALL_CONFERENCE_E2EE_NOT_SUPPORTED,
        DO_NOT_DISTURB,
        COMMUNICATIONS_LIMITED_FOR_HOST,
        COMMUNICATIONS_LIMITED_FOR_CONTROLLER,
        WEBINAR_LIVE_NOW,
        CANNOT_JOIN_WEBINAR_AS_HOST_OR_COHOST,
        ACTIVECALL_WHITE_BOARD_OPEN,
        ACTIVECALL_WHITE_BOARD_CLOSE,
        JOIN_SIP_FAILED,
        SIP_MEETING_ERROR,

        WEBINAR_UNEXPECTED_BREAK_ERROR,
        WEBINAR_UNEXPECTED_BREAK_RECOVER,

        REMOTE_REBOOT,
        WEEKLY_AUTO_REBOOT,
        DEBRIEF_PRIVATELY_NOW,
        DIGITAL_SIGNAGE_ONLY_ROOM_NOT_SUPPORTED,
        JOIN_URL_INVALID,
        START_HDMI_LOCAL_SHARING,
        START_HDMI_LOCAL_SHARING_TIMEOUT,
        PARTICIPANT_SPEED_UP,
        PARTICIPANT_SLOW_DOWN,
        HOST_ADMITTED_TO_MEETING,
        HOST_STARTED_MEETING,
        JOIN_SIP_TLS_ERROR,
        SWITCH_CAMERA_FAILED,
        ECHO_SINGLE_PARTICIPANT,
        ECHO_MULTIPLE_PARTICIPANTS,

        /// <summary>
        /// This uninterrupted run takes 268 to 341. REBOOT_HOST_SYSTEM, at 197 above, and
        /// RebootHostSystem, below MAX_EVENT, are separate members with different values, like the
        /// other same-looking pairs in the two naming styles.
        /// </summary>
        ECHO_PARTICIPANT_MUTE,
        E2EE_DISABLING_COMPLETED,
        ANNOTATION_MODE_SWITH_TO_ONLYME,
        MEDIA_CONNECTED,
        VBG_GRAY_LIST_BANNER,
        WEBINAR_AUTO_REJOIN_START,
        WEBINAR_AUTO_REJOIN_FAILED,
        WEBINAR_LIVE_MAX_DURATION_WARNING,
        WEBINAR_FINISHED,
        WEBINAR_AUTO_RECORD,
        WEBINAR_AUTO_RECORD_FORCE,
        WEBINAR_GO_LIVE_FAILED,
        WEBINAR_GO_DEBRIEF_FAILED,
        WEBINAR_TEMP_HOST_ORIGINAL_HOST_RETURN,
        WEBINAR_TEMP_HOST_HOST_LEFT,
        WEBINAR_END_FAILED,
        DEVICE_CHANGE_SIGNOUT_BY_ADMIN_REMOVE,
        DEVICE_CHANGE_SIGNOUT_BY_ANOTHER_ROOMS,
        WEBINAR_NOTIFY_COMPANY_POLICY,
        WEBINAR_SOCKET_DISCONNECT,
        WEBINAR_LIVE_STREAM_IN_PREP_SUCCESSFUL,
        WEBINAR_LIVE_STREAM_GO_LIVE_SUCCESSFUL,
        WEBINAR_LIVE_STREAM_CREDENTIALS_EXPIRED,
        WEBINAR_LIVE_STREAM_DISCONNECTED,
        WEBINAR_LIVE_STREAM_PAUSE,
        WEBINAR_LIVE_STREAM_PAUSE_FAILED,
        WEBINAR_LIVE_STREAM_RESTART,
        WEBINAR_LIVE_STREAM_RESTART_FAILED,
        WEBINAR_LIVE_STREAM_END,
        WEBINAR_LIVE_STREAM_OTHER_USER_PAUSE,
        WEBINAR_LIVE_STREAM_OTHER_USER_RESTART,
        HOSTCONTROL_FORCE_UPGRADE_BLOCK,
        SWTICH_DEVICE_PROMPT_FOR_HDMI_SHARE_AUDIO,
        WEBINAR_LIVE_STREAM_DISCONNECT_WITH_REGISTRATION,
        ECHO_ITSELF,
        WEBINAR_LIVE_STREAM_DELETED,
        ECHO_LEAK_UMI_CHANGED,
        WEBINAR_SESSION_MAX_DURATION_WARNING,
        FORCE_UPGRADE_COUNT_DOWN,
        NOTIFY_USER_TO_UNMUTE_HIMSELF,
        NOTIFY_USER_NO_VOICE_FOR_MIC,
        NOTIFY_USER_DISMISS_NO_VOICE_FOR_MIC,
        WEBINAR_ATTENDEE_INVITE_TO_SPEAK_ACCEPTED,
        WEBINAR_ATTENDEE_INVITE_TO_SPEAK_DECLINED,
        WEBINAR_HOST_INVITED_TO_SPEAK,
        WEBINAR_HOST_ACCEPTING_REQUEST_TO_SPEAK,
        WEBINAR_HOST_NO_LONGER_ACCEPTING_REQUEST_TO_SPEAK,
        WEBINAR_HOST_REQUEST_TO_SPEAK_TURN_ON,
        WEBINAR_HOST_REQUEST_TO_SPEAK_TURN_OFF,
        WEBINAR_STAFF_SPEAKER_JOINED,
        WEBINAR_HOST_SPEAKER_SENT,
        WEBINAR_HOST_SPEAKER_SENT_MAX_FAILED,
        WEBINAR_SPEAKER_LIVE_MUTED,
        ACTIVECALL_SCREEN_SHARING_IS_PAUSED_WHEN_LOCAL_NETWORK_POOR,
        CAMERA_CAPTURE_FAILED,
        WEBINAR_WAITING_FOR_NOT_JOINED_EVENT,
        JOIN_NON_BELDAVO_MEETING_ERROR,
        LIVE_TRANSCRIPTION_RESUMED,
        MIC_CHOPPY,
        SPEAKER_CHOPPY,
        MIC_AND_SPEAKER_CHOPPY,
        ACTIVECALL_DELETED_DUE_TO_NO_ANSWER,
        ATTIVECALL_DELETED_DUE_TO_CALL_FINISHED,
        SHARING_PAUSED_DUE_TO_LOCAL_NETWORK_ISSUE_AS_VIEWER,
        SHARING_PAUSED_DUE_TO_PRESENTER_NETWORK_ISSUE_AS_VIEWER,
        SHARING_PAUSED_DUE_TO_PRESENTER_NETWORK_DISCONNECTED_AS_VIEWER,
        SHARING_PAUSED_DUE_TO_LOCAL_NETWORK_ISSUE_AS_PRESENTER,
        STREAM_ISSUE_DUE_TO_LOCAL_NETWORK_POOR,
        STREAM_ISSUE_DUE_TO_LOCAL_NETWORK_POOR_MULTI,
        STREAM_ISSUE_DUE_TO_REMOTE_NETWORK_POOR_VIDEO_OFF,
        STREAM_ISSUE_DUE_TO_REMOTE_NETWORK_POOR_VIDEO_ON,
        STREAM_ISSUE_DUE_TO_REMOTE_NETWORK_DISCONNECTED,
        RECEIVE_OUTGOING_STREAM_ISSUE_DUE_TO_LOCAL_NETWORK_POOR_VIDEO_OFF,
        RECEIVE_OUTGOING_STREAM_ISSUE_DUE_TO_LOCAL_NETWORK_POOR_VIDEO_ON,

        OUTGOING_VIDEO_ISSUE_DUE_TO_LOCAL_NETWORK_POOR,
        AUDIO_ISSUE_DUE_TO_LOCAL_NETWORK_POOR,
        VIDEO_ISSUE_DUE_TO_LOCAL_NETWORK_POOR,
        AUDIO_DEVICE_SWITCH_TO_BUILD_IN_RECEIVER,
        AUDIO_DEVICE_SWITCH_TO_SPEAKER,
        AUDIO_DEVICE_SWITCH_TO_BLUETOOTH,
        AUDIO_DEVICE_SWITCH_TO_HEADPHONE,
        AUDIO_DEVICE_SWITCH_TO_CAR_AUDIO,
        STREAM_ISSUE_DUE_TO_REMOTE_NETWORK_DISCONNECTED_RECOVERY,
        LOSING_CONNECTION_DUE_TO_NETWORK_UNREACHABLE,
        LOSING_CONNECTION_DUE_TO_MEDIA_DISCONNECTED,
        LOSING_CONNECTION_RECOVERY,

        SELF_NAME_CHANGED_BY_MODERATOR,
        SELF_NAME_CHANGED_BY_SELF,
        PARTICIPANT_NAME_CHANGED_BY_MODERATOR,
        EDIT_NAME_FAILED,
        SELF_NAME_CHANGED_BY_UNKNOWN,

        INVITE_PSTN_PARTICIPANT_JOINED,
        AUDIO_RECORDING_DEVICE_CAN_NOT_WORK,
        AUDIO_PLAYOUT_DEVICE_CAN_NOT_WORK,
        GET_FULL_CALL_FINISH,
        MISSING_INVITE_VIDEO_CALL,
        ACTIVECALL_DELETED_BY_USER,
        ACTIVECALL_DELETED_BY_USER_WITH_TIMER,
        AUDIO_DISCONNECTED_DUE_TO_OTHER_DEVICE_CONNECTED,
        CALLER_QUICK_HANGUP_VIDEO_CALL,
        START_PRESENTATION_FROM_WIRELESS,
        VCG_RECONNECT,
        PUBNUB_SDK_ENCOUNTER_NETWORK_ERROR,
        LIVE_TRANSCRIPTION_ALLOW_EVERYONE_CONTROL,
        LIVE_TRANSCRIPTION_ALLOW_ONLY_HOST_CONTROL,
        LIVE_TRANSCRIPTION_AI_NOTES_DISABLED,
        MEDIA_CONNECTING,
        LOAD_DIAL_IN_NUMBER_LIST_FINISH,
        HIDE_INVITE_TIPS,
        INVITE_DECLINED,
        INVITE_NO_RESPONSE,
        AUDIO_ISSUE_SPEAKER_ALERT,
        AUDIO_ISSUE_MICROPHONE_ALERT,
        /// <summary>
        /// PARTITION_SWITCHOVER_COMPLETED is 381, the last value below MAX_EVENT. MAX_EVENT is
        /// therefore 382, which equals the number of members listed above it, 0 through 381.
        /// </summary>
        PARTITION_SWITCHOVER_COMPLETED,

        //---TIPS---
        // 1. DONOT INSERT ANYTHING IN MIDDLE, it may make analytics event error.
        // 2. Even you want to remove something, DONOT delete it from the list, keep the order same
        // 3. if you wanna add new event, add it as the last one
        MAX_EVENT,
        /// <summary>
        /// From here the members use a different naming style and take values from 383 upward, past
        /// MAX_EVENT. A test such as value &lt; MAX_EVENT is therefore false for every one of them.
        /// Some repeat an event listed above under another spelling with a different number.
        /// </summary>
        AccountInformationError,
        AckTimeout,
        ActivecallCloudRecordingStartedConsent,
        AdmicExceptionInMeeting,
        AdmicSpeakerExceptionInMeeting,
        AnnotationTimeout,
        AudioDeviceDisconnect,
        AudioDeviceMissingNotConnected,
        AudioDeviceUnavailable,
        AudioMutedByHostAdmin,
        AudioPlayoutDeviceCanNotWork,
        AudioRecordingDeviceCanNotWork,
        AudioSpeakerCameraUnavailable,
        AuthenticationDataInvalid,
        AutoReconnectFailed,
        AutoReconnectLimitedMode,
        BeldavoE164IncomingCallNotificationTitle,
        BeldavoEventAutomaticUnmutedByHost,
        BeldavoEventDeviceTwoFactorPairing,
        BeldavoEventDisplayWelcomeMessage,
        BeldavoEventInviteDeviceToMeetingSuccess,
        BeldavoEventLatetUpdateDisplayNameModeratorSuccess,
        BeldavoEventLiveStreamOfMeetingHasContinued,
        BeldavoEventLiveStreamOfMeetingHasEnded,
        BeldavoEventLiveStreamOfMeetingHasPaused,
        BeldavoEventLiveStreamOfMeetingHasStarted,
        BeldavoEventLocalDeviceAudioInputChanged,
        BeldavoEventLocalDeviceAudioInputNotifyIsChanged,
        BeldavoEventLocalDeviceAudioOutputChanged,
        BeldavoEventLocalDeviceAudioOutputNotifyIsChanged,
        BeldavoEventLocalParticipantStopSharing,
        BeldavoEventMeetingResume,
        BeldavoEventMultiPartitionPhysicalRoomSwitch,
        BeldavoEventMultiPartitionWarnMuteDndMode,
        BeldavoEventMultipleParticipantsWaiting,
        BeldavoEventNotificationAIPtzFramePreview,
        BeldavoEventNotificationAIPtzFramePreviewWithDeviceName,
        BeldavoEventNotificationSomeoneStartSharing,
        BeldavoEventNotificationTscPaused,
        BeldavoEventNotificationTscResumed,
        BeldavoEventNotificationTscStatusChanged,
        BeldavoEventPrejoinWaitingRoomUserWasAdmitted,
        BeldavoEventReclaimHostDone,
        BeldavoEventRecordingPaused,
        BeldavoEventRemoteNetworkStatusToNormal,
        BeldavoEventRenameModeratorUpdateNameSuccess,
        BeldavoEventRenameUserUpdateNameSuccess,
        BeldavoEventRequestAutomaticStartVideoByHost,
        BeldavoEventRequestBeginSharingFromMobile,
        BeldavoEventRequestedConfirmToStartVideoByHost,
        BeldavoEventRequestedConfirmToUnmuteByHost,
        BeldavoEventResendInviteToDeviceSuccess,
        BeldavoEventRoomControllerIsReady,
        BeldavoEventSingleParticipantWaiting,
        BeldavoEventStageStreamLiveStart,
        BeldavoEventStageStreamStoppedInFocusMode,
        BeldavoEventWaitingRoomUserWasAdmitted,
        BeldavoLocalParticipantSharingStateStart,
        BeldavoMeetingConnectedAfterReconnect,
        BeldavoMeetingHostDataNotifyEveryoneCanShare,
        BeldavoMeetingHostDataNotifyMeetingWasLocked,
        BeldavoMeetingHostDataNotifyMeetingWasUnlocked,
        BeldavoMeetingJoinedFinish,
        BeldavoMeetingNotifyScreenShareStop,
        BeldavoMeetingParticipantWasExtend,
        BeldavoMeetingParticipantsLimitReached,
        BeldavoMeetingWasFinished,
        BeldavoMeetingWebinarLiveEnded,
        BeldavoMeetingWebinarLiveStreamRecovered,
        BeldavoMeetingWebinarLiveStreamRecoveredFromHalt,
        BeldavoReceiveRaiseHandMsg,
        BluetoothDeviceChangedOff,
        /// <summary>
        /// This member is 455, while CALENDAR_UNAVALIBLE above is 204. A lookup keyed by one
        /// spelling never finds the other.
        /// </summary>
        CalendarUnavalible,
        CameraFailover,
        CameraSwitchedDone,
        CameraUnavailable,
        CannotCreateMultiMeeting,
        CannotCreateMultiMeetingFromParticipant,
        CannotJoinBreakoutRoom,
        CannotStartAudio,
        CannotStartShare,
        CannotStartVideo,
        CannotUnMuteOrStartVideo,
        CastHasStart,
        CloudGatewayNotSupportScreenSharingUseLine,
        ConnectionLost,
        ConnectionLostForWebinar,
        ControllerDisconnected,
        DisconnectByAdminBreakOut,
        DisconnectByVideoDeviceRoutedToBackAudio,
        E2EEConnectTimeout,
        E2eeBKOSDisconnect,
        EchoMultipleLeakers,
        EchoSingleLeaker,
        ExternalSharingCaptureError,
        FailedToMutePresenter,
        FailedToUnMutePresenter,
        ForceUpgradeRejected,
        HDMIPreparingScreenShare,
        HDMIStartSharingTimeout,
        HostHasMoveYouToWaitingRoom,
        IncomingPhoneCallDND,
        InternetNetworkAbnormalityForWebinar,
        InvalidConMeetingId,
        JoinE2EEClientUsageError,
        JoinFailInvalidWebinarLink,
        JoinLoading,
        JoinNonRccReject,
        JoinSipTlsError,
        JoinUnknownReason,
        LoginOtherFailed,
        LoginProhibit,
        MeetingDurationLimitAlert,
        MeetingDurationLimitAlertForParticipant,
        MeetingEnded,
        MeetingLocked,
        MeetingReachConcurrentParticipantLimit,
        MeetingRestricted,
        MeetingRestricted_BlockAll,
        MeetingWillAutoStopInMinutes,
        MeetingWillAutoStopInMinutes_CanExtend,
        MissingInviteVideoCall,
        MoveToMainMeeting,
        MoveToWaitingRoom,
        NetworkUnavailable,
        PairSignInConnectionLost_Retry,
        PairSignInMissingParameter,
        PairingWithController,
        PresenterDisconnected,
        PubnubServiceUnavailable,
        RCVE_SP_ENTER_PASSWORD_NOTI,
        RCVE_SP_WAIT_HOST_START,
        RCVE_SP_WAIT_HOST_UNLOCK_BAR_NOTI,
        ReactionRaiseHand,
        /// <summary>
        /// This member is 517, while REBOOT_HOST_SYSTEM in the first section is 197.
        /// </summary>
        RebootHostSystem,
        ReconnectServiceSuccess,
        ReconnectingStart,
        RoomModeChangedFroceGatherRequest,
        RoomModeChangedFroceSeparateRequest,
        RoomModeChangedFroceSeparateRequestFreeSharing,
        RtmpDetectedNoInputAudioDelay,
        SFUNotAvailableError,
        SFUsNotAvailableError,
        ScheduledRestart,
        ScreenCaptureFailed,
        ScreenShareAckTimeoutFromSFUs,
        ScreenSharingDurationLimitAlert,
        ScreenSharingEnded,
        ScreenSharingNotSupport,
        ScreenSharingPausedDeviceChanged,
        ServiceIssueTemporarilyUnavailable,
        ShareTimeoutWhenSomeoneSharing,
        SharingPausedDueToPresenterNetworkDisconnected,
        SharingPausedLocalNetworkIssueAsPresenter,
        SharingPausedLocalNetworkIssueAsViewer,
        SharingPausedPoorNetwork,
        SharingPausedPresenterNetworkIssueAsViewer,
        SignInFailedDueToNotJoinWfwOnRCC,
        SignInForbid,
        SignInInternalError,
        SignInLoading,
        SignInLockedAccount,
        SignInNetworkAbnormality,
        SignInRoomDeleted,
        SignInSessionInfoDeleted,
        SignOut,
        SignOutOnOtherDevice,
        SpeakerExceptionInMeeting,
        SpeakerUnavailable,
        StartAnnotationTimeout,
        StartE2ee,
        StartE2eeSuccess,
        StartExternalSharingLoading,
        StartPresentTimeout,
        StartingAnnotationFailed,
        StartingShareFailed,
        StopE2ee,
        StopE2eeSuccess,
        StopEvent,
        StreamsHtmlInvalidNetwork,
        StreamsHtmlNotAudience,
        StreamsHtmlOffLine,
        StreamsHtmlStreamFailed,
        StreamsHtmlStreamFailedOverTime,
        SystemRestart,
        TimeOutForWaitingRoom,
        TouchCommonMeetingExpired,
        TouchCommonSvrStatusNOK,
        TouchCommonUnknownError,
        TouchPresCannotStart,
        TouchSendMeetingExtDataError,
        UnableToJoinMeeting,
        UnexpectedMeetingCloseFromBE,
        UnknowError,
        UnmuteVideoTimeout,
        UpgradeProcessFailed,
        UpgradeWaitingTimeChanged,
        VideoCallWindowAutoAccept,
        VideoCallWindowAutoIgnore,
        VideoCallWindowCall,
        VideoDeviceNoData,
        VideoDeviceOccupy,
        VideoModeratorOffline,
        VideoModeratorOnline,
        VideoMutedByHostAdmin,
        VideoNetworkIssueAsRemote,
        VideoNetworkIssueAsRemoteMulti,
        VideoNetworkIssueAsRemoteWithPartipantDisconnected,
        VideoNetworkIssueAsRemoteWithPartipantVideoOff,
        VideoNetworkIssueAsRemoteWithPartipantVideoOn,
        VideoNetworkIssueAsViewerWithPartipantParticipantMyself,
        VideoNetworkIssueAsViewerWithPartipantVideoOff,
        VideoNetworkIssueAsViewerWithPartipantVideoOn,
        WaitingUnMuteByHostAdmin,
        WebinarLiveSessionMaxDuration,
        kE2EEDecrypted,
        kE2EEDecrypting,
        kE2EEEncrypted,
        /// <summary>
        /// kE2EEEncrypting is the last member at 601, so a member appended after it would take 602
        /// and leave all existing values unchanged.
        /// </summary>
        kE2EEEncrypting,
    }

    /// <summary>
    /// NONE is 0 and therefore the default, so an owner left unset reads as NONE. MOBILE_ONLY is 1
    /// and ROOMS_ONLY is 2.
    /// </summary>
    public enum BeldavoEventOwner
    {
        NONE,                               /// No owner
        MOBILE_ONLY,                        /// Mobile only
        ROOMS_ONLY                          /// Rooms only
    }

    /// <summary>
    /// After NONE at 0, the show and hide actions come in adjacent pairs. Each SHOW_ member has an
    /// odd value and its HIDE_ counterpart is that value plus one, for example SHOW_TOAST at 5 and
    /// HIDE_TOAST at 6. HIDE_ALERT at 8 is the highest value.
    /// </summary>
    public enum BeldavoEventUiAction
    {
        NONE,                               /// None
        SHOW_BANNER,                        /// Show Banner
        HIDE_BANNER,                        /// Hide Banner
        SHOW_STATUS_BANNER,                 /// Show Status Banner
        HIDE_STATUS_BANNER,                 /// Hide Status Banner
        SHOW_TOAST,                         /// Show Toast
        HIDE_TOAST,                          /// Hide Toast
        SHOW_ALERT,                          /// Show Alert
        HIDE_ALERT                           /// Hide Alert
    }

    /// <summary>
    /// The upper-case members take 0 to 7, and the mixed-case ones continue from None at 8 up to
    /// AudioShareOrWhiteboard at 19. As a result default(ShareGuideType) is BROWSER, not None.
    /// </summary>
    public enum ShareGuideType
    {
        BROWSER,
        DESKTOPWITHPAIRCODE,
        DESKTOPWITHOUTPAIRCODE,
        DESKTOPWITHMEETINGID,
        WEBINARMEETING,
        HDMISHARING,
        WIRELESS,
        WIRELESSWITHPROXIMITY,
        None,
        ShareGuide,
        Camera,
        Slide,
        AirPlay,
        Miracast2D,
        MiracastWithGd,
        MiracastWithNc,
        Custom,
        CustomBrandDomain,
        Emoji,
        AudioShareOrWhiteboard,
        /// <summary>
        /// Browser adds no value of its own; it equals BROWSER at 0, so both names parse to the
        /// same value and Browser == BROWSER is true. The runtime does not specify which alias
        /// Enum.ToString returns for 0, so text produced from this value may be either name.
        /// </summary>
        Browser = BROWSER,
    }

    /// <summary>
    /// UNKNOWN is 0 and the default, so an unset level reads as UNKNOWN. The three levels marked as
    /// needing display occupy 1 to 3, between UNKNOWN and NORMAL at 4.
    /// </summary>
    public enum UiEventLevel
    {
        UNKNOWN,                            /// Unknown level
        CRITICAL,                           /// this event need client display
        WARNING,                            /// this event need client display
        SUCCESS,                            /// this event need client display
        NORMAL                              /// this event do not need ui action
    }

    /// <summary>
    /// UNKNOWN is 0 and the default, BANNER through ALL take 1 to 4, and Event is 5. There is a
    /// Banner alias but no Toast alias, so the case-sensitive Enum.Parse accepts "Banner" but
    /// rejects "Toast".
    /// </summary>
    public enum UiEventType
    {
        UNKNOWN,
        BANNER,
        TOAST,
        ALERT,
        ALL,
        Event,
        /// <summary>
        /// Banner and Alert share 1 and 3 with BANNER and ALERT. Enum.GetNames therefore lists
        /// eight names for only six distinct values, and Banner == BANNER is true.
        /// </summary>
        Banner = BANNER,
        Alert = ALERT,
    }

    /// <summary>
    /// TOP is 0 and therefore the default, so an unset priority reads as TOP rather than UNKNOWN,
    /// which is 4. Values rise from TOP at 0 to LOW at 3, so sorting by value puts TOP first and
    /// places UNKNOWN at 4 and RoomsBusy at 5 after LOW.
    /// </summary>
    public enum UiEventDisplayPriority
    {
        TOP,
        HIGH,
        MEDIUM,
        LOW,
        UNKNOWN,
        RoomsBusy,
    }
}

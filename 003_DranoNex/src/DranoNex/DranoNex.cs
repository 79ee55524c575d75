/*
 * Declares only enumerations. There are no types or methods that act on them. They name the
 * states, kinds, events and options that other code can use, such as audio connection state,
 * meeting layout, upgrade result or calendar provider. Each enum uses the default int backing type
 * and numbers its members from 0 in declaration order, except where a member is set explicitly.
 * Many enums add second names set equal to an earlier member, so those names compare equal and
 * share one number; only members without an initializer add a new value. There is no shared state
 * or call order, so the rule to keep is that numbers stay stable for any caller that stores or
 * compares them.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace DranoNex;

/// <summary>
/// NEW_TRANSCRIPT takes 2 by counting on from the explicit UNKNOWN = 0, and UNKNOWN is also what a
/// default-initialized value of this type holds.
/// </summary>
public enum ClosedCaptionsEventType
{
	UNKNOWN = 0x0,
	UPDATE_TRANSCRIPT,
	NEW_TRANSCRIPT
}
public enum ClosedCaptionsLayoutType
{
	PINNED,
	OVERLAY,
	/// <summary>
	/// Layout1 adds a third distinct value, 2, after PINNED = 0 and OVERLAY = 1.
	/// </summary>
	Layout1,
}
public enum ClosedCaptionsTextSize
{
	SMALL,
	MEDIUM,
	LARGE,
	/// <summary>
	/// The mixed-case names are aliases, so Large == LARGE == 2; with two names per value, ToString
	/// may return either one, so compare values rather than text.
	/// </summary>
	Large = LARGE,
	Medium = MEDIUM,
	Small = SMALL,
}
public enum CustomEventName
{
	/// <summary>
	/// Values are positional: the 80 members run from 0 here to 79 for UpgradeFailed, and none is
	/// an alias. Near-duplicate names such as DIGITAL_SIGNAGE_URL_IS_EMPTY, DSUrlEmpty and
	/// DigitalSignageUrlIsEmpty are therefore distinct values, and inserting or reordering a member
	/// shifts every later number.
	/// </summary>
	HOST_AUDIO_MUTED_BY_WEBINAR_HOST,
	HOST_AUDIO_UNMUTED_BY_WEBINAR_HOST,
	HOST_VIDEO_TURN_OFF_BY_WEBINAR_HOST,
	HOST_VIDEO_TURN_ON_BY_WEBINAR_HOST,
	HOST_WEBINAR_MEETING_HAS_ENDED,
	HOST_WEBINAR_IGNORE_VIDEO_CALL,
	HOST_DISCONNECTED_BY_WEBINAR_HOST,
	HOST_VIDEO_DISABLED_BY_WEBINAR_HOST,
	PAIR_SIGN_IN_CONNECTION_LOST_FOR_TOUCH_ROOMS,
	CPR_LIMITED_5_MINUTES,
	HOST_WEBINAR_ATTENDEE_RESTRICTED_500,
	HOST_WEBINAR_ATTENDEE_IN_WEBINAR_BREAK,
	HOST_WEBINAR_ATTENDEE_WEBINAR_WAITING_UNKNOWN,
	LOCAL_SHARING_AUTO_RECORDING_UI,
	ECHO_ITSELF,
	BR_COUNT_DOWN_TIME,
	DIGITAL_SIGNAGE_ERROR,
	HOST_UPGRADE_FAILED,
	DIGITAL_SIGNAGE_URL_IS_EMPTY,
	ENTER_PAIRING_CODE_ON_CONTROLLER,
	PAIRING_FAILED_WITH_NOT_COMPATIBLE,
	HOST_WEBINAR_ATTENDEE_WEBINAR_POOR_NETWORK,
	HOST_LC_ALERT_DISCONNECTED_IN_MEETING,
	HOST_LC_ALERT_DISCONNECTED_OUT_OF_MEETING,
	SUPER_RESOLUTION_TURN_ON,
	SUPER_RESOLUTION_TURN_OFF,
	SIP_JOIN_TIMEOUT,
	SIP_GOOGLE_MEET_JOINING,
	SIP_GOOGLE_MEET_REJECT,
	CALENDAR_ERR_NOT_CONNECTED,
	CALENDAR_ERR_KNOWN_ISSUE,
	NOTIFY_TAP_SHARE_SWAP_HDMI,
	NOT_SUPPORT_RCM,
	AIRPLAY_CURRENTLY_UNAVAILABLE,
	AUTO_RELEASE_RESERVATION,
	NETWORK_DIAGNOSING,
	ROOM_CONNECTION_MEDIA_RECONNECTING,
	BELDAVO_ROOM_CONNECTION_RESUMED,
	WEBINAR_ROOM_CONNECTION_RESUMED,
	SELF_CAMERA_NOT_RESPONDING,
	AirPlayNotYetConnected,
	AuthenticationLimitedMode,
	BreakoutMeetingLeftTime,
	CUSTOM_EVENT_SIP_GOOGLE_MEET_JOINING,
	CalendarERRNotConnected,
	CalendarERROR,
	CannotEnterWaitingRoomWebinarUnknown,
	CannotSwitchRCMWebinar,
	ConnectWithWebinar,
	ConnectWithWebinarPrepare,
	CustomEventAutoRecordWhenSharingStart,
	CustomEventNameWebinarLiveEnded,
	CustomEventNotifyDeviceInTakerMode,
	CustomEventReconnectingPhase4RejoinSucceeded,
	CustomEventWebinarReconnectingPhase4RejoinSucceeded,
	DSUrlEmpty,
	DigitalSignageUrlIsEmpty,
	Emuluation,
	EnterPairingCodeOnController,
	ErrorCode,
	ExternalVideoError,
	HostMutedByHostAdmin,
	HostOrManageTurnOnMyVideoPointNotify,
	HostOrManageUnmuteMePointNotify,
	HostVideoMutedByHostAdmin,
	PairCode,
	PairSignInConnectionLost,
	ReConnectingPhase2TryReconnect,
	ReserveReleaseNotification,
	RestrictedAttendeeJoinWebinar500,
	ShareVideoDeviceOccupy,
	ShowBannerLcAlertDisconnectedInMeeting,
	ShowBannerLcAlertDisconnectedOutOfMeeting,
	ShowBannerWebinarAttendeeWebinarPoorNetwork,
	SipInviteTimeout,
	SipRejecteBusinessGrade,
	SuperResStart,
	SuperResStop,
	UiShowEchoWarning,
	UpgradeFailed,
}
public enum EAnimationType
{
	KNA,
	KFADEIN,
	KFADEOUT,
	KBOUNCING,
	KSWING,
	KTRANSITIONY
}
public enum EAssignModeratorSectionType
{
	COWORKER,
	GUEST,
	/// <summary>
	/// Cowoker and Guest alias COWORKER (0) and GUEST (1), so the enum still has just two values.
	/// </summary>
	Cowoker = COWORKER,
	Guest = GUEST,
}
public enum EAudioConnectionState
{
	UNKNOWN,
	NO_AUDIO,
	CONNECTING,
	CONNECTED,
	LOST_CONNECTION,
	/// <summary>
	/// Disconnected through Unstable add new values 5 to 8 after LOST_CONNECTION = 4; they are not
	/// aliases of the upper-case states.
	/// </summary>
	Disconnected,
	Reconnected,
	Reconnecting,
	Unstable,
}
public enum EAudioStatus
{
	AUDIO_HIDE,
	DAIL_IN_NORMAL,
	DAIL_IN_MUTE,
	DAIL_IN_SPEAKING,
	AUDIO_NORMAL,
	AUDIO_MUTE,
	AUDIO_SPEAKING,
	AUDIO_DISCONNECT,
	Noaudio,
	/// <summary>
	/// EAudioStatus_MicMute and Mute equal AUDIO_MUTE (5) and Unmute equals AUDIO_NORMAL (4), while
	/// Noaudio above is its own value, 8.
	/// </summary>
	EAudioStatus_MicMute = AUDIO_MUTE,
	Mute = AUDIO_MUTE,
	Unmute = AUDIO_NORMAL,
}
public enum EAvatarType
{
	KDEFAULTSVG,
	KPICTURE,
	KABBREVIATEDNAME
}
public enum ECalendarProviderId
{
	GOOGLE,
	MICROSOFT,
	DEVICE,
	TELRARIO,
	ZOOM,
	EXCHANGE
}
public enum EColorAnimationAlgorithm
{
	KLINEAR,
	KSIGMOID
}
public enum ECrashType
{
	CRASH_UI,
	CRASH_CLR,
	CRASH_CPP
}
public enum EE2eeSwitchStatus
{
	TURNING_ON,
	TURNED_ON,
	TURNING_OFF,
	TURNED_OFF,
	/// <summary>
	/// The kE2EEStatus names alias the four states one to one, for example kE2EEStatus_ENCRYPTED ==
	/// TURNED_ON == 1, so putting both names of one value in the same switch fails to compile as a
	/// duplicate case label.
	/// </summary>
	kE2EEStatus_ENCRYPTING = TURNING_ON,
	kE2EEStatus_ENCRYPTED = TURNED_ON,
	kE2EEStatus_DECRYPTING = TURNING_OFF,
	kE2EEStatus_DECRYPTED = TURNED_OFF,
}
public enum EEnvType
{
	ENV_ALL,
	ENV_STABLE,
	ENV_CUSTOM,
	/// <summary>
	/// BETA counts on to 3 rather than aliasing any ENV_ member.
	/// </summary>
	BETA,
}
public enum EEventMeetingType
{
	UNKNOWN,
	ZOOM,
	BELDAVO,
	TEAMS,
	WEBEX,
	GOTO,
	RCW,
	RCM,
	GOOGLE_MEET
}
public enum EFeedbackSendSourceType
{
	SW_SEND_FEEDBACK,
	USER_SEND_FEEDBACK
}
public enum EForceUpgradeReason
{
	NONE,
	OLD_VERSION,
	MINI_VERSION,
	/// <summary>
	/// AllowToHalt takes 3; MIN_REQUIRED is another name for MINI_VERSION (2) and None for NONE
	/// (0).
	/// </summary>
	AllowToHalt,
	None = NONE,
	MIN_REQUIRED = MINI_VERSION,
}
public enum EHomeviewWebinarError
{
	WEBINAR_ERROR_NONE,
	WEBINAR_ERROR_INVALID_URL,
	WEBINAR_ERROR_ENDED,
	WEBINAR_ERROR_RESTRICT,
	WEBINAR_ERROR_CAPACITY_FULL,
	WEBINAR_ERROR_SERVER_ERROR,
	WEBINAR_ERROR_HOST_LOCK_WEBINAR,
	WEBINAR_ERROR_ROLE_NOT_SUPPORT,
	WEBINAR_ERROR_EMAIL_NOT_MATCH,
	WEBINAR_ERROR_ATTENDEE_NEED_SIGN_IN,
	WEBINAR_ERROR_PANELIST_NEED_SIGN_IN,
	WEBINAR_ERROR_PASSWORD_ERROR,
	WEBINAR_ERROR_EXPIRED,
	WEBINAR_ERROR_RESTRICT_EMAIL_INVALID,
	WEBINAR_ERROR_RESTRICT_USE_OTHER_LINK,
	/// <summary>
	/// EWebinarError_Meeting_NotLive continues the count at 15, while None is just
	/// WEBINAR_ERROR_NONE (0).
	/// </summary>
	EWebinarError_Meeting_NotLive,
	None = WEBINAR_ERROR_NONE,
}
public enum EHorizontalAlignment
{
	KLEFT,
	KCENTER,
	KRIGHT,
	/// <summary>
	/// KCENTER here is 1, as in EVerticalAlignment, but the two are separate types and need an
	/// explicit cast to move between them.
	/// </summary>
	HorizontalAlignment_Left = KLEFT,
}
public enum EHostMeetingLayoutType
{
	NONE,
	GALLERY_VIEW,
	ACTIVE_SPEAKER_VIEW,
	CONTENT_ONLY_VIEW,
	FILM_STRIP_VIEW,
	CONTENT_WITH_SPEAKER,
	CONTENT_WITH_FILMSTRIP,
	EHOST_MEETING_LAYOUT_HIDDEN,
	ASSIGNMENT,
	MIX,
	/// <summary>
	/// Whiteboard is a new value, 10. The EHOST_MEETING_LAYOUT_ names below alias values 1 to 4 and
	/// Meeting_Layout_Type_None aliases 0, while EHOST_MEETING_LAYOUT_HIDDEN (7) has no alias.
	/// </summary>
	Whiteboard,
	Meeting_Layout_Type_None = NONE,
	EHOST_MEETING_LAYOUT_GALLERY = GALLERY_VIEW,
	EHOST_MEETING_LAYOUT_ACTIVESPEAKER = ACTIVE_SPEAKER_VIEW,
	EHOST_MEETING_LAYOUT_CONTENTONLY = CONTENT_ONLY_VIEW,
	EHOST_MEETING_LAYOUT_FILMSTRIP = FILM_STRIP_VIEW,
}
public enum EHostSeganalyticsType
{
	SIGN_IN,
	LOGOUT,
	EXIT,
	HOME_SCREEN,
	ACTIVE_MEETING,
	END_MEETING,
	ESCALATE_LOCAL_SHARE,
	STOP_LOCAL_SHARE,
	MOBILE_MEETING_REQUEST,
	IN_MEETING_SPEAKER_VOLUME,
	MOBILE_CHANGE_VIDEO_AUDIO_STATUS,
	DYNAMIC_E2EE,
	PARTICIPANT_MEETING_MINUTES,
	/// <summary>
	/// Each mixed-case name below aliases one upper-case member, so the enum keeps 13 values, 0 to
	/// 12; MeetingControlStatus, for instance, equals IN_MEETING_SPEAKER_VOLUME (9).
	/// </summary>
	SignedIn = SIGN_IN,
	Logout = LOGOUT,
	Exit = EXIT,
	HomeScreen = HOME_SCREEN,
	MeetingConnected = ACTIVE_MEETING,
	LeaveMeeting = END_MEETING,
	EscalateLocalShare = ESCALATE_LOCAL_SHARE,
	StopLocalShare = STOP_LOCAL_SHARE,
	MeetingRequest = MOBILE_MEETING_REQUEST,
	MeetingControlStatus = IN_MEETING_SPEAKER_VOLUME,
	MeetingMobileControlVideoStatus = MOBILE_CHANGE_VIDEO_AUDIO_STATUS,
	DynamicE2EEStatusUpdate = DYNAMIC_E2EE,
	SendMeetingNote = PARTICIPANT_MEETING_MINUTES,
}
public enum EIconPosition
{
	LEFT_TOP,
	LEFT_BOTTOM,
	RIGHT_TOP,
	RIGHT_BOTTOM,
	NONE,
	THUMBNAIL_END,
	/// <summary>
	/// Default is a new value, 6, not an alias of NONE (4); the corner names below alias the first
	/// four members twice each, for example TopRight == EIconTopRight == RIGHT_TOP == 2.
	/// </summary>
	Default,
	TopLeft = LEFT_TOP,
	TopRight = RIGHT_TOP,
	BottomLeft = LEFT_BOTTOM,
	BottomRight = RIGHT_BOTTOM,
	EIconTopLeft = LEFT_TOP,
	EIconTopRight = RIGHT_TOP,
	EIconBottomLeft = LEFT_BOTTOM,
	EIconBottomRight = RIGHT_BOTTOM,
}
public enum EIconSize
{
	NORMAL,
	LARGE,
	/// <summary>
	/// Every later name aliases NORMAL (0) or LARGE (1), so only two values exist however many
	/// names are used.
	/// </summary>
	Default = NORMAL,
	Large = LARGE,
	eIconSmall = NORMAL,
	eIconBig = LARGE,
	EIconSize1x = NORMAL,
	EIconSize2x = LARGE,
}
public enum EImageType
{
	KUNKNOWN,
	KYUV420,
	KYUV420P,
	KNV12,
	KBGRA,
	KARGB,
	KPNG,
	KSVG
}
public enum EInMeetingProcessType
{
	UNKNOWN,
	NEED_PASSWORD,
	WAITING_ROOM,
	JOIN_AFTER_HOST,
	DENY_FROM_WAITING_ROOM,
	/// <summary>
	/// WaitingRoomHost adds 5; JoinBeforeHost aliases JOIN_AFTER_HOST, so both names hold 3.
	/// </summary>
	WaitingRoomHost,
	NeedPassword = NEED_PASSWORD,
	WaitingRoom = WAITING_ROOM,
	JoinBeforeHost = JOIN_AFTER_HOST,
}
public enum EIndicatorAreaStretchMode
{
	KBYPERCENT,
	KBYMARGIN,
	IndicatorAreaStretchMode_No,
}
public enum EInvitationResultType
{
	SENDING,
	SENT,
	FAILED,
	LIMITED,
	INVITATION_RESULT_EMAIL_OK,
	INVITATION_RESULT_SERVER_STATE_FAILED,
	/// <summary>
	/// INVITATION_RESULT_EMAIL_OK and INVITATION_RESULT_SERVER_STATE_FAILED add 4 and 5, while the
	/// SEND_ names alias SENT (1) and FAILED (2).
	/// </summary>
	INVITATION_RESULT_SEND_SUCCESSED = SENT,
	INVITATION_RESULT_SEND_FAILED = FAILED,
}
public enum EIssuesCategory
{
	AUDIO_ISSUES,
	SHARING_ISSUES,
	VIDEO_ISSUES,
	USABILITY_ISSUES
}
public enum EJoinAction
{
	/// <summary>
	/// JOIN is 0, so an uninitialized EJoinAction reads as JOIN, not NONE (2).
	/// </summary>
	JOIN,
	DIAL_IN,
	NONE,
	SIP,
	WEBINAR_AUDIENCE,
	WEBINAR_PANELIST,
	EJoinActionShow,
}
public enum EJoinNowEventActionType
{
	ACTION_NONE,
	ACTION_JOIN,
	ACTION_DIALIN,
	ACTION_CALL,
	ACTION_CONVERT,
	ACTION_REPLY,
	ACTION_VIEW,
	ACTION_SEND_MESSAGE,
	ACTION_MEET_ASSOCIATE,
	ACTION_JOIN_VIA_SIP
}
public enum EJoinNowEventStatus
{
	IDLE,
	UPCOMING,
	ONGOING,
	END,
	EJoinNowEventStatusJoinable,
}
public enum EJoinNowEventType
{
	EVENT_CALENDAR,
	EVENT_FREE_TIME,
	EVENT_DAY_LABEL,
	EVENT_RECURRING_LABEL
}
public enum ELoggingType
{
	LOGGING_TRACE,
	LOGGING_DEBUG,
	LOGGING_INFO,
	LOGGING_WARN,
	LOGGING_ERROR,
	/// <summary>
	/// Service is 5, after LOGGING_ERROR (4), so a numeric comparison such as level &gt;=
	/// LOGGING_WARN would also match Service.
	/// </summary>
	Service,
	Info = LOGGING_INFO,
	Warn = LOGGING_WARN,
	Error = LOGGING_ERROR,
}
public enum EMediaInfoDisplayMode
{
	NONE,
	SIMPLE,
	FULL,
	Review,
	None = NONE,
	Simple = SIMPLE,
}
public enum EMeetingDisplayStyle
{
	MEETING_DISPLAY_DETAIL,
	MEETING_DISPLAY_HIDE_SUBJECT,
	MEETING_DISPLAY_HIDE_HOST_NAME,
	MEETING_DISPLAY_HIDE_SUBJECT_AND_HOST_NAME,
	MEETING_DISPLAY_CHANGE_SUBJECT,
	MEETING_DISPLAY_HIDE_HOST_NAME_AND_CHANGE_SUBJECT,
	EMeetingDisplayStyleWithoutTitle = MEETING_DISPLAY_HIDE_SUBJECT,
	EMeetingDisplayStyleWithoutOrganizer = MEETING_DISPLAY_HIDE_HOST_NAME,
	EMeetingDisplayStyleWithoutTitleAndOrganizer = MEETING_DISPLAY_HIDE_SUBJECT_AND_HOST_NAME,
	EMeetingDisplayStyleOrganizerAsTitle = MEETING_DISPLAY_CHANGE_SUBJECT,
	EMeetingDisplayStylePrivate = MEETING_DISPLAY_HIDE_HOST_NAME_AND_CHANGE_SUBJECT,
}
public enum EMeetingErrorStatus
{
	DEFAULT_ERROR,
	TAP_UNKNOWN_ERROR,
	TAP_TIME_OUT,
	TAP_SERVER_ERROR,
	TAP_LOCKED_EXCEEDED_CONCURENT_CONF_FOR_OWNER,
	TAP_UNEXPECTED_RESPONSE_ERROR,
	TAP_PARSE_ERROR,
	TAP_INTERNAL_SERVER_ERROR,
	EMeetingErrorStatusUsedUp,
	EMeetingErrorStatusCreateMeetingFailed,
	EMeetingErrorStatusReportCapabilitiesFailed,
	EMeetingErrorStatusRequestAppletFailed,
	EMeetingErrorStatusRequestServerFailed,
	EMeetingErrorStatusUnknow = TAP_UNKNOWN_ERROR,
	EMeetingErrorStatusTimeOut = TAP_TIME_OUT,
}
public enum EMeetingRoomConnectionStatus
{
	CONNECTED,
	SILENT_RECONNECTING,
	FULL_RECONNECTING,
	REJOINING,
	Deactive,
	Connected = CONNECTED,
}
public enum EMeetingState
{
	MEETING_NONE,
	MEETING_JOINED,
	MEETING_INPROCESS,
	MEETING_ENDING,
	PreviewMeeting,
	/// <summary>
	/// NotStarted, InMeeting and Connecting alias values 0 to 2; PreviewMeeting is separate at 4,
	/// after MEETING_ENDING = 3.
	/// </summary>
	NotStarted = MEETING_NONE,
	InMeeting = MEETING_JOINED,
	Connecting = MEETING_INPROCESS,
}
public enum EMeetingTransitionType
{
	MAIN_ROOM_TO_BREAKOUT_ROOM,
	BREAKOUT_ROOM_TO_BREAKOUT_ROOM,
	BREAKOUT_ROOM_TO_MAIN_ROOM
}
public enum EMultiDisplayAction
{
	ENTER,
	LEAVE,
	SWAP,
	UPDATE,
	/// <summary>
	/// None is 4, not 0, so the default value of this enum is ENTER.
	/// </summary>
	None,
	MultiDisplayActionClone,
	MultiDisplayActionExtend,
	MultiDisplayActionPause,
	MultiDisplayActionResume,
}
public enum ENqiStatus
{
	DISCONNECTED,
	POOR,
	MEDIUM,
	GOOD,
	STABLE,
	UNKNOWN,
	None,
	Unset,
	/// <summary>
	/// Excellent aliases STABLE (4), not GOOD (3); None (6) and Unset (7) are distinct from UNKNOWN
	/// (5) and from each other.
	/// </summary>
	Disconnected = DISCONNECTED,
	Poor = POOR,
	Good = GOOD,
	Excellent = STABLE,
}
public enum EReactionAction
{
	NONE = 0x0,
	BE_RIGHT_BACK,
	MULTITASKING,
	RAISE_HAND,
	SLOW_DOWN,
	SPEED_UP,
	REACTIONS_YES,
	REACTIONS_NO,
	THUMB_UP,
	APPLAUSE,
	SURPRISED,
	LAUGHING,
	SAD,
	/// <summary>
	/// None aliases the explicit NONE = 0, which is also the type's default value.
	/// </summary>
	None = NONE,
}
public enum ERecordingStatus
{
	REORDING_NONE,
	REORDING,
	REORDING_PAUSE
}
public enum ERemoteUpgradeFailedReason
{
	NONE,
	UNKNOWN,
	SOFTWARE_UPGRADE_FAILED,
	DOWNLOAD_FAILED,
	FIRMWARE_OR_OS_NOT_SUPPORTED,
	OUT_OF_STORAGE,
	DEVICE_UNAVAILABLE,
	IN_MEETING_OR_CALL,
	AMBIGUOUS_SOFTWARE_VERSION
}
public enum ERemoteUpgradeStatus
{
	NONE,
	UPGRADE_INITIATED,
	UPGRADE_SUCCESSFULLY,
	UPGRADE_FAILED,
	Success = UPGRADE_SUCCESSFULLY,
	Failed = UPGRADE_FAILED,
}
public enum EReportIssueType
{
	REPORT_NONE,
	REPORT_LOGS,
	REPORT_DUMPS,
	REPORT_ALL,
	IssueInCall,
	SelfTest,
	SomethingElse,
}
public enum ERoomType
{
	MAIN_ROOM,
	BREAKOUT_ROOM,
	WEBINARPL_ROOM
}
public enum ERoomsModelType
{
	UN_KNOWN,
	TOUCH_MODEL,
	NORMAL_MODEL,
	AUTO_MODEL,
	/// <summary>
	/// The ERoomsModelType_ names alias TOUCH_MODEL (1), NORMAL_MODEL (2) and AUTO_MODEL (3),
	/// leaving UN_KNOWN (0) without an alias.
	/// </summary>
	ERoomsModelType_HDMI_Touchscreen = TOUCH_MODEL,
	ERoomsModelType_HDMI = NORMAL_MODEL,
	ERoomsModelType_Automatic_Determination = AUTO_MODEL,
}
public enum ERoomsUpcomingEventDisplayStyle
{
	DISPLAY_DETAIL,
	DISPLAY_HIDE_SUBJECT,
	DISPLAY_HIDE_HOST_NAME,
	DISPLAY_HIDE_SUBJECT_AND_HOST_NAME,
	DISPLAY_CHANGE_SUBJECT,
	DISPLAY_HIDE_HOST_NAME_AND_CHANGE_SUBJECT,
	TITLE_END_TIME,
	TITLE_START_END_TIME,
	ORGANIZER_END_TIME,
	ORGANIZER_START_END_TIME,
	ORGANIZER_EMAIL_END_TIME,
}
public enum EShareScreenTabPage
{
	SSTP_DESKTOP_APP,
	SSTP_BROWSER_APP,
	SSTP_PREVIEW_CAMERA,
	SSTP_MANUAL_HDMI_SHARE,
	SSTP_WIRELESSLY,
	/// <summary>
	/// Browser aliases SSTP_BROWSER_APP (1) and Telrario aliases SSTP_DESKTOP_APP (0).
	/// </summary>
	Browser = SSTP_BROWSER_APP,
	Telrario = SSTP_DESKTOP_APP,
}
public enum ESharingPriority
{
	TEXT_FIRST,
	VIDEO_FIRST,
	CUSTOMIZED
}
public enum ESipLayoutUiMode
{
	NONE,
	LOCAL,
	REMOTE,
	SHARING,
	SHARING_THUMBNAIL,
	DominantSpeaker,
	ShareContent,
	DominantSpeakerAndShareContent,
	DominantSpeakerWithThumbnail,
}
public enum ESipVideoViewType
{
	VIDEO_VIEW_TYPE_LOCAL,
	VIDEO_VIEW_TYPE_REMOTE,
	VIDEO_VIEW_TYPE_SHARING_LOCAL,
	VIDEO_VIEW_TYPE_SHARING_REMOTE,
	ActiveSpeakerWithEveryone,
	ActiveSpeakerWithoutEveryone,
	FullScreenRemoteView,
	FullScreenView,
	MainView,
	RemoteView,
	SelfViewSip,
	ShareContentWithEveryone,
	ShareContentWithoutEveryone,
	// Names the view models use for the kinds the SIP meeting view shows.
	LocalDominantSpeaker = ActiveSpeakerWithEveryone,
	RemoteDominantSpeaker = ActiveSpeakerWithoutEveryone,
	/// <summary>
	/// LocalShareContent and RemoteShareContent therefore hold 11 and 12, while the
	/// dominant-speaker names hold 4 and 5.
	/// </summary>
	LocalShareContent = ShareContentWithEveryone,
	RemoteShareContent = ShareContentWithoutEveryone,
}
public enum EStartsType
{
	VERY_POOR,
	POOR,
	MEDIUM,
	GOOD,
	VERY_GOOD,
	/// <summary>
	/// AppDefault is 5, right after VERY_GOOD (4).
	/// </summary>
	AppDefault,
}
public enum EToneType
{
	NONE,
	WELCOME_TO_RCM,
	WAITING_ROOM,
	JOIN_AFTER_HOST,
	RECORDING_STARTED,
	RECORDING_PAUSED
}
public enum EUpgradingResult
{
	START,
	UPGRADING,
	SUCCESS,
	FAILED,
	QueryUpgradeStatus,
	RemindUpgrade,
	ForceQuit,
	/// <summary>
	/// Successful aliases SUCCESS (2), and Failed and UpgradeFailed both alias FAILED (3), so those
	/// two are equal to each other.
	/// </summary>
	Successful = SUCCESS,
	Failed = FAILED,
	UpgradeFailed = FAILED,
}
public enum EUpgradingStatus
{
	IDLE,
	UPGRADING,
	CANCEL,
	start,
	ready,
	done,
	/// <summary>
	/// Start and End alias the lower-case start (3) and done (5); names differing only by case are
	/// distinct identifiers in C#.
	/// </summary>
	Start = start,
	End = done,
}
public enum EVerifyUpgradeResult
{
	NONE,
	AVAILABLE_UPGRADE,
	FORCE_UPGRADE,
	/// <summary>
	/// BlockByVersion and Forbidden are both FORCE_UPGRADE (2), so code cannot tell them apart by
	/// value.
	/// </summary>
	Allowable = AVAILABLE_UPGRADE,
	BlockByVersion = FORCE_UPGRADE,
	Forbidden = FORCE_UPGRADE,
}
public enum EVerticalAlignment
{
	KTOP,
	KCENTER,
	KBOTTOM,
	/// <summary>
	/// VerticalAlignment_Center aliases KCENTER (1).
	/// </summary>
	VerticalAlignment_Center = KCENTER,
}

/*
 * Defines the enums used by the room host interfaces, covering meeting and participant kinds,
 * sharing, camera tracking, scheduler state, sign-in errors, theme colors, upcoming-event display,
 * ultrasonic playback, voice input and run mode. Most members have explicit numbers. Many enums
 * also add alias members that reuse an existing value, so one number can have several names.
 * Stored or exchanged values depend on these numbers, so inserting or renumbering a member changes
 * what existing values mean.
 */
using System;

namespace Ixvalin
{
    #region INOUT_Enum
    // -- Type declaration: ERseMeetingType
    public enum ERseMeetingType
    {
        BELDAVO = 0,
        SIP = 1,
        WEBINAR_PANELIST = 2,
        WEBINAR_AUDIENCE = 3,
        PHONE_CALL = 4,
        BREAKOUT_ROOMS = 5,
        /// <summary>
        /// MeetingTypeUnlink has no initializer, so it takes the previous value plus one.
        /// BREAKOUT_ROOMS is 5, so this is 6, and any member inserted above it would shift it.
        /// </summary>
        MeetingTypeUnlink,
        /// <summary>
        /// This is an alias of PHONE_CALL (4). Because both names share one value, a switch cannot
        /// list both as case labels (a duplicate-label compile error), and ToString on 4 may return
        /// either name.
        /// </summary>
        MeetingTypePstn = PHONE_CALL,
    }

    // -- Type declaration: ERoomParticipantRole
    public enum ERoomParticipantRole
    {
        NORMAL = 0,
        HOST = 1,
        MODERATOR = 2,
        WEBINAR_PANELIST = 3,
        WEBINAR_CO_HOST = 4,
        WEBINAR_HOST = 5,
        /// <summary>
        /// These aliases equal HOST (1) and MODERATOR (2), so comparisons by value treat each pair
        /// as one role.
        /// </summary>
        ROOM_PARTICIPANT_ROLE_HOST = HOST,
        ROOM_PARTICIPANT_ROLE_MODERATOR = MODERATOR,
    }

    // -- Type declaration: ESharingDisplayType
    public enum ESharingDisplayType
    {
        DISPLAY_1 = 0,
        DISPLAY_2 = 1,
        /// <summary>
        /// BOTH is its own value, 2, not a bit combination of DISPLAY_1 (0) and DISPLAY_2 (1). The
        /// enum has no Flags attribute, so code must compare against BOTH directly rather than
        /// mask.
        /// </summary>
        BOTH = 2
    }

    // -- Type declaration: ESuperResolutionStatus
    public enum ESuperResolutionStatus
    {
        K_NOT_AVAILABLE = 0,
        K_NOT_PROCESSING = 1,
        K_PROCESSING = 2
    }

    // -- Type declaration: ETrackingMode
    public enum ETrackingMode
    {
        OFF = 0,
        POLY_FRAME_GROUP = 1,
        POLY_FRAME_SPEAKER = 2,
        POLY_PEOPLE_FRAME = 3,
        YEALINK_AUTO_FRAMING = 4,
        YEALINK_SPEAKER_TRACKING = 5,
        YEALINK_PIP_MODE = 6,
        YEALINK_MULTI_FOCUS = 7,
        YEALINK_SMALL_FOV = 8,
        /// <summary>
        /// Numbers are not grouped by name prefix: this member (9) and the last one (13) extend
        /// prefix groups that ended earlier. A prefix therefore cannot be tested with one min/max
        /// range.
        /// </summary>
        POLY_FRAME_PRESENTER = 9,
        NEAT_FRAMING_GROUP = 10,
        NEAT_FRAMING_INDIVIDUAL = 11,
        NEAT_FRAMING_SPEAKER = 12,
        YEALINK_PRESENTER_TRACKING = 13
    }
    
    // -- Type declaration: ESchedulerReserveStatus
    public enum ESchedulerReserveStatus
    {
        KRESERVE = 0,
        KRESERVE15M = 1,
        KRESERVE30M = 2,
        KRESERVE45M = 3,
        KRESERVE60M = 4
    }
    
    // -- Type declaration: ESchedulerRoomStatus
    public enum ESchedulerRoomStatus
    {
        KAVAILABLE = 0,
        KBUSY = 1,
        KWAITING = 2
    }

    // -- Type declaration: ESelfViewType
    public enum ESelfViewType
    {
        NONE = 0,
        SHOW = 1,
        HIDE = 2
    }

    // -- Type declaration: EShareGuideTab
    public enum EShareGuideTab
    {
        HDMI = 0,
        CAMERA = 1,
        WIRELESS = 2,
        DEFAULT = 3,
        /// <summary>
        /// Share has no initializer and follows DEFAULT (3), so its value is 4.
        /// </summary>
        Share,
    }

    // -- Type declaration: EShowExistRoomsAlertType
    public enum EShowExistRoomsAlertType
    {
        EXIST_ROOMS_CONTROLLER = 0,
        EXIST_ROOMS_SYSTEM = 1,
        EXIST_ROOMS_DEVICES = 2,
        EXIST_ROOMS_CONTROLLER_IN_MEETING = 3,
        EXIST_ROOMS_SYSTEM_IN_MEETING = 4,
        EXIST_ROOMS_DEVICES_IN_MEETING = 5,
        EXIST_OLD_WIN_ROOMS_SYSTEM = 6,
        EXIST_OLD_WIN_ROOMS_DEVICES = 7,
        FAILED_TO_CHECK_EXIST_ROOMS = 8,
        EXIST_ROOMS_SCHEDULER = 9,
        /// <summary>
        /// ActiveMeeting and None follow EXIST_ROOMS_SCHEDULER (9) without initializers, so they
        /// are 10 and 11. None is therefore not zero, and default(EShowExistRoomsAlertType) is
        /// EXIST_ROOMS_CONTROLLER.
        /// </summary>
        ActiveMeeting,
        None,
        /// <summary>
        /// Every member from here down is an alias of a value defined above. They add names but no
        /// values, so the distinct values stay 0 through 11.
        /// </summary>
        EXIST_ROOMS_DEVICE = EXIST_ROOMS_DEVICES,
        EXIST_OLD_WIN_ROOMS_DEVICE = EXIST_OLD_WIN_ROOMS_DEVICES,
        EXIST_ROOMS_SYSTEM_INMEETING = EXIST_ROOMS_SYSTEM_IN_MEETING,
        FAILED_TO_CHECK_EXIST_ROOMS2 = FAILED_TO_CHECK_EXIST_ROOMS,
        ExistRoomsSystem = EXIST_ROOMS_SYSTEM,
        ExistRoomsSystemInMeeting = EXIST_ROOMS_SYSTEM_IN_MEETING,
        ExistOldWinRoomsSystem = EXIST_OLD_WIN_ROOMS_SYSTEM,
        FailedToCheckExistRooms = FAILED_TO_CHECK_EXIST_ROOMS,
    }

    // -- Type declaration: ESignInoutErrorCode
    public enum ESignInoutErrorCode
    {
        NO_ERROR_CODE = 0,
        NETWORK_NOT_AVAILABLE = 1,
        INVALID_LOGIN = 2,
        ACCOUNT_LOCKED = 3,
        REQUEST_TIMEOUT = 4,
        RC_ACCOUNT_EXTENSION_MISMATCH = 5,
        NO_ROOM_ADMIN_MEETING_PERMISSION = 6,
        NO_ROOMS_EXTENSION = 7,
        RC_NO_GLIP_PERMISSION = 8,
        SERVICE_OFFLINE = 9,
        DUPLICATE_EMAIL = 10,
        INVALID_CREDENTIALS = 11,
        LOGIN_RE_AUTHORIZE = 12,
        EMAIL_CONFIRM_REQUIRED = 13,
        EMAIL_ADMIN_CONFIRM_REQUIRED = 14,
        NOT_AUTHORIZED = 15,
        ALREADY_LOGIN = 16,
        LOG_OUT = 17,
        FORCE_LOGOUT = 18,
        EXTENSION_NOT_FOUND = 19,
        FORCE_LOGOUT_AND_LOGIN = 20,
        AUTHRORIZATION_PENDING = 21,
        INVALID_GRANT = 22,
        RC_ACCOUNT_MISMATCH = 23,
        UNKNOWN_ERROR = 24,
        /// <summary>
        /// These four count on from UNKNOWN_ERROR (24): RoomDeleted is 25, SignInOutInProgress 26,
        /// NO_ROOMS 27 and RINGOUT_DEVICE_NOT_ASSIGNED 28. A code inserted above them would
        /// renumber all four.
        /// </summary>
        RoomDeleted,
        SignInOutInProgress,
        NO_ROOMS,
        RINGOUT_DEVICE_NOT_ASSIGNED,
        /// <summary>
        /// The rest are aliases only. Value 0 has four names (NO_ERROR_CODE, ECODE_SUCCESS, NONE,
        /// None), and NONE and None can coexist because C# member names are case-sensitive. Value 1
        /// also has four names, and UNKNOWN_ERROR (24) is also Others.
        /// </summary>
        ECODE_SUCCESS = NO_ERROR_CODE,
        ECODE_NETWORK = NETWORK_NOT_AVAILABLE,
        ECODE_INCORRECT_USERNAME_PASSWORD = INVALID_LOGIN,
        ECODE_ACCOUNT_IS_LOCKED = ACCOUNT_LOCKED,
        ECODE_REQUEST_TIMEOUT = REQUEST_TIMEOUT,
        ECODE_EXTENSION_MISMATCH = RC_ACCOUNT_EXTENSION_MISMATCH,
        ECODE_ROOMACCOUNT_HAVENO_ADMIN_PERMISSIONS = NO_ROOM_ADMIN_MEETING_PERMISSION,
        ECODE_MYROOM_IS_UNCONFIGURED = NO_ROOMS_EXTENSION,
        NONE = NO_ERROR_CODE,
        None = NO_ERROR_CODE,
        NO_INTERNET = NETWORK_NOT_AVAILABLE,
        NetWorkNotReachable = NETWORK_NOT_AVAILABLE,
        NoInternetConnection = NETWORK_NOT_AVAILABLE,
        API_REQUEST_TIMEOUT = REQUEST_TIMEOUT,
        IncorrectEmailOrPassword = INVALID_LOGIN,
        AccountLocked = ACCOUNT_LOCKED,
        AccountNoPermission = NO_ROOM_ADMIN_MEETING_PERMISSION,
        AccountNotConfigured = NO_ROOMS_EXTENSION,
        UsernameDoesNotMatch = RC_ACCOUNT_MISMATCH,
        Others = UNKNOWN_ERROR,
    }

    // -- Type declaration: ESpringColorKey
    public enum ESpringColorKey
    {
        /// <summary>
        /// Values run from 0 to 65 with no gaps, so there are 66 members and any integer in that
        /// range names exactly one of them.
        /// </summary>
        AI_ACCENT = 0,
        AI_ACCENT_T10 = 1,
        AI = 2,
        AI_T10 = 3,
        PRIMARY_B = 4,
        PRIMARY_B_HIGH_CONTRAST = 5,
        PRIMARY_F = 6,
        PRIMARY_F_HIGH_CONTRAST = 7,
        PRIMARY_T10 = 8,
        PRIMARY_B_T20 = 9,
        PRIMARY_F_T20 = 10,
        PRIMARY_T80 = 11,
        COBRANDING = 12,
        COBRANDING_HIGH_CONTRAST = 13,
        COBRANDING_F = 14,
        COBRANDING_ACCENT = 15,
        COBRANDING_ON_BASE = 16,
        COBRANDING_ON_BASE_HIGH_CONTRAST = 17,
        COBRANDING_ON_ACCENT = 18,
        COBRANDING_ON_ACCENT_T10 = 19,
        COBRANDING_ON_ACCENT_T20 = 20,
        SUCCESS = 21,
        SUCCESS_F = 22,
        SUCCESS_HIGH_CONTRAST = 23,
        SUCCESS_T10 = 24,
        SUCCESS_T20 = 25,
        DANGER = 26,
        DANGER_F = 27,
        DANGER_HIGH_CONTRAST = 28,
        DANGER_T10 = 29,
        DANGER_T20 = 30,
        WARNING = 31,
        WARNING_F = 32,
        WARNING_HIGH_CONTRAST = 33,
        WARNING_T10 = 34,
        WARNING_T20 = 35,
        NEUTRAL_BASE = 36,
        NEUTRAL_B0 = 37,
        NEUTRAL_B1 = 38,
        NEUTRAL_B2 = 39,
        NEUTRAL_B3 = 40,
        NEUTRAL_B4 = 41,
        NEUTRAL_B5 = 42,
        NEUTRAL_W0 = 43,
        NEUTRAL_STATIC_B0 = 44,
        NEUTRAL_STATIC_W0 = 45,
        NEUTRAL_HIGH_CONTRAST = 46,
        NEUTRAL_HIGH_CONTRAST_DISCRETE = 47,
        NEUTRAL_HIGH_CONTRAST_W0 = 48,
        NEUTRAL_HIGH_CONTRAST_B0 = 49,
        NEUTRAL_HIGH_CONTRAST_INVERTED_B0 = 50,
        NEUTRAL_B0_T0 = 51,
        NEUTRAL_B0_T10 = 52,
        NEUTRAL_B0_T20 = 53,
        NEUTRAL_B0_T30 = 54,
        NEUTRAL_B0_T50 = 55,
        NEUTRAL_B4_T50 = 56,
        NEUTRAL_B5_T90 = 57,
        NEUTRAL_W0_T0 = 58,
        NEUTRAL_W0_T10 = 59,
        NEUTRAL_W0_T20 = 60,
        NEUTRAL_W0_T80 = 61,
        NEUTRAL_STATIC_B0_T10 = 62,
        NEUTRAL_STATIC_B0_T20 = 63,
        NEUTRAL_STATIC_W0_T10 = 64,
        NEUTRAL_STATIC_W0_T20 = 65
    }

    // -- Type declaration: ESpringThemeMode
    public enum ESpringThemeMode
    {
        LIGHT = 0,
        DARK = 1,
        /// <summary>
        /// Light and Dark differ from LIGHT and DARK only in case and share their values.
        /// ESpringThemeModeLightMode is a third name for 0.
        /// </summary>
        Light = LIGHT,
        Dark = DARK,
        ESpringThemeModeLightMode = LIGHT,
    }

    // -- Type declaration: EUpcomingEventDisplayStyle
    public enum EUpcomingEventDisplayStyle
    {
        DISPLAY_DETAIL = 0,
        DISPLAY_HIDE_SUBJECT = 1,
        DISPLAY_HIDE_HOST_NAME = 2,
        DISPLAY_HIDE_SUBJECT_AND_HOST_NAME = 3,
        DISPLAY_CHANGE_SUBJECT = 4,
        DISPLAY_HIDE_HOST_NAME_AND_CHANGE_SUBJECT = 5
    }

    // -- Type declaration: EUpcomingEventStatus
    public enum EUpcomingEventStatus
    {
        IDLE = 0,
        UPCOMING = 1,
        ONGOING = 2,
        END = 3
    }

    // -- Type declaration: EUpcomingLocalizationType
    public enum EUpcomingLocalizationType
    {
        NO_TITLE = 0,
        PRIVATE_MEETING = 1,
        ROOMS_NAME_MEETING = 2,
        ORGANIZER_NAME_MEETING = 3,
        PRIVATE_WEBINAR = 4,
        /// <summary>
        /// Each K-prefixed name aliases one of the five values above, 0 through 4, in the same
        /// order.
        /// </summary>
        KEUpcomingMeetingNoTitle = NO_TITLE,
        KEUpcomingMeetingPrivate = PRIVATE_MEETING,
        KEUpcomingMeetingSelf = ROOMS_NAME_MEETING,
        KEUpcomingMeetingOther = ORGANIZER_NAME_MEETING,
        KEUpcomingWebinarPrivate = PRIVATE_WEBINAR,
    }

    // -- Type declaration: EUltrasonicError
    public enum EUltrasonicError
    {
        NOT_INITIALIZED = 0,
        PLAYBACK_UNAVAILABLE = 1,
        RMX_UNAVAILABLE = 2,
        DEVICE_ID_EMPTY = 3,
        DEVICE_ID_INVALID = 4,
        DEVICE_ID_OUT_OF_RANGE = 5,
        INVALID_PLAYBACK_DATA = 6,
        GENERATION_FAILED = 7,
        UNSUPPORTED_OUTPUT_FORMAT = 8,
        PLAYBACK_START_FAILED = 9,
        PLAYBACK_STOP_FAILED = 10,
        PLAYBACK_RUNTIME_FAILED = 11
    }

    // -- Type declaration: EUltrasonicState
    public enum EUltrasonicState
    {
        STOPPED = 0,
        STARTING = 1,
        PLAYING = 2,
        STOPPING = 3,
        FAILED = 4,
        /// <summary>
        /// Only PLAYING (2) and STOPPED (0) get aliases. STARTING, STOPPING and FAILED have one
        /// name each.
        /// </summary>
        UltrasonicStateStart = PLAYING,
        UltrasonicStateStop = STOPPED,
    }

    // -- Type declaration: EVoiceInputError
    public enum EVoiceInputError
    {
        NONE = 0,
        NO_MICROPHONE = 1,
        PERMISSION_DENIED = 2,
        NETWORK_ERROR = 3,
        RECOGNITION_FAILED = 4,
        TIMEOUT = 5,
        HOST_DISCONNECTED = 6,
        /// <summary>
        /// The aliases cover values 1 through 4. NONE (0), TIMEOUT (5) and HOST_DISCONNECTED (6)
        /// have only one name each.
        /// </summary>
        EVoiceInput_Error_Device = NO_MICROPHONE,
        EVoiceInput_Error_Permission = PERMISSION_DENIED,
        EVoiceInput_Error_Connection = NETWORK_ERROR,
        EVoiceInput_Error_Service = RECOGNITION_FAILED,
    }

    // -- Type declaration: EVoiceInputState
    public enum EVoiceInputState
    {
        IDLE = 0,
        CHECKING = 1,
        HOST_RECORDING = 2,
        COMPLETING = 3,
        ERROR_STATE = 4
    }

    // -- Type declaration: ERoomsMode
    public enum ERoomsMode
    {
        /// <summary>
        /// IConnectorPaircodeViewModelController.checkRoomDeviceExist takes a value of this enum as
        /// its mode argument.
        /// </summary>
        K_CONTROLLER = 0,
        K_SCHEDULER = 1,
        K_HOST = 2
    }
    #endregion // INOUT_Enum
}

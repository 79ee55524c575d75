/*
 * Declares int-backed enums for app stages, meeting errors, layouts, icons, reactions and network
 * state, plus fixed-size opaque structs that reserve space for native objects inside managed
 * layouts. Nothing here executes; explicit numbers fix most values regardless of member order.
 * Several enums give one value more than one name. A few mix explicit values with implicit ones
 * that count on from the previous member, so the numbers, not the names, decide what a comparison
 * or cast matches.
 */
namespace Ixvalin {
    /// <summary>
    /// Grey has no initializer, so it takes RED + 1 = 4. The two eIxvalin names are aliases of 1
    /// and 3, and ORANGE (2) has no eIxvalin alias. Because aliases share a value, Enum.ToString on
    /// 1 may print either name, and a switch cannot list both names of one value as separate cases.
    /// </summary>
    public enum ColorOfAutoCloseInBR : int {
        BR_AUTOCLOSE_UNKNOWN = 0,
        BR_AUTOCLOSE_GREEN = 1,
        BR_AUTOCLOSE_ORANGE = 2,
        BR_AUTOCLOSE_RED = 3,
        eIxvalinColorOfAutoCloseInBR_Grey,
        eIxvalinColorOfAutoCloseInBR_Green = BR_AUTOCLOSE_GREEN,
        eIxvalinColorOfAutoCloseInBR_Red = BR_AUTOCLOSE_RED,
    }
    /// <summary>
    /// Forty bytes reserved for a native object whose contents no member here reads. The single
    /// long only sets 8-byte alignment and fills the first slot, and the Size argument pads out the
    /// rest. Copying the struct by value copies all 40 bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 40)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct CriticaSection {
        private long storage;
    }
    /// <summary>
    /// FULL is 0, so default(DiagnosisType) and any unset field mean a full diagnosis.
    /// BasicDiagnosis and FullDiagnosis are second names for 1 and 0, not new values.
    /// </summary>
    public enum DiagnosisType : int {
        FULL = 0,
        BASIC = 1,
        API_SERVICE = 2,
        SIGNALING = 3,
        WEBRTC_MEDIA = 4,
        ROOMS_SERVICE = 5,
        THIRD_PARTY_SIP = 6,
        BasicDiagnosis = BASIC,
        FullDiagnosis = FULL,
    }
}

/// <summary>
/// Opaque 16-byte native handles. Size = 16 reserves the full native footprint even though only one
/// 8-byte long is declared. Changing Size would desynchronise the layout shared with native code.
/// The same rule holds for every handle struct below.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle01 {
    /// <summary>
    /// Its long type gives the struct 8-byte alignment; no member of the struct reads or writes it.
    /// </summary>
    private long handle;
}
/// <summary>
/// The two named controller handles have exactly the layout of the numbered ones. Like
/// NativeHandle01, they sit in the global namespace rather than in Ixvalin. As distinct struct
/// types, one cannot be assigned or passed where another handle type is expected without an
/// explicit reinterpretation.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeAnalyticsController {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeAndonTraceController {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle04 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle05 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle06 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle07 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle08 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle09 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle10 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle11 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle12 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle13 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle14 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle15 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle16 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle17 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle18 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle19 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle20 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle21 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle22 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle23 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle24 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle25 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle26 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle27 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle28 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle29 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle30 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle31 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle32 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle33 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle34 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle35 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle36 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle37 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle38 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle39 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle40 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle41 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle42 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle43 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle44 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle45 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle46 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle47 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle48 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle49 {
    private long handle;
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle50 {
    private long handle;
}
/// <summary>
/// NativeHandle51 closes a run of fifty-one handle types with this identical layout, counting
/// NativeHandle01 and the two named controllers. A new handle needs both attributes and Size = 16
/// to keep that layout.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeHandle51 {
    private long handle;
}

namespace Ixvalin {
    /// <summary>
    /// Values run 0 to 5 with no gaps. K_UNKNOW is 0, so an uninitialized stage reads as unknown
    /// rather than as any real stage.
    /// </summary>
    public enum EAppMainStage : int {
        K_UNKNOW = 0,
        K_NOT_LOGIN = 1,
        K_IDEL = 2,
        K_CONNECTING = 3,
        K_HOLDING = 4,
        K_IN_MEETING = 5,
    }
    /// <summary>
    /// Numbered independently of EAppMainStage, so the same integer means different things in each:
    /// 3 is K_CONNECTING there but K_SELECTROOM here, and converting between them through int mixes
    /// up the meanings.
    /// </summary>
    public enum EAppSubStage : int {
        K_UNKNOW = 0,
        K_PAIRING = 1,
        K_LOGING = 2,
        K_SELECTROOM = 3,
        K_HOME = 4,
        K_RINGING = 5,
        K_SCHEDULING = 6,
        K_JOINING = 7,
        K_WAITING_ROOM = 8,
        K_LOCKED_ROOM = 9,
        K_AUTHENTICATION = 10,
        K_PRESENTATION = 11,
        K_NORMAL_MEETING = 12,
        K_BR_MEETING = 13,
        K_ENDING = 14,
    }
    /// <summary>
    /// There is no NONE member. TRANSITION_BEGIN is 0, so a zero-initialized field cannot be told
    /// apart from a real transition-begin event.
    /// </summary>
    public enum EBreakoutRoomsEventType : int {
        TRANSITION_BEGIN = 0,
        TRANSITION_END = 1,
        BREAKOUT_ROOMS_OPEN = 2,
        BREAKOUT_ROOMS_CLOSED = 3,
        TIMER_UPDATE = 4,
    }
    public enum ECheckInStatus : int {
        UNAVAILBLE = 0,
        AVAILABLE = 1,
        CHECKEDIN = 2,
    }
    public enum EDisplayLabel : int {
        PRIMARY = 0,
        SECONDARY = 1,
    }
    /// <summary>
    /// EDisplayLabel puts PRIMARY at 0, while this enum reserves 0 for NONE and puts PRIMARY at 1.
    /// An int cast between them therefore shifts by one: EDisplayLabel.SECONDARY (1) becomes
    /// EEditDisplayIndicator.PRIMARY. The numbered names are aliases of 1 and 2.
    /// </summary>
    public enum EEditDisplayIndicator : int {
        NONE = 0,
        PRIMARY = 1,
        SECONDARY = 2,
        EditDisplayIndicator1 = PRIMARY,
        EditDisplayIndicator2 = SECONDARY,
    }
    /// <summary>
    /// Nine categories, 0 (FREQUENTLY) through 8 (FLAGS), with no gaps, so FLAGS + 1 = 9 equals the
    /// member count.
    /// </summary>
    public enum EEmojiCategory : int {
        FREQUENTLY = 0,
        PEOPLE = 1,
        NATURE = 2,
        FOODS = 3,
        ACTIVITY = 4,
        PLACES = 5,
        OBJECTS = 6,
        SYMBOLS = 7,
        FLAGS = 8,
    }
    /// <summary>
    /// TAPPING_OUTSIDE is 0, so an unset dismiss type reads as a tap outside rather than as no
    /// dismissal.
    /// </summary>
    public enum EGuideDismissType : int {
        TAPPING_OUTSIDE = 0,
        TAPPING_CLOSE = 1,
        LOST_ANCHOR = 2,
        TIME_OUT = 3,
        GO_NEXT = 4,
    }
    public enum EGuideStyle : int {
        TOOLTIP_SEQUENCE = 0,
        BLOCK_TOOLTIP_SEQUENCE = 1,
    }
    /// <summary>
    /// The four corners take 0 to 3. NONE, THUMBNAIL_END and Default have no initializer and count
    /// on to 4, 5 and 6, so Default here is 6, while default(EIconPosition) is LEFT_TOP. The other
    /// eight names alias the corners; for example, TopRight and EIconTopRight both equal RIGHT_TOP
    /// = 2. As a result, Enum.GetNames lists fifteen names for seven values.
    /// </summary>
    public enum EIconPosition : int {
        LEFT_TOP = 0,
        LEFT_BOTTOM = 1,
        RIGHT_TOP = 2,
        RIGHT_BOTTOM = 3,
        NONE,
        THUMBNAIL_END,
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
    /// <summary>
    /// Eight names but only two values, NORMAL = 0 and LARGE = 1. Here Default does equal the zero
    /// value, unlike EIconPosition.Default.
    /// </summary>
    public enum EIconSize : int {
        NORMAL = 0,
        LARGE = 1,
        Default = NORMAL,
        Large = LARGE,
        eIconSmall = NORMAL,
        eIconBig = LARGE,
        EIconSize1x = NORMAL,
        EIconSize2x = LARGE,
    }
    /// <summary>
    /// Numerically this lines up with EMeetingLayoutType for 0 to 4 (none, gallery, active speaker,
    /// content only, film strip). It does not line up with ELayoutMode, where ACTIVE_SPEAKER is 0
    /// and FILM_STRIP is 2. EMeetingLayoutType has no 5 or 6 to match the two sharing values.
    /// </summary>
    public enum EIconType : int {
        NONE = 0,
        GALLERY = 1,
        ACTIVE_SPEAKER = 2,
        CONTENT_ONLY = 3,
        FILM_STRIP = 4,
        SHARING_FILM_STRIP = 5,
        SHARING_ACTIVE_SPEAKER = 6,
    }
    /// <summary>
    /// NONE is 2, not 0. The zero value is JOIN, so an unset action reads as a join.
    /// EJoinActionShow has no initializer and follows WEBINAR_PANELIST = 5, giving 6.
    /// </summary>
    public enum EJoinAction : int {
        JOIN = 0,
        DIAL_IN = 1,
        NONE = 2,
        SIP = 3,
        WEBINAR_AUDIENCE = 4,
        WEBINAR_PANELIST = 5,
        EJoinActionShow,
    }
    /// <summary>
    /// Cast to EIconType through int, most values change meaning. ELayoutMode.FILM_STRIP (2)
    /// becomes EIconType.ACTIVE_SPEAKER, ACTIVE_SPEAKER (0) becomes NONE, and
    /// CONTENT_WITH_FILMSTRIP (5) becomes SHARING_FILM_STRIP. Only GALLERY (1) and CONTENT_ONLY (3)
    /// keep their names.
    /// </summary>
    public enum ELayoutMode : int {
        ACTIVE_SPEAKER = 0,
        GALLERY = 1,
        FILM_STRIP = 2,
        CONTENT_ONLY = 3,
        CONTENT_WITH_SPEAKER = 4,
        CONTENT_WITH_FILMSTRIP = 5,
    }
    /// <summary>
    /// This enum is not marked [Flags]. MIRROR_SHARING_MODE | DUAL_LAYOUT_MODE gives 3, which has
    /// no member, so ToString prints it as the bare number 3.
    /// </summary>
    public enum ELayoutModeFeature : int {
        NONE = 0,
        MIRROR_SHARING_MODE = 1,
        DUAL_LAYOUT_MODE = 2,
    }
    /// <summary>
    /// LEGACY is 0, so a default or unset value selects the legacy type; V2_CUSTOM is 2.
    /// </summary>
    public enum ELayoutViewModelType : int {
        LEGACY = 0,
        V2 = 1,
        V2_CUSTOM = 2,
    }
    /// <summary>
    /// Reasons run 0 to 16 without gaps, and K_UNKNOW is 0. There are no aliases, so each number
    /// has exactly one name when logged or switched on.
    /// </summary>
    public enum ELeaveMeetingReason : int {
        K_UNKNOW = 0,
        K_MOVE_TO_WR = 1,
        K_BY_ACTION = 2,
        K_ON_ERROR = 3,
        K_MEETING_ENDED = 4,
        K_MEETINGERROR_NOT_SUPPORT_E2EE = 5,
        K_DEVICE_NOT_SUPPORT_E2EE = 6,
        K_END_HDMI_SHARE = 7,
        K_MEETING_LOCKED = 8,
        K_ON_DENIED = 9,
        K_END_MEETING = 10,
        K_TOUCH = 11,
        K_LOST_LC_CONNECTION = 12,
        K_DEBUG = 13,
        K_PREPARE_PROXIMITY_TIMEOUT = 14,
        K_TOUCH_END_MEETING = 15,
        K_END_WIRELESS_SHARE = 16,
    }
    /// <summary>
    /// LIVE_TRANSCRIPTION_STATUS_NONE is a second name for NONE (0). RESUME (3) is its own value,
    /// distinct from STARTED (1), so a comparison against STARTED does not match RESUME.
    /// </summary>
    public enum ELiveTranscriptionStatus : int {
        NONE = 0,
        STARTED = 1,
        PAUSED = 2,
        RESUME = 3,
        STOPPED = 4,
        LIVE_TRANSCRIPTION_STATUS_NONE = NONE,
    }
    /// <summary>
    /// STATUS_OK is 0, so default(EMeetingError) means no error. Codes 0 to 78 are contiguous, and
    /// MAX_ERROR = 79 sits one past the last, so value &gt;= 0 &amp;&amp; value &lt; MAX_ERROR
    /// holds for every other member and fails for MAX_ERROR itself.
    /// </summary>
    public enum EMeetingError : int {
        STATUS_OK = 0,
        TAP_SERVER_ERROR = 1,
        TAP_NO_NETWORK_ERROR = 2,
        TAP_NOT_AUTHORIZED_ERROR = 3,
        TAP_TIMEOUT_ERROR = 4,
        TAP_UNKNOWN_ERROR = 5,
        TAP_NOTIFICATION_SERVICE_ERROR = 6,
        TAP_NOT_FOUND_ERROR = 7,
        TAP_NOT_FOUND_BRIDGE_ERROR = 8,
        TAP_NOT_FOUND_CALL_ERROR = 9,
        TAP_UNEXPECTED_RESPONSE_ERROR = 10,
        TAP_INTERNAL_ERROR = 11,
        TAP_PARSE_ERROR = 12,
        TAP_LOCKED_CONFERENCE = 13,
        TAP_INTERNAL_SERVER_ERROR = 14,
        TAP_WAITING_HOST_CONFERENCE = 15,
        VAS_CLOSED_CONNECTION_ERROR = 16,
        VAS_PARSE_MESSAGE_ERROR = 17,
        MEDIA_ERROR_SESSION_NOT_EXIST = 18,
        MEDIA_ERROR = 19,
        CHECK_VERSION_NEED_FULL_RECOVERY_ERROR = 20,
        CHECK_VERSION_NEED_RECOVERY_ERROR = 21,
        PUBNUB_SUBSCRIBE_ERROR = 22,
        TAP_TERMINATE = 23,
        TAP_LOCKED_CAPACITY_LIMIT_EXCEEDED = 24,
        TAP_LOCKED_EXCEEDED_CONCURENT_CONF = 25,
        TAP_LOCKED_EXCEEDED_CONCURENT_CONF_FOR_OWNER = 26,
        TAP_FAILED_SAVE_PMI = 27,
        NEED_PASSWORD = 28,
        PLAN_LIMITS_EXCEEDED = 29,
        NO_AUTHORIZED = 30,
        JOIN_MEETING_NO_AUTHORIZED = 31,
        JOIN_MEETING_NON_COWORKER_AND_NO_LOGIN = 32,
        JOIN_MEETING_NON_COWORKER = 33,
        NETWORK_NOREACHEABLE_FOR_2_MINUTES = 34,
        NUMBER_FORMAT_IS_NOT_POSSIBLE = 35,
        NUMBER_FORMAT_IS_NOT_VALID = 36,
        INVALIDA_COUNTRY_CALLING_CODE = 37,
        INTERNATIONAL_CALLS_ARE_FORBIDDEN_WITHOUT_MODERATOR = 38,
        CREATION_OF_DIAL_NOT_ALLOWED = 39,
        WAITING_ROOM = 40,
        MOVED_TO_WAITING_ROOM = 41,
        DENIED_FROM_WAITING_ROOM = 42,
        BREAKOUT_ROOMS_TRANSITION = 43,
        JOIN_MEETING_HOST_DISABLED = 44,
        MEDIA_RESET = 45,
        MEETING_IN_BR_TRANSITION = 46,
        CURRENT_VERSION_E2EE_INCONOATIBLE = 47,
        E2EE_MEETING_NOT_SUPPORTED = 48,
        RESTRICTED_TURN_ON_E2EE = 49,
        NO_PARTICIPANT_IN_MEETING = 50,
        CANNOT_DIAL_WITHOUT_MODERATOR = 51,
        WEBINAR_ERROR_INVALID_URL = 52,
        WEBINAR_ERROR_ENDED = 53,
        WEBINAR_ERROR_RESTRICT = 54,
        WEBINAR_ERROR_RESTRICT_EMAIL_INVALID = 55,
        WEBINAR_ERROR_CAPACITY_FULL = 56,
        WEBINAR_ERROR_SERVER_ERROR = 57,
        WEBINAR_ERROR_HOST_LOCK_WEBINAR = 58,
        WEBINAR_ERROR_ROLE_NOT_SUPPORT = 59,
        WEBINAR_ERROR_EMAIL_NOT_MATCH = 60,
        WEBINAR_ERROR_ATTENDEE_NEED_SIGN_IN = 61,
        WEBINAR_ERROR_PANELIST_NEED_SIGN_IN = 62,
        WEBINAR_ERROR_PASSWORD_ERROR = 63,
        WEBINAR_ERROR_EXPIRED = 64,
        WEBINAR_ERROR_PANELIST_SIGN_IN_REQUIRED = 65,
        SIP_TLS_ERROR = 66,
        MANUALLY_CANCELLED = 67,
        WEBINAR_ERROR_RESTRICT_USE_OTHER_LINK = 68,
        VCG_CONNECT_FAILED = 69,
        NOT_COMPATIBLE = 70,
        CANNOT_JOIN_OTHER_BRAND_WEBINAR_MEETING = 71,
        TAP_CANCELLED_ERROR = 72,
        TAP_NO_RESPONSE_MODEL_ERROR = 73,
        TAP_NO_CONFERENCE_BRIDGE_ERROR = 74,
        VIDEO_CALL_RCID_NOT_MATCH = 75,
        CALL_ENDED = 76,
        THE_MEETING_HAS_ENDED = 77,
        REMOVED_MEETING_FROM_HOST = 78,
        /// <summary>
        /// Every value above is explicit. A new code inserted just before this line without an
        /// initializer would take 78 + 1 = 79 and silently become an alias of MAX_ERROR.
        /// </summary>
        MAX_ERROR = 79,
    }
    public enum EMeetingLayoutType : int {
        NONE = 0,
        GALLERY_VIEW = 1,
        ACTIVE_SPEAKER_VIEW = 2,
        CONTENT_ONLY_VIEW = 3,
        FILM_STRIP_VIEW = 4,
    }
    /// <summary>
    /// Invalid has no initializer and follows OTHERS = 4, so it is 5. Wifi, Ethernet, Mobile and
    /// Other are aliases of 1, 2, 3 and 4. OFFLINE is 0, so an unset network type reads as offline.
    /// </summary>
    public enum ENetworkType : int {
        OFFLINE = 0,
        WIFI = 1,
        WIRED = 2,
        CELLULAR = 3,
        OTHERS = 4,
        Invalid,
        Wifi = WIFI,
        Ethernet = WIRED,
        Mobile = CELLULAR,
        Other = OTHERS,
    }
    public enum EPresentationType : int {
        K_UNKNOW = 0,
        K_ROOMS_ACTION = 1,
        K_PROXIMITY = 2,
        K_HDMI = 3,
        K_WIRELESS = 4,
    }
    /// <summary>
    /// Thirteen values, 0 to 12. None is a second name for NONE, so ToString on 0 may print either
    /// spelling.
    /// </summary>
    public enum EReactionAction : int {
        NONE = 0,
        BE_RIGHT_BACK = 1,
        MULTITASKING = 2,
        RAISE_HAND = 3,
        SLOW_DOWN = 4,
        SPEED_UP = 5,
        REACTIONS_YES = 6,
        REACTIONS_NO = 7,
        THUMB_UP = 8,
        APPLAUSE = 9,
        SURPRISED = 10,
        LAUGHING = 11,
        SAD = 12,
        None = NONE,
    }
    /// <summary>
    /// There is no unknown member. SCHEDULE_REBOOT is 0, so a zero-initialized reboot type reads as
    /// a scheduled reboot.
    /// </summary>
    public enum ERebootType : int {
        SCHEDULE_REBOOT = 0,
        SERVICE_WEB_REBOOT = 1,
    }
    /// <summary>
    /// K_UNKNOW is 0, which keeps an unset ringing type apart from the two call kinds at 1 and 2.
    /// </summary>
    public enum ERingringType : int {
        K_UNKNOW = 0,
        K_VIDEOCALL = 1,
        K_PHONECALL = 2,
    }
    /// <summary>
    /// K_CONNECTED is 0, so a zero-initialized status reports connected; the three reconnecting and
    /// rejoining states are 1 to 3.
    /// </summary>
    public enum ERoomConnectionStatus : int {
        K_CONNECTED = 0,
        K_SILENT_RECONNECTING = 1,
        K_FULL_RECONNECTING = 2,
        K_REJOINING = 3,
    }
}

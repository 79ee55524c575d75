using System.Collections.Generic;

namespace DranoNex;

// Data the native core and the host pass to each other through the DranoNex view models.

public class RegionalInfo
{
    public string language;
    public string timeFormat;
    public string timeZone;
    public int timeOffset;
}

public class RoomsMonitorInfo
{
    public bool isPrimary;
    public int x;
    public int y;
    public int width;
    public int height;
    public string displayName;
    public string displayId;
    public int dpiValue;
    public bool isTouchDisplay;
}

public class HostChatMessage
{
    public string sender;
    public ChatMessageType messageType;
    public long time;
    public string content;
    public string avatarUrl;
    public string avatarName;
    public long headshotcolor;
    public bool hasAvaDelegateSession;
}

public class RoomsEnvironmentItem
{
    public EEnvType envType;
    public List<string> environmentList;
    public string environmentSelectedItem;
}

public class RoomsUiEvent
{
    public string name;
    public UiEventType type;
    public UiEventLevel level;
    public UiEventDisplayPriority displayPriority;
    /// <summary>
    /// In milliseconds, so 5000 means five seconds.
    /// </summary>
    public int durationMs;
    /// <summary>
    /// Keys and values are both strings, so numbers must be formatted before they go in.
    /// </summary>
    public Dictionary<string, string> parameters;
}

public class TranscriptEventItem
{
    public long timestamp;
    public long modelId;
    public string name;
    public string transcript;
    public string avatarHeadshotUrl;
    public bool avatarIsDailin;
    public bool avatarIsRooms;
    public string avatarInitName;
    public long avatarHeadshotColorIndex;
}

public class RoomUpcomingInfoSource
{
    public string meetingId;
    public string title;
    public string organizer;
    public string status;
    public string meetingType;
    public string meetingActionType;
    public string sipProvider;
    public string fullDailInNumber;
    /// <summary>Unix time in seconds.</summary>
    public long startTime;
    /// <summary>
    /// endTime minus startTime gives the length only if endTime also uses seconds. A one-hour
    /// meeting would then differ by 3600.
    /// </summary>
    public long endTime;
    public bool isAllDay;
    public bool isHighlight;
    public bool isHostnameHidden;
    public bool isCardView;
    public ERoomsUpcomingEventDisplayStyle meetingDisplayStyle;
}

public interface ITsShareScreenPageControlViewModelSink
{
}

/// <summary>
/// Members take 0, 1, 2 and so on in declaration order. Values passed across are these ordinals, so
/// add new members only at the end.
/// </summary>
public enum ApplicationEventLogType
{
    HostCurrentUserSignout,
    HostRestart,
    HostShutdown,
    HostSleep,
    HostOSRestart,
    HostSignOutAndForceReboot,
    CurrentUserSignoutFromLDAP
}

public enum AttractStatus
{
}

/// <summary>
/// LOADING is 0 and BROKEN is 1, so reordering them changes what the other side reads.
/// </summary>
public enum CameraState
{
    LOADING,
    BROKEN
}

/// <summary>
/// Everyone is 0 here and in ChatMessageType, but the second members differ: Host here, Private
/// there.
/// </summary>
public enum ChatType
{
    Everyone,
    Host
}

public enum ChatMessageType
{
    Everyone,
    Private
}

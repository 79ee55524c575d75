namespace RoomsHost.Common.Enums;

public enum ActiveViewPortType
{
    /// <summary>
    /// None is 0 and so the default value.
    /// </summary>
    None,
    // Share
    VideoShare,
    WhiteboardShare,
    // Speaker
    VideoSpeaker,
    // Names used by 004 (new members first, then names for existing values).
    Active = VideoSpeaker,
    COMMON = WhiteboardShare,
    NoSharing = WhiteboardShare,
    Notify = VideoShare,
    Sharing = VideoShare,
}

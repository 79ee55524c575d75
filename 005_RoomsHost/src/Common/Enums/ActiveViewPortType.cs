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
    VideoSpeaker
}

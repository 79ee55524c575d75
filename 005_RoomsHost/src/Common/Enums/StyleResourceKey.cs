namespace RoomsHost.Common.Enums;

public enum StyleResourceKey
{
    /// <summary>
    /// Values 0 and 1 by order.
    /// </summary>
    ParticipantNameCenterStyle,
    ParticipantNameTopStyle,
}

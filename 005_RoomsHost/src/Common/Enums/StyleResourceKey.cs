namespace RoomsHost.Common.Enums;

public enum StyleResourceKey
{
    /// <summary>
    /// Values 0 and 1 by order.
    /// </summary>
    ParticipantNameCenterStyle,
    ParticipantNameTopStyle,
    // Names used by 004 (new members first, then names for existing values).
    ParticipantNameText,
    ParticipantNameWithExtendText,
}

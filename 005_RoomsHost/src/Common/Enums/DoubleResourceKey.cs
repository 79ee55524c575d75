namespace RoomsHost.Common.Enums;

public enum DoubleResourceKey
{
    /// <summary>
    /// Keys of double resources, 0 and 1 by order.
    /// </summary>
    ParticipantNameNormalWidth,
    ParticipantNameLongWidth,
    // Names used by 004 (new members first, then names for existing values).
    ParticipantListNarrowNameWidth,
    ParticipantListWideNameWidth,
}

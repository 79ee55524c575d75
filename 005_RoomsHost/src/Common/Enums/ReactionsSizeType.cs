namespace RoomsHost.Common.Enums;

public enum ReactionsSizeType
{
    /// <summary>
    /// Sizes rise from 1 to 5; 0 means none.
    /// </summary>
    NONE = 0,
    SIZE_MINIMUM = 1,
    SIZE_SMALL = 2,
    SIZE_MIDDLE = 3,
    SIZE_LARGE = 4,
    SIZE_MAX = 5,
    // Names used by 004 (new members first, then names for existing values).
    Default = SIZE_MIDDLE,
    ExtraLarge = SIZE_MAX,
    Large = SIZE_LARGE,
    Max = SIZE_MAX,
    Medium = SIZE_MIDDLE,
    Middle = SIZE_MIDDLE,
    Minimum = SIZE_MINIMUM,
    Normal = SIZE_MIDDLE,
    Small = SIZE_SMALL,
}

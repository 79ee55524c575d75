/*
 * Lists feedback kinds from NONE at 0. The obsolete members still hold values 2 and 4 to 7, so
 * RAISE_HAND is 3 and FeelingThumbsUp is 8. None, Raise and Raised share the values of NONE and
 * RAISE_HAND.
 */
using System;

namespace RoomsHost.Common.Enums;

public enum EFeedbackType
{
    NONE = 0,

    BE_RIGHT_BACK,

    [Obsolete("MULTITASKING is no longer supported.")]
    MULTITASKING,

    RAISE_HAND,

    [Obsolete("SLOW_DOWN is no longer supported.")]
    SLOW_DOWN,

    [Obsolete("SPEED_UP is no longer supported.")]
    SPEED_UP,

    [Obsolete("REACTIONS_YES is no longer supported.")]
    REACTIONS_YES,

    [Obsolete("REACTIONS_NO is no longer supported.")]
    REACTIONS_NO,
    // Names used by 004 (new members first, then names for existing values).
    FeelingThumbsUp,
    PointGestureIgnoreAnimation,
    None = NONE,
    Raise = RAISE_HAND,
    Raised = RAISE_HAND,
}

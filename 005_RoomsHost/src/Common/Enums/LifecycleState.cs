/*
 * Three lifecycle states with fixed values: unset 0, initialized 1, cleaned 2.
 */
namespace RoomsHost.Common.Enums;

public enum LifecycleState
{
    UnSet = 0,
    Inited = 1,
    Cleaned = 2,
}

/*
 * Three states: Hide 0, Disable 1, Enable 2; the default value is Hide.
 */
namespace RoomsHost.Common.Enums;

public enum SuperRsolutionState
{
    Hide,
    Disable,
    Enable,
}

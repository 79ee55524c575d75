/*
 * Combines the checked and enabled flags into four button states, and adds a separate Hidden
 * state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace RoomsHost.Utils
{
    public enum ButtonStatusEnum
    {
        UncheckedEnable,
        UncheckedDisable,
        CheckedEnable,
        CheckedDisable,
        Hidden
    }
}

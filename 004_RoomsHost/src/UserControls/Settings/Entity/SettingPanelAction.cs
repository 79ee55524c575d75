/*
 * Lists the three actions a settings panel offers: settings, sign out and exit.
 */
using System.Windows.Controls;

namespace RoomsHost.UserControls.Settings.Entity
{
    public enum SettingPanelAction
    {
        Settings,
        SignOut,
        Exit
    }
}

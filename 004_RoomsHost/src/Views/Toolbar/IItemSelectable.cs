/*
 * Exposes a settable selected panel index and an event for its changes.
 */
using System;

namespace RoomsHost.Views.Toolbar
{
    public interface IItemSelectable
    {
        event EventHandler PanelSelectedIndexChanged;

        int PanelSelectedIndex { get; set; }
    }
}

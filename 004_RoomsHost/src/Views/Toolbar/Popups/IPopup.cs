/*
 * A disposable popup with a settable open flag and an event for open changes.
 */
using System;

namespace RoomsHost.Views.Toolbar.Popups
{
    public interface IPopup : IDisposable
    {
        bool IsOpen { get; set; }

        event EventHandler<bool> PopupIsOpenChanged;
    }
}

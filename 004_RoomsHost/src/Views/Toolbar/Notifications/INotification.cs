/*
 * A disposable notification with settable open and visible flags, an event raised with a boolean
 * for open changes, and a method to show it against a framework element.
 */
using System;

namespace RoomsHost.Views.Toolbar.Notifications
{
    public interface INotification : IDisposable
    {
        bool IsOpen { get; set; }

        bool IsVisible { get; set; }

        event EventHandler<bool> NotificationIsOpenChanged;

        void ShowToElement(System.Windows.FrameworkElement frameworkElement);
    }
}

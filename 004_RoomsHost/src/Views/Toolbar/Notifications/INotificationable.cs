/*
 * Marks a type that exposes an INotification.
 */
namespace RoomsHost.Views.Toolbar.Notifications
{
    public interface INotificationable
    {
        INotification Notification { get; }
    }
}

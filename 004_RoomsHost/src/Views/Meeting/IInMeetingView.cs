/*
 * Describes an in-meeting view that exposes its video container, content control, view model,
 * dispatcher and root element, and reports whether it is the primary window and which device id it
 * has.
 */
using RoomsHost.UserControls;
using RoomsHost.ViewModels.Meeting;
using System.Windows;
using System.Windows.Threading;

namespace RoomsHost.Views.Meeting
{
    public interface IInMeetingView
    {
        InMeetingVideoContainerControl VideoContainerGrid { get; }

        BeldavoContentControl BeldavoContentControl { get; }

        InMeetingViewModel ViewModel { get; }

        bool IsPrimaryWindow { get; }

        string DeviceId { get; }

        Dispatcher Dispatcher { get; }

        UIElement Control { get; }
    }
}

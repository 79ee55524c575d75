/*
 * Declares a control that keeps stylus, button, pressed and hover flags and raises click, down and
 * up events with a WPF Point and an inner flag.
 */
using RoomsHost.Common.Helpers;
using System.Windows;

namespace RoomsHost.Common.Interfaces;

public interface IInputDeviceControl
{
    string KeyWord { get; }

    bool IsStylusDown { get; set; }

    bool IsButtonDown { get; set; }

    bool IsDevicePressed { get; set; }

    bool IsDeviceHover { get; set; }

    void RaiseInputDeviceClickEvent(Point point, bool inner);

    void RaiseInputDeviceDownEvent(Point point, bool inner);

    void RaiseInputDeviceUpEvent(Point point, bool inner);
}

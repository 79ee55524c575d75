namespace RoomsHost.Common.Helpers;

/// <summary>
/// A press, release or click of a mouse, touch or pen at a point of the control.
/// </summary>
public class InputDeviceEventArgs : RoutedEventArgs
{
    public InputDeviceEventArgs(object source, RoutedEvent routedEvent, Point point, bool inner)
        : base(routedEvent, source)
    {
        Point = point;
        Inner = inner;
    }

    public Point Point { get; }

    /// <summary>
    /// True when the point lies inside the control.
    /// </summary>
    public bool Inner { get; }

    protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
    {
        ((InputDeviceEventHandler)genericHandler)(genericTarget, this);
    }
}

using RoomsHost.Common.Helpers;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Attached Click for any element: a press and release of the mouse, a pen or a finger that both
    /// fall inside it. ButtonEx raises it itself; for other elements it is raised on the element, as
    /// written in XAML, that holds both the press and the release.
    /// </summary>
    public static class InputDevice
    {
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(InputDeviceEventHandler), typeof(InputDevice));

        private const int MouseDeviceId = -1;

        private static readonly Dictionary<int, DependencyObject> _pressed = new Dictionary<int, DependencyObject>();

        private static RoutedEventArgs _lastArgs;

        static InputDevice()
        {
            EventManager.RegisterClassHandler(typeof(UIElement), UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(OnPreviewMouseLeftButtonDown), true);
            EventManager.RegisterClassHandler(typeof(UIElement), UIElement.PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler(OnPreviewMouseLeftButtonUp), true);
            EventManager.RegisterClassHandler(typeof(UIElement), UIElement.PreviewStylusDownEvent, new StylusDownEventHandler(OnPreviewStylusDown), true);
            EventManager.RegisterClassHandler(typeof(UIElement), UIElement.PreviewStylusUpEvent, new StylusEventHandler(OnPreviewStylusUp), true);
        }

        public static void AddClickHandler(DependencyObject element, InputDeviceEventHandler handler)
        {
            (element as UIElement)?.AddHandler(ClickEvent, handler);
        }

        public static void RemoveClickHandler(DependencyObject element, InputDeviceEventHandler handler)
        {
            (element as UIElement)?.RemoveHandler(ClickEvent, handler);
        }

        // The class handlers run once per element of the route: only the first call of an event acts.
        private static bool IsFirstCall(RoutedEventArgs e)
        {
            if (ReferenceEquals(_lastArgs, e))
            {
                return false;
            }
            _lastArgs = e;
            return true;
        }

        // A mouse event promoted from a pen or a finger is left to the stylus handlers.
        private static void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsFirstCall(e) && e.StylusDevice == null && e.OriginalSource is DependencyObject source)
            {
                _pressed[MouseDeviceId] = source;
            }
        }

        private static void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (IsFirstCall(e) && e.StylusDevice == null)
            {
                Release(MouseDeviceId, e.OriginalSource as DependencyObject, e);
            }
        }

        private static void OnPreviewStylusDown(object sender, StylusDownEventArgs e)
        {
            if (IsFirstCall(e) && e.OriginalSource is DependencyObject source)
            {
                _pressed[e.StylusDevice.Id] = source;
            }
        }

        private static void OnPreviewStylusUp(object sender, StylusEventArgs e)
        {
            if (IsFirstCall(e))
            {
                Release(e.StylusDevice.Id, e.OriginalSource as DependencyObject, e);
            }
        }

        private static void Release(int deviceId, DependencyObject releasedOn, InputEventArgs e)
        {
            if (!_pressed.Remove(deviceId, out DependencyObject pressedOn) || releasedOn == null)
            {
                return;
            }
            UIElement target = GetClickTarget(pressedOn, releasedOn);
            if (target == null || !target.IsEnabled || HasButtonExAncestor(target))
            {
                return;
            }
            Point point = e is MouseEventArgs mouse ? mouse.GetPosition(target) : ((StylusEventArgs)e).GetPosition(target);
            target.RaiseEvent(new InputDeviceEventArgs(target, ClickEvent, point, true));
        }

        /// <summary>
        /// The nearest element holding both the press and the release, stepped out of any control
        /// template to the element that uses it; null when they share no element.
        /// </summary>
        internal static UIElement GetClickTarget(DependencyObject pressedOn, DependencyObject releasedOn)
        {
            var pressedPath = new HashSet<DependencyObject>();
            for (DependencyObject d = pressedOn; d != null; d = GetParent(d))
            {
                pressedPath.Add(d);
            }
            DependencyObject common = releasedOn;
            while (common != null && !pressedPath.Contains(common))
            {
                common = GetParent(common);
            }
            while (common != null && common is not UIElement)
            {
                common = GetParent(common);
            }
            while (common is FrameworkElement fe && fe.TemplatedParent is UIElement templatedParent)
            {
                common = templatedParent;
            }
            return common as UIElement;
        }

        // A ButtonEx raises Click itself when the press and release fall inside it.
        private static bool HasButtonExAncestor(DependencyObject d)
        {
            for (; d != null; d = GetParent(d))
            {
                if (d is ButtonEx)
                {
                    return true;
                }
            }
            return false;
        }

        private static DependencyObject GetParent(DependencyObject d)
        {
            DependencyObject parent = d is Visual || d is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(d) : null;
            return parent ?? LogicalTreeHelper.GetParent(d);
        }
    }
}

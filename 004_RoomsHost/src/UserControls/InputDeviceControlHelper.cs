using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using System.Windows;
using System.Windows.Input;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Turns the mouse, pen and touch presses and releases of its owner into the owner's down, up and
    /// click events: down on press, up on release (inner when released inside), click on an inner
    /// release. A mouse event promoted from a pen or a finger is left to the stylus handlers, so one
    /// tap gives one click.
    /// </summary>
    public class InputDeviceControlHelper
    {
        private readonly IInputDeviceControl _owner;

        public InputDeviceControlHelper(IInputDeviceControl owner)
        {
            _owner = owner;
        }

        public void OnPreviewMouseLeftButtonDown(UIElement sender, MouseButtonEventArgs e)
        {
            if (e.StylusDevice != null)
            {
                return;
            }
            _owner.IsButtonDown = true;
            Press(e.GetPosition(sender));
        }

        public void OnPreviewMouseLeftButtonUp(UIElement sender, MouseButtonEventArgs e)
        {
            if (e.StylusDevice != null || !_owner.IsButtonDown)
            {
                return;
            }
            _owner.IsButtonDown = false;
            Release(sender, e.GetPosition(sender), true);
        }

        public void OnPreviewStylusDown(UIElement sender, StylusDownEventArgs e)
        {
            _owner.IsStylusDown = true;
            Press(e.GetPosition(sender));
        }

        public void OnPreviewStylusUp(UIElement sender, StylusEventArgs e)
        {
            if (!_owner.IsStylusDown)
            {
                return;
            }
            _owner.IsStylusDown = false;
            Release(sender, e.GetPosition(sender), false);
        }

        /// <summary>
        /// Leaving shows the owner unpressed; a press whose release can no longer reach the owner
        /// (the mouse is not captured by it) is dropped.
        /// </summary>
        public void OnMouseLeave(UIElement sender, MouseEventArgs e)
        {
            if (e.StylusDevice != null)
            {
                return;
            }
            _owner.IsDeviceHover = false;
            _owner.IsDevicePressed = false;
            if (!sender.IsMouseCaptured)
            {
                _owner.IsButtonDown = false;
            }
        }

        public void OnStylusLeave(UIElement sender, StylusEventArgs e)
        {
            _owner.IsDeviceHover = false;
            _owner.IsDevicePressed = false;
            if (e.StylusDevice.Captured != sender)
            {
                _owner.IsStylusDown = false;
            }
        }

        public void OnMouseDown(MouseButtonEventArgs e)
        {
            LogInfo($"MouseDown,Button={e.ChangedButton},FromStylus={e.StylusDevice != null}");
        }

        public void OnMouseUp(MouseButtonEventArgs e)
        {
            LogInfo($"MouseUp,Button={e.ChangedButton},FromStylus={e.StylusDevice != null}");
        }

        /// <summary>
        /// The finger is captured to the owner, as a button captures the mouse, so that its release
        /// still reaches the owner after it slid off.
        /// </summary>
        public void OnTouchDown(TouchEventArgs e)
        {
            if (_owner is IInputElement element)
            {
                e.TouchDevice.Capture(element);
            }
            LogInfo($"TouchDown,Id={e.TouchDevice.Id}");
        }

        public void OnTouchUp(TouchEventArgs e)
        {
            if (e.TouchDevice.Captured == _owner as IInputElement)
            {
                e.TouchDevice.Capture(null);
            }
            LogInfo($"TouchUp,Id={e.TouchDevice.Id}");
        }

        public void LogInfo(string message)
        {
            Log.Instance?.Info($"{_owner.KeyWord},{message}");
        }

        public void LogWarn(string message)
        {
            Log.Instance?.Warn($"{_owner.KeyWord},{message}");
        }

        private void Press(Point point)
        {
            _owner.IsDevicePressed = true;
            _owner.IsDeviceHover = true;
            _owner.RaiseInputDeviceDownEvent(point, true);
        }

        // A pen or finger lifted no longer hovers; the mouse still does when released inside.
        private void Release(UIElement sender, Point point, bool isMouse)
        {
            bool inner = IsInside(point, sender.RenderSize);
            _owner.IsDevicePressed = false;
            _owner.IsDeviceHover = inner && isMouse;
            _owner.RaiseInputDeviceUpEvent(point, inner);
            if (inner)
            {
                _owner.RaiseInputDeviceClickEvent(point, inner);
            }
        }

        /// <summary>
        /// A point on the owner's edge counts as inside.
        /// </summary>
        public static bool IsInside(Point point, Size size)
        {
            return point.X >= 0 && point.Y >= 0 && point.X <= size.Width && point.Y <= size.Height;
        }
    }
}

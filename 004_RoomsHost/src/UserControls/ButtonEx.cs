using RoomsHost.Common.Helpers;
using RoomsHost.Common.Interfaces;
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Button whose Click is InputDevice.Click: raised once for a mouse, pen or touch press and
    /// release inside it (through InputDeviceControlHelper), bubbling with this button as source.
    /// </summary>
    public class ButtonEx : Button, IInputDeviceControl
    {
        /// <summary>
        /// Shares the routed event InputDevice.Click instead of ButtonBase.Click. Handlers added
        /// through this Click or ClickEvent hear the helper's clicks, not Button's own.
        /// </summary>
        public static new readonly RoutedEvent ClickEvent = InputDevice.ClickEvent.AddOwner(typeof(ButtonEx));
        public static readonly RoutedEvent InputDeviceUpEvent = EventManager.RegisterRoutedEvent("InputDeviceUp", RoutingStrategy.Bubble, typeof(InputDeviceEventHandler), typeof(ButtonEx));
        public static readonly RoutedEvent InputDeviceDownEvent = EventManager.RegisterRoutedEvent("InputDeviceDown", RoutingStrategy.Bubble, typeof(InputDeviceEventHandler), typeof(ButtonEx));

        public static readonly DependencyProperty IsDevicePressedProperty =
            DependencyProperty.Register(nameof(IsDevicePressed), typeof(bool), typeof(ButtonEx), new PropertyMetadata(false));
        public static readonly DependencyProperty IsDeviceHoverProperty =
            DependencyProperty.Register(nameof(IsDeviceHover), typeof(bool), typeof(ButtonEx), new PropertyMetadata(false));

        private readonly InputDeviceControlHelper _inputDeviceControlHelper;

        /// <summary>
        /// Kept so that KeyWord names the same instance the same way in every log line.
        /// </summary>
        private readonly int _hashCode;

        public ButtonEx()
        {
            _inputDeviceControlHelper = new InputDeviceControlHelper(this);
            _hashCode = GetHashCode();
        }

        public new event InputDeviceEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }
        public event InputDeviceEventHandler InputDeviceUp
        {
            add { AddHandler(InputDeviceUpEvent, value); }
            remove { RemoveHandler(InputDeviceUpEvent, value); }
        }
        public event InputDeviceEventHandler InputDeviceDown
        {
            add { AddHandler(InputDeviceDownEvent, value); }
            remove { RemoveHandler(InputDeviceDownEvent, value); }
        }

        public bool IsStylusDown { get; set; }

        public bool IsButtonDown { get; set; }

        public bool IsDevicePressed
        {
            get => (bool)GetValue(IsDevicePressedProperty);
            set => SetValue(IsDevicePressedProperty, value);
        }
        public bool IsDeviceHover
        {
            get => (bool)GetValue(IsDeviceHoverProperty);
            set => SetValue(IsDeviceHoverProperty, value);
        }

        public string KeyWord
        {
            get
            {
                string name = AutomationProperties.GetAutomationId(this);
                // For example "ButtonEx<1234>-CloseButton". The type name is that of the derived
                // class. The automation id wins over Name, and with neither set the text ends in
                // "-".
                return $"{GetType().Name}<{_hashCode}>-{(string.IsNullOrEmpty(name) ? Name : name)}";
            }
        }

        /// <summary>
        /// Each override runs Button's own handling before passing the event to the helper.
        /// </summary>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            _inputDeviceControlHelper.OnMouseLeave(this, e);
        }

        protected override void OnStylusLeave(StylusEventArgs e)
        {
            base.OnStylusLeave(e);
            _inputDeviceControlHelper.OnStylusLeave(this, e);
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            _inputDeviceControlHelper.OnPreviewMouseLeftButtonUp(this, e);
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            _inputDeviceControlHelper.OnPreviewMouseLeftButtonDown(this, e);
        }

        protected override void OnPreviewStylusUp(StylusEventArgs e)
        {
            base.OnPreviewStylusUp(e);
            _inputDeviceControlHelper.OnPreviewStylusUp(this, e);
        }

        protected override void OnPreviewStylusDown(StylusDownEventArgs e)
        {
            base.OnPreviewStylusDown(e);
            _inputDeviceControlHelper.OnPreviewStylusDown(this, e);
        }

        protected override void OnTouchDown(TouchEventArgs e)
        {
            base.OnTouchDown(e);
            _inputDeviceControlHelper.OnTouchDown(e);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);
            _inputDeviceControlHelper.OnTouchUp(e);
        }

        public void RaiseInputDeviceClickEvent(Point point, bool inner)
        {
            RaiseInputDeviceEvent(ClickEvent, point, inner);
        }

        public void RaiseInputDeviceDownEvent(Point point, bool inner)
        {
            RaiseInputDeviceEvent(InputDeviceDownEvent, point, inner);
        }

        public void RaiseInputDeviceUpEvent(Point point, bool inner)
        {
            RaiseInputDeviceEvent(InputDeviceUpEvent, point, inner);
        }

        private void RaiseInputDeviceEvent(RoutedEvent eventType, Point point, bool inner)
        {
            try
            {
                // Floored to whole units: (10.7, -0.2) becomes (10, -1).
                Point pt = new Point(Math.Floor(point.X), Math.Floor(point.Y));
                RaiseEvent(new InputDeviceEventArgs(this, eventType, pt, inner));
                // Logged after every handler has run; if one throws, this line is skipped and the
                // warning below is written instead.
                _inputDeviceControlHelper.LogInfo($"RaiseInputDeviceEvent={eventType},Point=({pt.X},{pt.Y})");
            }
            catch (Exception ex)
            {
                // Handler exceptions end here and never reach the input system.
                _inputDeviceControlHelper.LogWarn($"RaiseInputDeviceEvent={eventType},Exception={ex}");
            }
        }
    }
}

using RoomsHost.Common.Helpers;
using RoomsHost.Common.Interfaces;
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Radio button that turns mouse, pen and touch input into one set of down, up and click
    /// routed events through the shared helper.
    /// </summary>
    public class RadioButtonEx : RadioButton, IInputDeviceControl
    {
        #region event

        public static readonly RoutedEvent InputDeviceUpEvent = EventManager.RegisterRoutedEvent("InputDeviceUp", RoutingStrategy.Bubble, typeof(InputDeviceEventHandler), typeof(RadioButtonEx));
        public static readonly RoutedEvent InputDeviceClickEvent = EventManager.RegisterRoutedEvent("InputDeviceClick", RoutingStrategy.Bubble, typeof(InputDeviceEventHandler), typeof(RadioButtonEx));
        public static readonly RoutedEvent InputDeviceDownEvent = EventManager.RegisterRoutedEvent("InputDeviceDown", RoutingStrategy.Bubble, typeof(InputDeviceEventHandler), typeof(RadioButtonEx));

        public event InputDeviceEventHandler InputDeviceUp
        {
            add { AddHandler(InputDeviceUpEvent, value); }
            remove { RemoveHandler(InputDeviceUpEvent, value); }
        }
        public event InputDeviceEventHandler InputDeviceClick
        {
            add { AddHandler(InputDeviceClickEvent, value); }
            remove { RemoveHandler(InputDeviceClickEvent, value); }
        }
        public event InputDeviceEventHandler InputDeviceDown
        {
            add { AddHandler(InputDeviceDownEvent, value); }
            remove { RemoveHandler(InputDeviceDownEvent, value); }
        }

        public bool IsStylusDown
        {
            get;
            set;
        }

        public bool IsButtonDown
        {
            get;
            set;
        }

        #endregion
        /// <summary>
        /// Taken once in the constructor so KeyWord stays the same for the control's lifetime.
        /// </summary>
        public readonly int HashCode;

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

        /// <summary>
        /// Log key, e.g. "RadioButtonEx&lt;12345&gt;-muteButton"; ControlName is empty until a
        /// template is applied.
        /// </summary>
        public string KeyWord => $"{this.TypeName}<{HashCode}>-{ControlName}";

        public readonly string TypeName = string.Empty;

        public string ControlName = string.Empty;

        private InputDeviceControlHelper _inputDeviceControlHelper;

        public RadioButtonEx()
        {
            _inputDeviceControlHelper = new InputDeviceControlHelper(this);
            TypeName = this.GetType().Name;
            HashCode = GetHashCode();
        }

        /// <summary>
        /// ControlName prefers AutomationId, then Name, then "Unknow", so log keys stay stable for
        /// UI automation.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            string automationIdString = AutomationProperties.GetAutomationId(this);
            string nameString = this.Name;

            if (!string.IsNullOrEmpty(automationIdString))
            {
                ControlName = automationIdString;
                return;
            }

            if (!string.IsNullOrEmpty(nameString))
            {
                ControlName = nameString;
                return;
            }

            ControlName = "Unknow";
        }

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

        /// <summary>
        /// Base handling runs first, then the helper, so the helper sees the button's own state
        /// after the framework has processed the event.
        /// </summary>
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

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            _inputDeviceControlHelper.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            _inputDeviceControlHelper.OnMouseUp(e);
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
            RaiseInputDeviceEvent(InputDeviceClickEvent, point, inner);
        }

        public void RaiseInputDeviceDownEvent(Point point, bool inner)
        {
            RaiseInputDeviceEvent(InputDeviceDownEvent, point, inner);
        }
        public void RaiseInputDeviceUpEvent(Point point, bool inner)
        {
            RaiseInputDeviceEvent(InputDeviceUpEvent, point, inner);
        }

        /// <summary>
        /// Coordinates are floored before raising, e.g. (10.7, 3.2) becomes (10, 3).
        /// </summary>
        private void RaiseInputDeviceEvent(RoutedEvent eventType, Point point, bool inner)
        {
            // A failing handler is logged as a warning and never propagates back into the input
            // pipeline.
            try
            {
                Point pt = new Point(Math.Floor(point.X), Math.Floor(point.Y));
                this.RaiseEvent(new InputDeviceEventArgs(this, eventType, pt, inner));
                _inputDeviceControlHelper.LogInfo($"RaiseInputDeviceEvent={eventType},Point=({pt.X},{pt.Y})");
            }
            catch (Exception ex)
            {
                _inputDeviceControlHelper.LogWarn($"RaiseInputDeviceEvent={eventType},Exception={ex}");
            }
        }

        public static readonly DependencyProperty IsDevicePressedProperty =
            DependencyProperty.Register(nameof(IsDevicePressed), typeof(bool), typeof(RadioButtonEx), new PropertyMetadata(false));
        public static readonly DependencyProperty IsDeviceHoverProperty =
            DependencyProperty.Register(nameof(IsDeviceHover), typeof(bool), typeof(RadioButtonEx), new PropertyMetadata(false));

    }
}

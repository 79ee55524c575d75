/*
 * A Slider that jumps to and follows the pointer while a mouse button or a touch is held down.
 * During the drag it raises SliderValueChanging for each value change. On release it raises
 * SliderValueChanged once, if the value differs from the value at press time. Capturing the mouse
 * or touch device keeps move and up events arriving even when the pointer leaves the control.
 * Mouse and touch keep separate flags and start values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Log = RoomsHost.Utils.Logger.Log;
namespace RoomsHost.UserControls
{
    public class SliderMoveToPointable: Slider
    {
        public event RoutedEventHandler? SliderValueChanging;
        public event RoutedEventHandler? SliderValueChanged;
        public SliderMoveToPointable()
        {
            IsMoveToPointEnabled = true;
            IsManipulationEnabled = true;
        }

        private bool _isTouchDown = false;
        private double _touchDownValue;

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            // Captures on any mouse button and starts tracking, so a right-button drag moves the
            // value too.
            CaptureMouse();
            isMouseDown = true;
            mouseDownValue = Value;
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (isMouseDown)
            {
                var Point = e.GetPosition(this);
                // The value is Maximum * X / ActualWidth and ignores Minimum. For example, width
                // 200, X 50 and Maximum 100 give 25. Positions past either edge give values
                // outside the range, which the Slider coerces to Minimum or Maximum.
                double OneNum = 1.0 / ActualWidth * Point.X;
                double Val = this.Maximum * OneNum;
                // object.Equals boxes both doubles and compares them by value, so an unmoved
                // pointer raises no event.
                if (!object.Equals(Value, Val))
                {
                    Value = Val;
                    SliderValueChanging?.Invoke(this, new());
                }
            }
        }
        bool isMouseDown = false;
        double mouseDownValue;
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);
            // A drag that ends where it started raises no SliderValueChanged.
            if(!object.Equals(mouseDownValue, Value))
            {
                SliderValueChanged?.Invoke(this, new());
            }
            isMouseDown = false;
            ReleaseMouseCapture();
        }
        protected override void OnPreviewTouchDown(TouchEventArgs e)
        {
            base.OnPreviewTouchDown(e);
            CaptureTouch(e.TouchDevice);
            _isTouchDown = true;
            _touchDownValue = Value;
        }



        protected override void OnPreviewTouchMove(TouchEventArgs e)
        {
            base.OnPreviewTouchMove(e);
            if(_isTouchDown)
            {
                var Point = e.TouchDevice.GetTouchPoint(this).Position;
                // Same position-to-value mapping as the mouse path, using the touch point relative
                // to this control.
                double OneNum = 1.0 / ActualWidth * Point.X;
                double Val = this.Maximum * OneNum;
                if (!object.Equals(Value, Val))
                {
                    Value = Val;
                    SliderValueChanging?.Invoke(this, new());
                }
            }
        }

        protected override void OnPreviewTouchUp(TouchEventArgs e)
        {
            base.OnPreviewTouchUp(e);
            if (!object.Equals(_touchDownValue, Value))
            {
                SliderValueChanged?.Invoke(this, new());
            }
            _isTouchDown = false;
            ReleaseTouchCapture(e.TouchDevice);
        }

        /// <summary>
        /// Logs every value change, whether it comes from dragging or from code.
        /// </summary>
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            Log.Instance.Info($"OnValueChanged: oldValue:{oldValue} newValue:{newValue}");
            base.OnValueChanged(oldValue, newValue);
        }
    }
}

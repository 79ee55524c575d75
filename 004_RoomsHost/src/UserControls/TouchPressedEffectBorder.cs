/*
 * A Border that shows PressedBackground while a touch or mouse press is down and turns transparent
 * on release.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RoomsHost.UserControls
{
    public class TouchPressedEffectBorder : Border
    {
        public static readonly DependencyProperty PressedBackgroundProperty = DependencyProperty.Register(nameof(PressedBackground), typeof(SolidColorBrush), typeof(TouchPressedEffectBorder), new PropertyMetadata());

        public SolidColorBrush PressedBackground
        {
            get => (SolidColorBrush)GetValue(PressedBackgroundProperty);
            set => SetValue(PressedBackgroundProperty, value);
        }

        /// <summary>
        /// After release the background becomes this transparent brush, not whatever Background
        /// held before the first press.
        /// </summary>
        private SolidColorBrush transparent = new SolidColorBrush(Colors.Transparent);

        protected override void OnTouchDown(TouchEventArgs e)
        {
            UpdateBackground(true);
            base.OnTouchDown(e);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            UpdateBackground(false);
            base.OnTouchUp(e);
        }

        /// <summary>
        /// Mouse events raised from a stylus or touch carry a StylusDevice. These are marked
        /// handled and skipped, because the touch handlers have already updated the background, and
        /// the press would otherwise be handled twice.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (e.StylusDevice != null)
            {
                e.Handled = true;
                return;
            }

            UpdateBackground(true);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (e.StylusDevice != null)
            {
                e.Handled = true;
                return;
            }

            UpdateBackground(false);
            base.OnMouseUp(e);
        }

        private void UpdateBackground(bool isPressed)
        {
            if (isPressed)
            {
                // If PressedBackground was never set, this sets Background to null.
                this.Background = PressedBackground;
                return;
            }

            this.Background = transparent;
        }
    }
}

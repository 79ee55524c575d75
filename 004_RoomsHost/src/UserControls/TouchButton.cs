/*
 * A ButtonEx subclass with its own default style key and four styling dependency properties: a
 * corner radius and pressed, hover and focused background brushes. The class only stores these
 * values, and a template can bind to them. No property has a change callback, so new values reach
 * the visuals only through template bindings or triggers.
 */
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.UserControls
{
    public class TouchButton : ButtonEx
    {
        static TouchButton()
        {
            // This points default-style lookup at a theme style keyed to TouchButton instead of
            // the one inherited from ButtonEx.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TouchButton), new FrameworkPropertyMetadata(typeof(TouchButton)));
        }

        /// <summary>
        /// The default CornerRadius is zero on every corner.
        /// </summary>
        public readonly static DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(TouchButton), new PropertyMetadata(default(CornerRadius)));

        /// <summary>
        /// The three brushes default to null until a style or the caller sets them.
        /// </summary>
        public readonly static DependencyProperty PressedBackgroundProperty = DependencyProperty.Register("PressedBackground", typeof(SolidColorBrush), typeof(TouchButton), new PropertyMetadata(null));

        public readonly static DependencyProperty HoverBackgroundProperty = DependencyProperty.Register("HoverBackground", typeof(SolidColorBrush), typeof(TouchButton), new PropertyMetadata(null));

        public readonly static DependencyProperty FocusedBackgroundProperty = DependencyProperty.Register("FocusedBackground", typeof(SolidColorBrush), typeof(TouchButton), new PropertyMetadata(null));

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }


        public SolidColorBrush PressedBackground
        {
            get => (SolidColorBrush)GetValue(PressedBackgroundProperty);
            set => SetValue(PressedBackgroundProperty, value);
        }

        public SolidColorBrush HoverBackground
        {
            get => (SolidColorBrush)GetValue(HoverBackgroundProperty);
            set => SetValue(HoverBackgroundProperty, value);
        }

        public SolidColorBrush FocusedBackground
        {
            get => (SolidColorBrush)GetValue(FocusedBackgroundProperty);
            set => SetValue(FocusedBackgroundProperty, value);
        }
    }
}

/*
 * Adds image width, image height and corner radius to ButtonEx as dependency properties, so that a
 * style or template can bind to them.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    public class TouchImageButton : ButtonEx
    {
        /// <summary>
        /// The image sizes default to 0, and CornerRadius defaults to zero on every corner. None of
        /// these properties has a change callback, so setting one affects only what binds to it.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register(nameof(ImageWidth), typeof(double), typeof(TouchImageButton), new PropertyMetadata(0.0));

        public double ImageWidth
        {
            get => (double)GetValue(ImageWidthProperty);
            set => SetValue(ImageWidthProperty, value);
        }

        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register(nameof(ImageHeight), typeof(double), typeof(TouchImageButton), new PropertyMetadata(0.0));

        public double ImageHeight
        {
            get => (double)GetValue(ImageHeightProperty);
            set => SetValue(ImageHeightProperty, value);
        }

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(TouchImageButton), new PropertyMetadata(default(CornerRadius)));

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}

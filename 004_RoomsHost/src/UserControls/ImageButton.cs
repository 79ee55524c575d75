/*
 * Button that exposes image width, image height and an ellipse visibility as dependency
 * properties, so XAML can bind them to size the button's image and show or hide an ellipse for
 * each instance.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls;
public class ImageButton : Button
{
    /// <summary>
    /// Both image sizes default to 0 until they are set.
    /// </summary>
    public static readonly DependencyProperty ImageWidthProperty =
        DependencyProperty.Register(nameof(ImageWidth), typeof(double), typeof(ImageButton),
            new PropertyMetadata(0d));

    public static readonly DependencyProperty ImageHeightProperty =
        DependencyProperty.Register(nameof(ImageHeight), typeof(double), typeof(ImageButton),
            new PropertyMetadata(0d));

    /// <summary>
    /// Defaults to Visible, so the ellipse shows unless a button turns it off.
    /// </summary>
    public static readonly DependencyProperty EllipseVisibilityProperty =
        DependencyProperty.Register(nameof(EllipseVisibility), typeof(Visibility), typeof(ImageButton),
            new PropertyMetadata(Visibility.Visible));

    public double ImageWidth
    {
        get { return (double)GetValue(ImageWidthProperty); }
        set { SetValue(ImageWidthProperty, value); }
    }

    public double ImageHeight
    {
        get { return (double)GetValue(ImageHeightProperty); }
        set { SetValue(ImageHeightProperty, value); }
    }

    public Visibility EllipseVisibility
    {
        get { return (Visibility)GetValue(EllipseVisibilityProperty); }
        set { SetValue(EllipseVisibilityProperty, value); }
    }
}

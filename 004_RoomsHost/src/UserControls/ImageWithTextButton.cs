/*
 * Declares a button subclass that carries extra appearance settings as WPF dependency properties,
 * so markup can set, style or bind the image size, image source, pressed brush, caption text,
 * corner radius and the two margins. Each CLR property only forwards to GetValue or SetValue.
 * Bindings, styles and animations write through the registered property directly, so any code put
 * in these setters would be skipped.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RoomsHost.UserControls;

public class ImageWithTextButton : ButtonEx
{
    /// <summary>
    /// The default is written as 0.0 because the metadata value must match the registered double
    /// type; an int 0 would make the registration throw.
    /// </summary>
    public static readonly DependencyProperty ImageWidthProperty =
        DependencyProperty.Register(nameof(ImageWidth), typeof(double), typeof(ImageWithTextButton), new PropertyMetadata(0.0));
    public double ImageWidth
    {
        get { return (double)GetValue(ImageWidthProperty); }
        set { SetValue(ImageWidthProperty, value); }
    }
    
    
    public static readonly DependencyProperty ImageHeightProperty =
        DependencyProperty.Register(nameof(ImageHeight), typeof(double), typeof(ImageWithTextButton), new PropertyMetadata(0.0));
    public double ImageHeight
    {
        get { return (double)GetValue(ImageHeightProperty); }
        set { SetValue(ImageHeightProperty, value); }
    }


    public static readonly DependencyProperty ImageSourceProperty =
        DependencyProperty.Register(nameof(ImageSource), typeof(ImageSource), typeof(ImageWithTextButton), new PropertyMetadata(null));

    public ImageSource ImageSource
    {
        get { return (ImageSource)GetValue(ImageSourceProperty); }
        set { SetValue(ImageSourceProperty, value); }
    }
    
    
    /// <summary>
    /// Typed as SolidColorBrush rather than Brush, so a gradient or other brush cannot be assigned;
    /// the default is null.
    /// </summary>
    public static readonly DependencyProperty PressedBackgroundProperty =
        DependencyProperty.Register(nameof(PressedBackground), typeof(SolidColorBrush), typeof(ImageWithTextButton), new PropertyMetadata(null));
    public SolidColorBrush PressedBackground
    {
        get { return (SolidColorBrush)GetValue(PressedBackgroundProperty); }
        set { SetValue(PressedBackgroundProperty, value); }
    }
    
    
    /// <summary>
    /// Defaults to an empty string rather than null, so readers of ButtonText get a non-null
    /// caption until it is set.
    /// </summary>
    public static readonly DependencyProperty ButtonTextProperty =
        DependencyProperty.Register(nameof(ButtonText), typeof(string), typeof(ImageWithTextButton), new PropertyMetadata(string.Empty));

    public string ButtonText
    {
        get { return (string)GetValue(ButtonTextProperty); }
        set { SetValue(ButtonTextProperty, value); }
    }
    
    
    /// <summary>
    /// Registered by the literal name "BorderRadius" rather than nameof, so renaming the CLR
    /// property without changing this string would break XAML access to it; the same holds for the
    /// two margin registrations below.
    /// </summary>
    public static readonly DependencyProperty BorderRadiusProperty = DependencyProperty.Register(
        "BorderRadius", typeof(CornerRadius), typeof(ImageWithTextButton), new PropertyMetadata(new CornerRadius(0)));

    public CornerRadius BorderRadius
    {
        get { return (CornerRadius)GetValue(BorderRadiusProperty); }
        set { SetValue(BorderRadiusProperty, value); }
    }
    
    
    public static readonly DependencyProperty ImageMarginProperty = DependencyProperty.Register(
        "ImageMargin", typeof(Thickness), typeof(ImageWithTextButton), new PropertyMetadata(new Thickness(0)));

    public Thickness ImageMargin
    {
        get { return (Thickness)GetValue(ImageMarginProperty); }
        set { SetValue(ImageMarginProperty, value); }
    }
    
    public static readonly DependencyProperty TextMarginProperty = DependencyProperty.Register(
        "TextMargin", typeof(Thickness), typeof(ImageWithTextButton), new PropertyMetadata(new Thickness(0)));

    public Thickness TextMargin
    {
        get { return (Thickness)GetValue(TextMarginProperty); }
        set { SetValue(TextMarginProperty, value); }
    }
}

using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.UserControls;

/// <summary>
/// A participant's round avatar: the picture when one is set, else the initials on a filled
/// circle (the core's Initials when set, else those of the display name).
/// </summary>
public class AvatarElement : FrameworkElement
{
    /// <summary>
    /// AffectsRender on every property here makes any change rerun OnRender; nothing else
    /// invalidates the drawing.
    /// </summary>
    public static readonly DependencyProperty DisplayNameProperty =
        DependencyProperty.Register(nameof(DisplayName), typeof(string), typeof(AvatarElement),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty InitialsProperty =
        DependencyProperty.Register(nameof(Initials), typeof(string), typeof(AvatarElement),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty ImageSourceProperty =
        DependencyProperty.Register(nameof(ImageSource), typeof(ImageSource), typeof(AvatarElement),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty FillProperty =
        DependencyProperty.Register(nameof(Fill), typeof(Brush), typeof(AvatarElement),
            new FrameworkPropertyMetadata(Brushes.SteelBlue, FrameworkPropertyMetadataOptions.AffectsRender));

    public string DisplayName
    {
        get => (string)GetValue(DisplayNameProperty);
        set => SetValue(DisplayNameProperty, value);
    }

    public string Initials
    {
        get => (string)GetValue(InitialsProperty);
        set => SetValue(InitialsProperty, value);
    }

    public ImageSource ImageSource
    {
        get => (ImageSource)GetValue(ImageSourceProperty);
        set => SetValue(ImageSourceProperty, value);
    }

    public Brush Fill
    {
        get => (Brush)GetValue(FillProperty);
        set => SetValue(FillProperty, value);
    }

    /// <summary>
    /// First letters of the first and last words, upper-cased: "Ann Lee Smith" gives "AS".
    /// </summary>
    private static string GetInitials(string displayName)
    {
        // Only spaces split words, so tabs stay inside a word. A null, empty or all-space name
        // gives no initials, just the filled circle.
        var words = (displayName ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return string.Empty;
        }
        // One UTF-16 unit is taken per word: "ann" gives "A".
        string initials = words.Length == 1 ? words[0].Substring(0, 1) : words[0].Substring(0, 1) + words.Last().Substring(0, 1);
        return initials.ToUpperInvariant();
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        // The circle fits the smaller side and is centred: a 100x60 element gets a 60-wide circle
        // centred at (50, 30).
        double diameter = Math.Min(ActualWidth, ActualHeight);
        if (diameter <= 0)
        {
            return;
        }
        var center = new Point(ActualWidth / 2, ActualHeight / 2);
        var circle = new EllipseGeometry(center, diameter / 2, diameter / 2);
        if (ImageSource != null)
        {
            // Clipping makes the square picture round; Pop must follow, or later drawing stays
            // clipped.
            drawingContext.PushClip(circle);
            // A non-square picture is stretched into the square, not cropped.
            drawingContext.DrawImage(ImageSource, new Rect(center.X - diameter / 2, center.Y - diameter / 2, diameter, diameter));
            drawingContext.Pop();
            return;
        }
        drawingContext.DrawGeometry(Fill, null, circle);
        // Only a null Initials falls back to the display name; an empty one draws no text. Text is
        // 40% of the diameter, so a 60-wide circle gets 24, and it uses the element's DPI.
        var text = new FormattedText(Initials ?? GetInitials(DisplayName), CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
            new Typeface("Segoe UI"), diameter * 0.4, Brushes.White, VisualTreeHelper.GetDpi(this).PixelsPerDip);
        // Centred on the measured text box, not on the glyphs themselves.
        drawingContext.DrawText(text, new Point(center.X - text.Width / 2, center.Y - text.Height / 2));
    }
}

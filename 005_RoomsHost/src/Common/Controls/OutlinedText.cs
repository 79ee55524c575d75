using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.Common.Controls;

/// <summary>
/// Text drawn as a geometry with a fill and an outline, in the family given by Font.
/// </summary>
public class OutlinedText : FrameworkElement
{
    public static readonly DependencyProperty TextProperty = Register(nameof(Text), typeof(string), string.Empty);
    public static readonly DependencyProperty FontProperty = Register(nameof(Font), typeof(FontFamily), SystemFonts.MessageFontFamily);
    public static readonly DependencyProperty FontWeightProperty = Register(nameof(FontWeight), typeof(FontWeight), FontWeights.Normal);
    public static readonly DependencyProperty FontSizeProperty = Register(nameof(FontSize), typeof(double), 12.0);
    public static readonly DependencyProperty FillProperty = Register(nameof(Fill), typeof(Brush), Brushes.White);
    public static readonly DependencyProperty StrokeProperty = Register(nameof(Stroke), typeof(Brush), Brushes.Black);
    public static readonly DependencyProperty StrokeThicknessProperty = Register(nameof(StrokeThickness), typeof(double), 1.0);

    private static DependencyProperty Register(string name, Type type, object defaultValue)
    {
        return DependencyProperty.Register(name, type, typeof(OutlinedText),
            new FrameworkPropertyMetadata(defaultValue, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
    }

    public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    public FontFamily Font { get => (FontFamily)GetValue(FontProperty); set => SetValue(FontProperty, value); }
    public FontWeight FontWeight { get => (FontWeight)GetValue(FontWeightProperty); set => SetValue(FontWeightProperty, value); }
    public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
    public Brush Fill { get => (Brush)GetValue(FillProperty); set => SetValue(FillProperty, value); }
    public Brush Stroke { get => (Brush)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
    public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }

    private FormattedText CreateFormattedText()
    {
        return new FormattedText(Text ?? string.Empty, CultureInfo.CurrentUICulture, FlowDirection,
            new Typeface(Font, FontStyles.Normal, FontWeight, FontStretches.Normal), FontSize, Fill,
            VisualTreeHelper.GetDpi(this).PixelsPerDip);
    }

    protected override Size MeasureOverride(Size availableSize)
    {
        FormattedText text = CreateFormattedText();
        return new Size(text.Width + StrokeThickness, text.Height + StrokeThickness);
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        Geometry geometry = CreateFormattedText().BuildGeometry(new Point(StrokeThickness / 2, StrokeThickness / 2));
        drawingContext.DrawGeometry(Fill, new Pen(Stroke, StrokeThickness), geometry);
    }
}

using RoomsHost.Common.Controls;
using RoomsHost.I18N;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Utils;

/// <summary>
/// Attached property that applies a localized font to a TextBlock or an OutlinedText.
/// </summary>
public class TextBlockBehavior
{
    /// <summary>
    /// I18NFontValue
    /// </summary>
    public static readonly DependencyProperty I18NFontValueProperty = DependencyProperty.RegisterAttached(
        "I18NFontValue"
        , typeof(I18NFontValue)
        , typeof(TextBlockBehavior)
        , new FrameworkPropertyMetadata(null
            , FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.AffectsMeasure
            , (s, e) =>
            {
                // TextBlock is checked first. OutlinedText gets its own branch because its family
                // is set through Font, not FontFamily.
                if (s is TextBlock box
                    && e.NewValue is I18NFontValue value)
                {
                    box.FontFamily = value.FontFamily;
                    box.FontWeight = value.FontWeight;
                }
                else if (s is OutlinedText outlinedTextBox
                    && e.NewValue is I18NFontValue outlinedTextValue)
                {
                    // OutlinedText takes the family through its Font property. Setting FontFamily
                    // here would not match what the other branch does.
                    outlinedTextBox.Font = outlinedTextValue.FontFamily;
                    outlinedTextBox.FontWeight = outlinedTextValue.FontWeight;
                }
            }));

    /// <summary>
    /// Gets the font.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <returns>I18NFontValue.</returns>
    public static I18NFontValue I18NFontValue(DependencyObject obj)
    {
        return (I18NFontValue)obj.GetValue(I18NFontValueProperty);
    }

    /// <summary>
    /// Sets the i18n font value.
    /// </summary>;
    /// <param name="obj">The object.</param>
    /// <param name="value">The value.</param>
    public static void SetI18NFontValue(DependencyObject obj, I18NFontValue value)
    {
        obj.SetValue(I18NFontValueProperty, value);
    }
}

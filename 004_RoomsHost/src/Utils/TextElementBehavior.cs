using RoomsHost.I18N;
using System.Windows;
using System.Windows.Documents;

namespace RoomsHost.Utils;

/// <summary>
/// Attached property that applies a localized font to a TextElement.
/// </summary>
public class TextElementBehavior
{
    /// <summary>
    /// I18NFontValue
    /// </summary>
    public static readonly DependencyProperty I18NFontValueProperty = DependencyProperty.RegisterAttached(
        "I18NFontValue"
        , typeof(I18NFontValue)
        , typeof(TextElementBehavior)
        , new FrameworkPropertyMetadata(null
            , FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.AffectsMeasure
            , (s, e) =>
            {
                // Only TextElement targets such as Run or Paragraph take the font. Because the
                // value is inherited, it can be set once on a container.
                if (s is TextElement box
                    && e.NewValue is I18NFontValue value)
                {
                    // Clearing the property, so it becomes null, does not undo the font already
                    // set here.
                    box.FontFamily = value.FontFamily;
                    box.FontWeight = value.FontWeight;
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

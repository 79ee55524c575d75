using RoomsHost.I18N;
using System.Windows;
using System.Windows.Documents;

namespace RoomsHost.Utils;

/// <summary>
/// Attached property that applies a localized font to a FlowDocument.
/// </summary>
public class FlowDocumentBehavior
{
    /// <summary>
    /// I18NFontValue
    /// </summary>
    public static readonly DependencyProperty I18NFontValueProperty = DependencyProperty.RegisterAttached(
        "I18NFontValue"
        , typeof(I18NFontValue)
        , typeof(FlowDocumentBehavior)
        , new FrameworkPropertyMetadata(null
            , FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.AffectsMeasure
            , (s, e) =>
            {
                // Inherits lets one value set on an ancestor reach every descendant, but only
                // FlowDocument instances copy it into their own font. Other elements just carry
                // it.
                if (s is FlowDocument box
                    && e.NewValue is I18NFontValue value)
                {
                    // A null NewValue fails the pattern match, so clearing the property leaves the
                    // last applied font in place instead of reverting it.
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

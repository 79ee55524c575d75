using RoomsHost.I18N;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Utils;

/// <summary>
/// Attached property that applies a localized font to a Control.
/// </summary>
public class ControlBehavior
{
    /// <summary>
    /// I18NFontValue
    /// </summary>
    public static readonly DependencyProperty I18NFontValueProperty = DependencyProperty.RegisterAttached(
        "I18NFontValue"
        , typeof(I18NFontValue)
        , typeof(ControlBehavior)
        , new FrameworkPropertyMetadata(null
            , FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.AffectsMeasure
            , (s, e) =>
            {
                // Any Control gets the font, and the inherited value spreads it to nested controls
                // that do not set their own.
                if (s is Control box
                    && e.NewValue is I18NFontValue value)
                {
                    // A null value is ignored, so the previous FontFamily and FontWeight stay
                    // after the property is cleared.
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

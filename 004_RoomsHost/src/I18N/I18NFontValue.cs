/*
 * Holds the font family and weight resolved for one localized font key.
 */
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.I18N
{
    public class I18NFontValue
    {
        public FontFamily FontFamily { get; set; } = default!;
        public FontWeight FontWeight { get; set; }
    }
}

using System.Windows.Markup;
using System.Windows.Media;

namespace RoomsHost.Common.Extensions;

public static class DrawingImageExtensions
{
    /// <summary>
    /// The XAML markup of the image's drawing; empty when the image holds no drawing.
    /// </summary>
    public static string GetXamlSource(this DrawingImage drawingImage)
    {
        return drawingImage?.Drawing == null ? string.Empty : XamlWriter.Save(drawingImage.Drawing);
    }
}

/*
 * Formats an element's set, desired and rendered sizes into one string for logging, or "unset" for
 * a null element. Width and Height print NaN when they are not set explicitly.
 */
namespace System.Windows;
public static class FrameworkElementExtensions
{
    public static string GetSizeInfo(this FrameworkElement element)
    {
        var result = "unset";
        if (element == null)
            return result;

        result = $"Size={element.Width}x{element.Height}," +
                 $"DesiredSize={element.DesiredSize.Width}x{element.DesiredSize.Height}," +
                 $"RenderSize={element.RenderSize.Width}x{element.RenderSize.Height}";
        return result;
    }
}

// Stands in for EWSApp.ECCControls.RoundCornerView (vendor control in Render.Core): a border that clips its content to its rounded corners.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EWSApp.ECCControls;

public class RoundCornerView : Border
{
    protected override Size ArrangeOverride(Size finalSize)
    {
        var size = base.ArrangeOverride(finalSize);
        if (Child != null)
        {
            var radius = CornerRadius.TopLeft;
            Child.Clip = new RectangleGeometry(new Rect(Child.RenderSize), radius, radius);
        }
        return size;
    }
}

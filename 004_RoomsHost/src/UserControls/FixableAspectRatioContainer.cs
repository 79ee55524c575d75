/*
 * Decorator that resizes its child to the largest 16:9 box that fits its own render size, and
 * recomputes this whenever that size changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls;

public class FixableAspectRatioContainer : Decorator
{
    readonly double _aspectRatio = 16d / 9d;

    private Size CalcLocatorSize(Size measureSize)
    {
        double w = measureSize.Width;
        double h = measureSize.Height;
        // A container wider than 16:9 has its width trimmed, otherwise its height: 2560x1080 gives
        // 1920x1080, and 1920x1200 also gives 1920x1080.
        if (w / h > _aspectRatio)
        {
            w = _aspectRatio * h;
        }
        else
        {
            h = 1 / _aspectRatio * w;
        }

        return new Size(Math.Floor(w), Math.Floor(h));
    }

    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
        base.OnRenderSizeChanged(sizeInfo);

        if (Child is not FrameworkElement child) return;
        var size = CalcLocatorSize(sizeInfo.NewSize);
        child.Width = size.Width;
        child.Height = size.Height;
    }



}

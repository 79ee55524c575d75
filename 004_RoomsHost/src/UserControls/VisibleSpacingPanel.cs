using System;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls;

/// <summary>
/// Stacks its children like a StackPanel but puts Spacing only between the visible ones, so a
/// collapsed indicator leaves no gap.
/// </summary>
public class VisibleSpacingPanel : Panel
{
    public static readonly DependencyProperty SpacingProperty =
        DependencyProperty.Register(nameof(Spacing), typeof(double), typeof(VisibleSpacingPanel),
            new FrameworkPropertyMetadata(8d, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public static readonly DependencyProperty OrientationProperty =
        StackPanel.OrientationProperty.AddOwner(typeof(VisibleSpacingPanel),
            new FrameworkPropertyMetadata(Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public double Spacing
    {
        get => (double)GetValue(SpacingProperty);
        set => SetValue(SpacingProperty, value);
    }

    public Orientation Orientation
    {
        get => (Orientation)GetValue(OrientationProperty);
        set => SetValue(OrientationProperty, value);
    }

    protected override Size MeasureOverride(Size availableSize)
    {
        bool horizontal = Orientation == Orientation.Horizontal;
        // Unbounded along the stacking axis, so each child reports its full natural length, as in
        // a StackPanel.
        Size childAvailable = horizontal ? new Size(double.PositiveInfinity, availableSize.Height) : new Size(availableSize.Width, double.PositiveInfinity);
        double along = 0;
        double across = 0;
        int visibleCount = 0;
        foreach (UIElement child in InternalChildren)
        {
            if (child == null)
            {
                continue;
            }
            // Collapsed children are measured too but add neither size nor spacing.
            child.Measure(childAvailable);
            if (child.Visibility == Visibility.Collapsed)
            {
                continue;
            }
            Size size = child.DesiredSize;
            along += horizontal ? size.Width : size.Height;
            across = Math.Max(across, horizontal ? size.Height : size.Width);
            visibleCount++;
        }
        if (visibleCount > 1)
        {
            // Spacing only goes between visible children. Three visible children 20, 30 and 10
            // wide with Spacing 8 give 60 + 2 × 8 = 76.
            along += Spacing * (visibleCount - 1);
        }
        return horizontal ? new Size(along, across) : new Size(across, along);
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        bool horizontal = Orientation == Orientation.Horizontal;
        double offset = 0;
        foreach (UIElement child in InternalChildren)
        {
            if (child == null || child.Visibility == Visibility.Collapsed)
            {
                continue;
            }
            Size size = child.DesiredSize;
            if (horizontal)
            {
                child.Arrange(new Rect(offset, 0, size.Width, finalSize.Height));
                // Spacing is also added after the last child. It lies beyond the measured length,
                // so it has no effect. Each child gets the full cross size.
                offset += size.Width + Spacing;
            }
            else
            {
                child.Arrange(new Rect(0, offset, finalSize.Width, size.Height));
                offset += size.Height + Spacing;
            }
        }
        return finalSize;
    }
}

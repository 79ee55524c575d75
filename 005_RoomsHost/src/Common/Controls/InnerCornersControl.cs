/*
 * Draws four filled shapes, one in each corner of the element, each bounded by the corner point
 * and a quarter-circle arc of CornerRadius. Together they cover the area of each corner that lies
 * outside a rounded rectangle, painted with CornerBrush. Both dependency properties are registered
 * with AffectsRender, so changing either one redraws the element. OnRender builds each shape
 * through CreateCornerGeometry from the current ActualWidth and ActualHeight.
 */
using RoomsHost.Common.Extensions;

using System.Windows;
using System.Windows.Media;

namespace RoomsHost.Common.Controls;

public class InnerCornersControl : FrameworkElement
{
    /// <summary>
    /// 定义依赖属性
    /// </summary>
    public static readonly DependencyProperty CornerRadiusProperty =
        DependencyProperty.Register(
            nameof(CornerRadius),
            typeof(double),
            typeof(InnerCornersControl),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender)
        );

    /// <summary>
    /// 定义依赖属性
    /// </summary>
    public static readonly DependencyProperty CornerBrushProperty =
    DependencyProperty.Register(
            nameof(CornerBrush),
            typeof(Brush),
            typeof(InnerCornersControl),
            new FrameworkPropertyMetadata(Brushes.Green, FrameworkPropertyMetadataOptions.AffectsRender)
        );

    /// <summary>
    /// 圆角弧度
    /// </summary>
    public double CornerRadius
    {
        get => (double)GetValue(CornerRadiusProperty);
        set => SetValue(CornerRadiusProperty, value);
    }

    /// <summary>
    /// 圆角颜色
    /// </summary>
    public Brush CornerBrush
    {
        get => (Brush)GetValue(CornerBrushProperty);
        set => SetValue(CornerBrushProperty, value);
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        base.OnRender(drawingContext);

        // Nothing is drawn without a brush or when either dimension counts as zero under IsZero; a
        // CornerRadius of 0 still passes but yields shapes with no area.
        if (CornerBrush is null || ActualWidth.IsZero() || ActualHeight.IsZero())
            return;

        // The radius is not clamped, so if it exceeds half the width or height, shapes from
        // neighbouring corners overlap.
        var radius = CornerRadius;

        // 画左上角
        var tlGeometry = CreateCornerGeometry(0, 0, radius, CornerPosition.TopLeft);
        // The pen is null, so each shape is filled with no outline.
        drawingContext.DrawGeometry(CornerBrush, null, tlGeometry);

        // 画右上角
        var trGeometry = CreateCornerGeometry(ActualWidth, 0, radius, CornerPosition.TopRight);
        drawingContext.DrawGeometry(CornerBrush, null, trGeometry);

        // 画左下角
        var blGeometry = CreateCornerGeometry(0, ActualHeight, radius, CornerPosition.BottomLeft);
        drawingContext.DrawGeometry(CornerBrush, null, blGeometry);

        // 画右下角
        var brGeometry = CreateCornerGeometry(ActualWidth, ActualHeight, radius, CornerPosition.BottomRight);
        drawingContext.DrawGeometry(CornerBrush, null, brGeometry);
    }

    /// <summary>
    /// Builds a closed figure from the point where the arc ends to the corner (x, y). For TopLeft
    /// at (0, 0) with radius 10, it starts at (0, 10), takes a small clockwise arc to (10, 0)
    /// around centre (10, 10), draws a line to (0, 0) and closes back to the start, leaving the
    /// sliver outside the curve.
    /// </summary>
    private PathGeometry CreateCornerGeometry(double x, double y, double radius, CornerPosition position)
    {
        var pathGeometry = new PathGeometry();
        var pathFigure = new PathFigure();

        switch (position)
        {
            case CornerPosition.TopLeft:
                pathFigure.StartPoint = new Point(x, y + radius);
                pathFigure.Segments.Add(
                    new ArcSegment(
                        new Point(x + radius, y),
                        new Size(radius, radius),
                        0,
                        false,
                        SweepDirection.Clockwise,
                        true));
                pathFigure.Segments.Add(
                    new LineSegment(
                        new Point(x, y), true));
                break;
            case CornerPosition.TopRight:
                pathFigure.StartPoint = new Point(x - radius, y);
                pathFigure.Segments.Add(
                    new ArcSegment(
                        new Point(x, y + radius),
                        new Size(radius, radius),
                        0,
                        false,
                        SweepDirection.Clockwise,
                        true));
                pathFigure.Segments.Add(
                    new LineSegment(
                        new Point(x, y), true));
                break;
            // Bottom corners sweep counterclockwise so that the small arc centres at (x + radius,
            // y - radius); with Clockwise it would centre on the corner itself and the shape would
            // become a quarter disc.
            case CornerPosition.BottomLeft:
                pathFigure.StartPoint = new Point(x, y - radius);
                pathFigure.Segments.Add(
                    new ArcSegment(
                        new Point(x + radius, y),
                        new Size(radius, radius),
                        0,
                        false,
                        SweepDirection.Counterclockwise,
                        true));
                pathFigure.Segments.Add(
                    new LineSegment(
                        new Point(x, y), true));
                break;
            case CornerPosition.BottomRight:
                pathFigure.StartPoint = new Point(x - radius, y);
                pathFigure.Segments.Add(
                    new ArcSegment(
                        new Point(x, y - radius),
                        new Size(radius, radius),
                        0,
                        false,
                        SweepDirection.Counterclockwise,
                        true));
                pathFigure.Segments.Add(
                    new LineSegment(
                        new Point(x, y), true));
                break;
        }

        // Closing adds the edge from the corner back to StartPoint, so each shape is bounded by
        // the arc and two straight edges along the element's sides.
        pathFigure.IsClosed = true;
        pathGeometry.Figures.Add(pathFigure);
        return pathGeometry;
    }
}

/*
 * Hosts one FrameworkElement as the single visual and logical child of an adorner drawn over
 * another element, so popup content appears in the adorner layer. Measure gives the child its
 * desired size, and arrange places it at a point taken from the AdornerPopup's Placement and the
 * offsets, or from the supplied callback in Custom mode. Loaded and Unloaded are forwarded to the
 * AdornerPopup as OnOpened and OnClosed. When the child's size changes, its position is arranged
 * again.
 */
using RoomsHost.Utils;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace RoomsHost.UserControls.Popups;

public class FrameworkElementAdorner : Adorner
{
    
    private const double BaseVerticalOffset = 0;
    private const double BaseHorizontalOffset = 0;

    private readonly Window _baseWindow;
    private readonly FrameworkElement _child;
    private readonly AdornerPopup _adorner;
    private readonly double _verticalOffset;
    private readonly double _horizontalOffset;
    private readonly CustomPopupPlacementCallback _customPopupPlacementCallback;


    public Point Position { get; private set; }

    public FrameworkElementAdorner(FrameworkElement adornerChildElement,
                                   FrameworkElement adornedElement,
                                   AdornerPopup adorner,
                                   double horizontalOffset, double verticalOffset, 
                                   CustomPopupPlacementCallback customPopupPlacementCallback)
        : base(adornedElement)
    {
        _baseWindow = adornedElement.GetVisualParent<Window>();

        _child = adornerChildElement;
        _adorner = adorner;
        _horizontalOffset = horizontalOffset;
        _verticalOffset = verticalOffset;
        _customPopupPlacementCallback = customPopupPlacementCallback;

        // The child is added to both trees so it renders and inherits resources. The overrides
        // below report it as the only child.
        AddLogicalChild(_child);
        AddVisualChild(_child);

        Loaded += FrameworkElementAdorner_Loaded;
        Unloaded += FrameworkElementAdorner_Unloaded;
        // Top and Left placements depend on the arranged size, so a size change must trigger a new
        // arrange.
        _child.SizeChanged += _child_SizeChanged;
    }

    private void _child_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        InvalidateArrange();
    }

    private void FrameworkElementAdorner_Unloaded(object sender, RoutedEventArgs e)
    {
        _adorner.OnClosed();
    }

    private void FrameworkElementAdorner_Loaded(object sender, RoutedEventArgs e)
    {
        _adorner.OnOpened();
    }

    protected override Size MeasureOverride(Size constraint)
    {
        if (_child == null)
        {
            return base.MeasureOverride(constraint);
        }

        _child.Measure(constraint);

        return new Size(_child.DesiredSize.Width, _child.DesiredSize.Height);
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        if (_child == null)
        {
            return base.ArrangeOverride(finalSize);
        }

        Position = DeterminePosition(finalSize);

        var width = finalSize.Width;
        var height = finalSize.Height;

        // The child fills the whole arranged size. It is shifted by Position, measured from the
        // adorned element's top-left corner.
        _child.Arrange(new Rect(Position.X, Position.Y, width, height));

        return finalSize;
    }

    private Point DeterminePosition(Size finalSize)
    {
        // Example with offsets (10, 5): Bottom over an element 30 high gives (10, 35), and Top
        // with an arranged height of 40 gives (10, -35).
        var basePointX = BaseHorizontalOffset + _horizontalOffset;
        var basePointY = BaseVerticalOffset + _verticalOffset;

        var placement = _adorner.Placement;

        switch (placement)
        {
            case PlacementMode.Top:
                return new Point(basePointX, basePointY + finalSize.Height * -1);
            case PlacementMode.Right:
                return new Point(basePointX + AdornedElement.ActualWidth, basePointY);
            case PlacementMode.Left:
                return new Point(basePointX + finalSize.Width * -1, basePointY);
            case PlacementMode.Bottom:
                return new Point(basePointX, basePointY + AdornedElement.ActualHeight);
            case PlacementMode.Custom:
            {
                // Without a callback, Custom falls back to the offsets alone.
                if (_customPopupPlacementCallback == null)
                {
                    return new Point(basePointX, basePointY);
                }

                var windowSize = VisualTreeUtil.GetRootWindowSize(AdornedElement);
                var adornedElementRect = VisualTreeUtil.GetFrameworkElementBounds(AdornedElement);
                var offset = new Point(_horizontalOffset, _verticalOffset);
                // The callback gets the root window size, the child's actual size, the adorned
                // element's bounds and the raw offsets. Its result is used unchanged, so the
                // offsets are not added a second time.
                var popupPosition = _customPopupPlacementCallback.Invoke(windowSize, new Size(_child.ActualWidth, _child.ActualHeight), adornedElementRect, offset);

                return new Point(popupPosition.X, popupPosition.Y);
            }
            // Other PlacementMode values, such as Center or Mouse, use only the offsets.
            default:
                return new Point(basePointX, basePointY);
            }
    }

    /// <summary>
    /// Always one child, so GetVisualChild ignores the index.
    /// </summary>
    protected override int VisualChildrenCount => 1;

    protected override Visual GetVisualChild(int index)
    {
        return _child;
    }

    protected override IEnumerator LogicalChildren
    {
        get
        {
            yield return _child;
        }
    }

    /// <summary>
    /// The constructor only accepts a FrameworkElement, so this cast holds.
    /// </summary>
    public FrameworkElement AdornedElement => (FrameworkElement) base.AdornedElement;

    public void Refresh()
    {
        // Nothing here watches Placement, so this method re-runs measure and arrange, for example
        // after it changes.
        InvalidateMeasure();
        InvalidateArrange();
    }

    public void DisconnectChild()
    {
        // Detaching from both trees lets the child be given to another parent.
        RemoveLogicalChild(_child);
        RemoveVisualChild(_child);
    }
}

/*
 * Lays out TabItem children in one horizontal row of fixed 108 by 80 slots, giving a slot to at
 * most MaxRowCount visible items and collapsing the rest to zero size. Each added child's
 * Visibility is watched, so hiding or showing an item re-runs measure and arrange, and changing
 * MaxRowCount does the same. Children that are not TabItem are neither measured nor arranged here.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace RoomsHost.Views.Toolbar
{
    public class ToolbarItemsPanel : Panel
    {

        public const double ITEM_SIZE_WIDTH = 108;
        public const double ITEM_SIZE_HEIGHT = 80;
        public const double ITEM_MARGIN = 0;
        public int MaxRowCount
        {
            get { return (int)GetValue(MaxRowCountProperty); }
            set { SetValue(MaxRowCountProperty, value); }
        }

        /// <summary>
        /// Defaults to 4; it caps how many visible items get a slot, and any change triggers a
        /// fresh layout pass.
        /// </summary>
        public static readonly DependencyProperty MaxRowCountProperty =
            DependencyProperty.Register("MaxRowCount", typeof(int), typeof(ToolbarItemsPanel),
                new PropertyMetadata(4, (s, e) =>
                {
                    var panel = s as ToolbarItemsPanel;
                    if (panel is null) return;
                    panel.InvalidateMeasure();
                    panel.InvalidateArrange();
                })
            );

        protected override void OnVisualChildrenChanged(System.Windows.DependencyObject visualAdded, System.Windows.DependencyObject visualRemoved)
        {
            if (visualAdded != null)
            {
                // Removing before adding keeps a single Visibility subscription when the same
                // element is added again.
                DependencyPropertyDescriptor
                   .FromProperty(UIElement.VisibilityProperty, typeof(UIElement))
                   .RemoveValueChanged(visualAdded, ItemVisiblityChanged);
                DependencyPropertyDescriptor
                    .FromProperty(UIElement.VisibilityProperty, typeof(UIElement))
                    .AddValueChanged(visualAdded, ItemVisiblityChanged);
            }

            if (visualRemoved != null)
            {
                // Unsubscribing a removed child stops it from invalidating this panel after it has
                // left.
                DependencyPropertyDescriptor
                    .FromProperty(UIElement.VisibilityProperty, typeof(UIElement))
                    .RemoveValueChanged(visualRemoved, ItemVisiblityChanged);
            }

            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
        }

        private void ItemVisiblityChanged(object sender, System.EventArgs eventArgs)
        {
            InvalidateMeasure();
            InvalidateArrange();
        }

        protected override Size MeasureOverride(Size constraint)
        {
            var visualChildren = Children.OfType<TabItem>().ToArray();
            // Hidden items take no slot; with 6 visible items and MaxRowCount 4, visibleCount is
            // 4.
            var visibleCount = System.Math.Min(visualChildren.Count(t => t.Visibility == Visibility.Visible), MaxRowCount);

            var itemWidth = ITEM_SIZE_WIDTH;
            var itemHeight = ITEM_SIZE_HEIGHT;

            var visibleIndex = 0;
            for (int i = 0; i < visualChildren.Length; i++)
            {
                var child = visualChildren[i];
                // Because of the && short-circuit, visibleIndex only advances for visible
                // children, so the first visibleCount visible items get a full slot and later or
                // hidden ones are measured at Size.Empty.
                if (child.Visibility == Visibility.Visible && visibleIndex++ < visibleCount)
                {
                    child.Measure(new Size(itemWidth, itemHeight));
                }
                else
                {
                    child.Measure(Size.Empty);
                }
            }

            // Desired width grows with the capped count, e.g. 4 items give 432 by 80; with no
            // visible items the width is 0.
            var useWidth = itemWidth * visibleCount;
            var useHeight = itemHeight;

            return new Size(useWidth, useHeight);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var visibleChildren = Children.OfType<TabItem>().Where(t => t.Visibility == Visibility.Visible).ToArray();
            var activeCount = System.Math.Min(visibleChildren.Length, MaxRowCount);

            var itemWidth = ITEM_SIZE_WIDTH;
            var itemHeight = ITEM_SIZE_HEIGHT;

            for (int i = 0; i < visibleChildren.Length; i++)
            {
                var child = visibleChildren[i];
                // Slots sit side by side from the left edge; the fifth visible item would start at
                // 432.
                var canvasLeft = i * ITEM_SIZE_WIDTH;
                var canvasTop = 0;

                if (i < activeCount)
                {
                    child.Arrange(new Rect(canvasLeft, canvasTop, itemWidth, itemHeight));
                }
                else
                {
                    // Visible items past the cap still get a position in the row but with zero
                    // size, so they take up no slot space.
                    child.Arrange(new Rect(canvasLeft, canvasTop, 0, 0));
                }
            }

            return base.ArrangeOverride(finalSize);
        }
    }
}

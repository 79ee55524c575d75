/*
 * Hosts the toolbar in a draggable container that starts horizontally centered in the window,
 * tracks whether it has flipped to the upper half, and re-applies its bound limits after layout
 * changes. Toggling IsShowPanel or IsCollapsed raises a flag that makes the next render size
 * change call ResetBoundsToLimit, so bounds are checked against the new size. On mouse up, while
 * no panel is shown, the drop point is shifted by the free vertical travel when the toolbar
 * crosses the middle of its parent, and TopToBottom flips to match before the base class handles
 * the drop.
 */
using System.Windows;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.UserControls;

namespace RoomsHost.Views.Toolbar
{
    public class ToolbarMoveableContainer : MoveableContainer
    {
        public static readonly DependencyProperty IsShowPanelProperty = DependencyProperty.Register("IsShowPanel", typeof(bool), typeof(ToolbarMoveableContainer), new PropertyMetadata(false, (s, e) =>
        {
            ToolbarMoveableContainer container = s as ToolbarMoveableContainer;
            if (container is null) return;
            if (e.NewValue is bool isShowPanel)
            {
                // The new size is not known yet at this point, so the flag defers the bounds check
                // to OnRenderSizeChanged.
                container.needResetBoundsToLimit = true;
                Log.Instance.Info($"isShowPanel:{isShowPanel}");
            }
        }));
        public bool IsShowPanel
        {
            get { return (bool)GetValue(IsShowPanelProperty); }
            set { SetValue(IsShowPanelProperty, value); }
        }
        /// <summary>
        /// Set when the toolbar is dropped in the upper half of its parent; ResetPosition clears
        /// it.
        /// </summary>
        public static readonly DependencyProperty TopToBottomProperty = DependencyProperty.Register("TopToBottom", typeof(bool), typeof(ToolbarMoveableContainer), new PropertyMetadata(false));
        public bool TopToBottom
        {
            get { return (bool)GetValue(TopToBottomProperty); }
            set { SetValue(TopToBottomProperty, value); }
        }

        public static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register("IsCollapsed", typeof(bool), typeof(ToolbarMoveableContainer), new PropertyMetadata(false, (s, e) =>
        {
            ToolbarMoveableContainer container = s as ToolbarMoveableContainer;
            if (container is null) return;
            if (e.NewValue is bool isCollapsed)
            {
                container.needResetBoundsToLimit = true;
                Log.Instance.Info($"isCollapsed:{isCollapsed}");
            }
        }));
        public bool IsCollapsed
        {
            get { return (bool)GetValue(IsCollapsedProperty); }
            set { SetValue(IsCollapsedProperty, value); }
        }

        /// <summary>
        /// Set by IsShowPanel or IsCollapsed changes and read in OnRenderSizeChanged.
        /// </summary>
        private bool needResetBoundsToLimit;
        /// <summary>
        /// Used for the first centering on load, until SetToolBarToCenter supplies a measured
        /// width.
        /// </summary>
        private double _lastToolbarWidth = 941.0; //默认工具栏的宽度

        public ToolbarMoveableContainer()
        {
            MoveableMinimumPixel = 5;
            Loaded += ToolbarMoveableContainer_Loaded;
        }

        public override void ResetPosition()
        {
            base.ResetPosition();
            TopToBottom = false;
        }

        private void ToolbarMoveableContainer_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself so centering happens only on the first Loaded, not each
            // time the element is loaded again.
            Loaded -= ToolbarMoveableContainer_Loaded;
            SetPositionToMiddleCenter();
        }

        private void SetPositionToMiddleCenter()
        {
            // Only the left margin changes; a 941-wide toolbar gets a left margin of half of
            // WINDOW_WIDTH minus 941.
            var center_left = (MoveableManager.WINDOW_WIDTH - _lastToolbarWidth) / 2;
            Margin = new Thickness(center_left, Margin.Top, Margin.Right, Margin.Bottom);
        }

        public void SetToolBarToCenter(double toolbarWidth)
        {
            SetToolBarToCenter(toolbarWidth, Margin.Bottom);
        }

        public void SetToolBarToCenter(double toolbarWidth, double marginBottom)
        {
            // Stored so that a later centering on load uses this width instead of the default.
            _lastToolbarWidth = toolbarWidth;
            var center_left = (MoveableManager.WINDOW_WIDTH - toolbarWidth) / 2;
            Margin = new Thickness(center_left, Margin.Top, Margin.Right, marginBottom);
            Log.Instance.Debug($"[ToolbarMoveableContainer]<{GetHashCode()}> set to center margin:{Margin}");
            // Runs after the margin is set; besides the base reset it clears TopToBottom.
            ResetPosition();
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            Log.Instance.Info($"needResetBoundsToLimit:{needResetBoundsToLimit} PreviousSize:{sizeInfo.PreviousSize} NewSize:{sizeInfo.NewSize}");
            if (needResetBoundsToLimit)
            {
                ResetBoundsToLimit();
            }
        }

        protected override void HandleMouseUp(Point transformPoint, Size parentSize)
        {
            var judgeTransformPoint = transformPoint;
            if (!IsShowPanel)
            {
                Log.Instance.Info($"transformPoint:{transformPoint} parentSize:{parentSize}");
                var containerBounds = VisualTreeUtil.GetFrameworkElementBounds(this);
                var containerCenterY = containerBounds.Y + containerBounds.Height / 2;
                if (containerCenterY < parentSize.Height / 2 && !TopToBottom)
                {
                    // Free vertical travel: with a 1080-high parent, zero top and bottom limits
                    // and an 80-high toolbar it is 1000, and the drop point moves down by that
                    // much.
                    var judgeOffset = parentSize.Height - LimitBounds.Top - LimitBounds.Bottom - ActualHeight;
                    judgeTransformPoint = new Point(judgeTransformPoint.X, judgeTransformPoint.Y + judgeOffset);
                    TopToBottom = !TopToBottom;
                    Log.Instance.Info($"TopToBottom:{TopToBottom} judgeTransformPoint:{judgeTransformPoint}");
                }

                // This check cannot also pass after the first block, since it needs the center
                // below the middle; a center exactly on the middle matches neither block.
                if (containerCenterY > parentSize.Height / 2 && TopToBottom)
                {
                    var judgeOffset = parentSize.Height - LimitBounds.Top - LimitBounds.Bottom - ActualHeight;
                    judgeTransformPoint = new Point(judgeTransformPoint.X, judgeTransformPoint.Y - judgeOffset);
                    TopToBottom = !TopToBottom;
                    Log.Instance.Info($"TopToBottom:{TopToBottom} judgeTransformPoint:{judgeTransformPoint}");
                }
            }

            // With a panel shown, the point passes through unchanged and TopToBottom keeps its
            // value.
            base.HandleMouseUp(judgeTransformPoint, parentSize);
        }
    }
}

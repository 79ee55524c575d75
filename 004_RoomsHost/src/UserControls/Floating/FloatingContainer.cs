/*
 * Positions floating elements inside a Grid through three attached properties: Dock maps one of
 * the docking modes onto the element's horizontal and vertical alignment, and OffsetX/OffsetY turn
 * an integer offset into a margin on the side the element is aligned to. The offset callbacks read
 * the element's alignment at the moment the offset changes, so Dock should be set before the
 * offsets; changing Dock afterwards leaves the margin on the old side. A positive offset moves the
 * element right or down whichever edge it is docked to.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls.Floating
{
    /// <summary>
    /// The Grid adds no layout logic of its own; it only owns the attached properties, whose
    /// callbacks act on the FrameworkElement they are set on.
    /// </summary>
    public class FloatingContainer : Grid
    {
        /// <summary>
        /// 停靠模式
        /// </summary>
        public enum FloatingDockMode
        {
            Center,
            Left,
            LeftTop,
            Top,
            RightTop,
            Right,
            RightBottom,
            Bottom,
            LeftBottom,
            /// <summary>
            /// None is the default, and it matches none of the four checks in the Dock callback, so
            /// it centers the element exactly like Center.
            /// </summary>
            None
        }

        /// <summary>
        /// 浮窗附加属性，设置浮窗停靠位置
        /// </summary>
        public static readonly DependencyProperty DockProperty =
            DependencyProperty.RegisterAttached("Dock", typeof(FloatingDockMode), typeof(FloatingContainer), 
                new PropertyMetadata(FloatingDockMode.None, (s, e) => {
                    var element = s as FrameworkElement;
                    var dock = (FloatingDockMode)e.NewValue;
                    // Both axes are reset to Center first, so a mode only overrides the axes it
                    // names: Top keeps horizontal centering, and Center or None keep both axes
                    // centered.
                    element.HorizontalAlignment = HorizontalAlignment.Center;
                    element.VerticalAlignment = VerticalAlignment.Center;
                    if (dock == FloatingDockMode.Left | dock == FloatingDockMode.LeftBottom | dock == FloatingDockMode.LeftTop)
                        element.HorizontalAlignment = HorizontalAlignment.Left;
                    if (dock == FloatingDockMode.LeftTop | dock == FloatingDockMode.Top | dock == FloatingDockMode.RightTop)
                        element.VerticalAlignment = VerticalAlignment.Top;
                    // Example: RightBottom matches this check and the next one, giving Right and
                    // Bottom; no mode matches both a Left check and a Right check, so a later
                    // check never undoes an earlier one.
                    if (dock == FloatingDockMode.RightTop | dock == FloatingDockMode.Right | dock == FloatingDockMode.RightBottom)
                        element.HorizontalAlignment = HorizontalAlignment.Right;
                    if (dock == FloatingDockMode.RightBottom | dock == FloatingDockMode.Bottom | dock == FloatingDockMode.LeftBottom)
                        element.VerticalAlignment = VerticalAlignment.Bottom;
                })
            );

        // 设置浮窗停靠位置
        public static void SetDock(FrameworkElement frameworkElement, FloatingDockMode value) 
            => frameworkElement.SetValue(DockProperty, value);

        // 获取浮层停靠位置
        public static FloatingDockMode GetDock(FrameworkElement frameworkElement) 
            => (FloatingDockMode)frameworkElement.GetValue(DockProperty);


        /// <summary>
        /// 浮窗附加属性，浮窗水平方向偏移值
        /// </summary>
        public static readonly DependencyProperty OffsetXProperty =
            DependencyProperty.RegisterAttached("OffsetX", typeof(int), typeof(FloatingContainer), 
                new PropertyMetadata(0, (s, e) => {
                    var element = s as FrameworkElement;
                    var offsetX = (int)e.NewValue;
                    // Left and Center both put the offset in the left margin; under Center this
                    // shifts the element by half the offset, because the centering slot shrinks by
                    // the margin. Stretch matches no case, so the margin stays unchanged.
                    switch (element.HorizontalAlignment)
                    {
                        case HorizontalAlignment.Left:
                        case HorizontalAlignment.Center:
                            // The other three sides are copied from the current margin, so an
                            // OffsetY already applied survives.
                            element.Margin = new Thickness(offsetX, element.Margin.Top, element.Margin.Right, element.Margin.Bottom);
                            break;
                        case HorizontalAlignment.Right:
                            // Negating the value into the right margin keeps the direction
                            // consistent: OffsetX = 10 on a Right-docked element gives
                            // Margin.Right = -10, moving it 10 units right, the same way a
                            // Left-docked element moves.
                            element.Margin = new Thickness(element.Margin.Left, element.Margin.Top, -offsetX, element.Margin.Bottom);
                            break;
                    }
                })
            );

        // 设置浮窗水平方向偏移
        public static void SetOffsetX(FrameworkElement frameworkElement, int value) 
            => frameworkElement.SetValue(OffsetXProperty, value);

        // 获取浮窗水平方向偏移
        public static int GetOffsetX(FrameworkElement frameworkElement) 
            => (int)frameworkElement.GetValue(OffsetXProperty);


        /// <summary>
        /// 浮窗附加属性，浮窗垂直方向偏移值
        /// </summary>
        public static readonly DependencyProperty OffsetYProperty =
            DependencyProperty.RegisterAttached("OffsetY", typeof(int), typeof(FloatingContainer), 
                new PropertyMetadata(0, (s, e) => {
                    var element = s as FrameworkElement;
                    var offsetY = (int)e.NewValue;
                    switch (element.VerticalAlignment)
                    {
                        case VerticalAlignment.Top:
                        case VerticalAlignment.Center:
                            element.Margin = new Thickness(element.Margin.Left, offsetY, element.Margin.Right, element.Margin.Bottom);
                            break;
                        case VerticalAlignment.Bottom:
                            // As with OffsetX, the negated bottom margin makes a positive OffsetY
                            // move a Bottom-docked element downward, matching Top-docked ones.
                            element.Margin = new Thickness(element.Margin.Left, element.Margin.Top, element.Margin.Right, -offsetY);
                            break;
                    }
                })
            );

        // 设置浮窗垂直方向偏移
        public static void SetOffsetY(FrameworkElement frameworkElement, int value) 
            => frameworkElement.SetValue(OffsetYProperty, value);

        // 获取浮窗垂直方向偏移
        public static int GetOffsetY(FrameworkElement frameworkElement) 
            => (int)frameworkElement.GetValue(OffsetYProperty);
    }
}

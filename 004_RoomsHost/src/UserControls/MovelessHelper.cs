/*
 * Tells whether a mouse-button event landed inside any MovelessArea or MovelessGrid among an
 * owner's visual descendants, as listed by VisualTreeUtil. Each candidate is tested in its own
 * coordinate space through e.GetPosition, so layout offsets and transforms need no extra handling.
 */
using RoomsHost.Utils;
using System.Windows;
using System.Windows.Input;
using Point = System.Windows.Point;

namespace RoomsHost.UserControls
{
    public class MovelessHelper
    {
        public static bool CheckMoveless(DependencyObject owner, MouseButtonEventArgs e)
        {
            // Both types are always checked, even after the first has matched, and the result is
            // their OR.
            bool ret1 = CheckMovelessByFrameworkElementType<MovelessArea>(owner, e);
            bool ret2 = CheckMovelessByFrameworkElementType<MovelessGrid>(owner, e);
            return ret1 || ret2;
        }

        public static bool CheckMovelessByFrameworkElementType<T>(DependencyObject owner, MouseButtonEventArgs e) where T : FrameworkElement
        {
            foreach (var element in VisualTreeUtil.GetVisualChilds<T>(owner))
            {
                // Null entries from the tree walk are skipped; the first element whose bounds
                // contain the point ends the search.
                if (element != null && CalcInner(e.GetPosition(element), element))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool CalcInner(Point point, FrameworkElement control)
        {
            bool ret = false;

            // All four edges are inclusive: on a 100×40 element, (100, 40) counts as inside and
            // (100.5, 0) does not. A 0×0 element matches only the exact point (0, 0).
            if (point.X >= 0 && point.X <= control.ActualWidth && point.Y >= 0 && point.Y <= control.ActualHeight)
            {
                ret = true;
            }

            return ret;
        }


    }
}

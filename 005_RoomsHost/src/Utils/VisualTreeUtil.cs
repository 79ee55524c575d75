/*
 * Helpers that walk the WPF visual tree with VisualTreeHelper. They find the first descendant of a
 * type, list or lazily enumerate every match, find the nearest ancestor of a type, and run a
 * callback over a subtree with children before parents. The geometry helpers locate an element's
 * origin relative to its nearest Window and convert it to device pixels or to a RoomsWindow's
 * design coordinates. Other helpers size an element to an ancestor, test ancestry and remove an
 * element from its parent panel, items control or content control.
 */
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RoomsHost.Utils
{
    public static class VisualTreeUtil
    {
        /// <summary>
        /// Retrieves the child of type t from the Visual Tree.
        /// </summary>
        public static T GetChild<T>(this DependencyObject parent) where T : class
        {
            // Depth-first and pre-order: each child is tested before its subtree, and the first
            // match ends the search. If child A contains a TextBox and a later child B is a
            // TextBox, the TextBox inside A is returned. The parent itself is never tested, and a
            // null parent gives null.
            if (null == parent)
            {
                return default;
            }

            T target = default;
            var count = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < count; i++)
            {
                var child = (Visual)VisualTreeHelper.GetChild(parent, i);
                target = child as T;
                if (target is null)
                {
                    target = GetChild<T>(child);
                }
                if (null != target)
                {
                    break;
                }
            }

            return target;
        }


        /// <summary>
        /// Retrieves the child of type t from the Visual Tree.
        /// </summary>
        public static T GetVisualChild<T>(DependencyObject parent) where T : System.Windows.Media.Visual
        {
            // Same search as GetChild, with T limited to Visual types.
            if (null == parent)
            {
                return default;
            }

            T target = default;
            var count = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < count; i++)
            {
                var child = (Visual)VisualTreeHelper.GetChild(parent, i);
                target = child as T;
                if (null == target)
                {
                    target = GetVisualChild<T>(child);
                }
                if (null != target)
                {
                    break;
                }
            }

            return target;
        }

        public static IEnumerable<T> EnumVisualChildren<T>(DependencyObject dependencyObject) where T : DependencyObject
        {
            // Lazy pre-order enumeration that yields the starting object itself when it is a T.
            // The child count is read on each loop step, so the results reflect the tree at the
            // time it is iterated.
            if (dependencyObject == null)
            {
                yield break;
            }

            if (dependencyObject is T t)
            {
                yield return t;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
            {
                var childObject = VisualTreeHelper.GetChild(dependencyObject, i);

                foreach (var child in EnumVisualChildren<T>(childObject))
                {
                    yield return child;
                }
            }
        }

        public static T? GetVisualChild<T>(this DependencyObject parent, string name) where T : FrameworkElement
        {
            if (null == parent)
            {
                return default;
            }

            // Because EnumVisualChildren includes the start object, the parent itself can be
            // returned when its Name matches. The method gives null when nothing matches.
            return EnumVisualChildren<T>(parent).FirstOrDefault(c => c.Name == name);
        }

        /// <summary>
        /// 자식 리스트를 반환합니다.
        /// </summary>
        public static IEnumerable<T> GetVisualChilds<T>(DependencyObject parent) where T : System.Windows.Media.Visual
        {
            // A matching child is added and its subtree is not searched, so a match nested inside
            // another match is skipped. For a non-matching child, the matches in its subtree are
            // added in its place. The parent is excluded, and a null parent gives an empty list.
            List<T> childList = new();

            if (null == parent)
            {
                return childList;
            }

            T target = null;
            var count = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < count; i++)
            {
                var child = (Visual)VisualTreeHelper.GetChild(parent, i);

                target = child as T;
                if (target is null)
                {
                    childList.AddRange(GetVisualChilds<T>(child));
                }

                if (target is not null)
                {
                    childList.Add(target);
                }
            }

            return childList;
        }

        public static IReadOnlyList<T>? GetVisualChildren<T>(DependencyObject parent) where T : System.Windows.Media.Visual
        {
            var result = new List<T>();

            // Unlike GetVisualChilds, this collects every match, including nested ones, in
            // post-order: descendants first, then the parent itself last when it is a T. The
            // returned list is never null.
            foreach(var child in Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(parent)).Select(i => VisualTreeHelper.GetChild(parent, i)).Where(c => c != null))
            {
                var visualChildrens = GetVisualChildren<T>(child);

                if (visualChildrens != null && visualChildrens.Count > 0)
                {
                    result.AddRange(visualChildrens);
                }
            }
            
            if(parent is T parentType)
            {
                result.Add(parentType);
            }
            return result;
        }

        /// <summary>
        /// 부모를 반환합니다
        /// </summary>
        public static T GetVisualParent<T>(this DependencyObject child) where T : System.Windows.Media.Visual
        {
            // Starts from the child's parent, so the child itself is never returned. It climbs
            // until a T is found and gives null at the root.
            if (null == child)
            {
                return default;
            }

            var parentObject = VisualTreeHelper.GetParent(child);

            if (null == parentObject)
            {
                return default;
            }

            if (parentObject is T parent)
            {
                return parent;
            }
            else
            {
                return GetVisualParent<T>(parentObject);
            }
        }

        /// <summary>
        /// 부모의 FocusVisualStyle 을 null 화시킵니다.
        /// </summary>
        public static void SetVisualChildFocusVisualStyleNull(DependencyObject parent)
        {
            // The recursion only descends through FrameworkElement children, so nodes below a
            // non-FrameworkElement child are left unchanged. The parent's own FocusVisualStyle is
            // not touched.
            if (null == parent)
            {
                return;
            }

            var count = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < count; i++)
            {
                var target = VisualTreeHelper.GetChild(parent, i) as FrameworkElement;

                if (target is not null)
                {
                    target.FocusVisualStyle = null;

                    SetVisualChildFocusVisualStyleNull(target);
                }
            }
        }

        /// <summary>
        /// Post-order: for a Grid containing a Button, the action runs on the Button, then on the
        /// Grid. A null action still walks the whole tree.
        /// </summary>
        public static void ExecuteVisualChildRecursive(DependencyObject dependencyObject, Action<DependencyObject>? action)
        {
            var childs = Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(dependencyObject)).Select(i => VisualTreeHelper.GetChild(dependencyObject, i)).Where(c => c != null);

            foreach (var child in childs)
            {
                ExecuteVisualChildRecursive(child, action);
            }
            action?.Invoke(dependencyObject);
        }

        /// <summary>
        /// Each child's subtree is fully awaited before the next child starts, so the callbacks run
        /// one at a time, children before their parent.
        /// </summary>
        public static async Task ExecuteVisualChildRecursive(DependencyObject dependencyObject, Func<DependencyObject, Task>? func)
        {
            var childs = Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(dependencyObject)).Select(i => VisualTreeHelper.GetChild(dependencyObject, i)).Where(c => c != null);

            foreach (var child in childs)
            {
                await ExecuteVisualChildRecursive(child, func);
            }
            if (func != null)
            {
                await func.Invoke(dependencyObject);
            }
        }


        /// <summary>
        /// FrameworkElement 의 Native Control 의 Bounds 를 구합니다
        /// </summary>
        public static WinformsBounds GetNativeControlBounds(FrameworkElement frameworkElement, double DpiValue)
        {
            var parent = GetVisualParent<Window>(frameworkElement);

            if (null == parent)
            {
                return WinformsBounds.Empty;
            }

            // The element's origin is measured relative to the nearest Window ancestor; an element
            // with no Window ancestor gives Empty.
            var pointTo = frameworkElement.TransformToAncestor(parent).Transform(new Point(0, 0));

            // A zero DpiValue gives Empty, and this check happens after the transform.
            if (DpiValue.Equals(0))
                return WinformsBounds.Empty;

            // Position uses the element's monitor DPI scale, while size uses the supplied
            // DpiValue. At 1.5 for both, origin (100, 40) becomes (150, 60) and width 200 becomes
            // 300. The int casts truncate.
            var dpi = VisualTreeHelper.GetDpi(frameworkElement);
            var x = pointTo.X * dpi.DpiScaleX;
            var y = pointTo.Y * dpi.DpiScaleY;
            var width = frameworkElement.ActualWidth * DpiValue;
            var height = frameworkElement.ActualHeight * DpiValue;

            return new((int)x, (int)y, (int)width, (int)height);
        }

        /// <summary>
        /// FrameworkElement 의 Bounds 를 구합니다
        /// </summary>
        public static Rect GetFrameworkElementBounds(FrameworkElement frameworkElement)
        {
            var designScale = 1.0;
            var designHeightScale = 1.0;

            // The nearest RoomsWindow is preferred. If one is found, the position is scaled by
            // design size divided by actual size; otherwise the nearest plain Window is used with
            // a scale of 1.
            Window? parent = GetVisualParent<RoomsWindow>(frameworkElement);

            if (null == parent)
            {
                parent = GetVisualParent<Window>(frameworkElement);
                if (null == parent)
                {
                    return Rect.Empty;
                }
            }
            else
            {
                if (parent is RoomsWindow rw)
                {

                    // With DesignWidth 1920 and ActualWidth 960, designScale is 2, so x = 100
                    // becomes 200. Width and height stay in actual units.
                    designScale = rw.DesignWidth / rw.ActualWidth;
                    designHeightScale = rw.DesignHeight / rw.ActualHeight;
                }
            }

            var pointTo = frameworkElement.TransformToAncestor(parent).Transform(new Point(0, 0));


            var x = pointTo.X * designScale;
            var y = pointTo.Y * designHeightScale;
            var width = frameworkElement.ActualWidth;
            var height = frameworkElement.ActualHeight;

            return new Rect(x, y, width, height);
        }

        /// <summary>
        /// FrameworkElement 의 Root Window Size 를 구합니다
        /// </summary>
        public static Size GetRootWindowSize(FrameworkElement frameworkElement)
        {
            // Uses the same window choice and scaling as GetFrameworkElementBounds. For a
            // RoomsWindow with nonzero actual size, the result works out to its DesignWidth by
            // DesignHeight, for example 960 × 2 = 1920.
            var designScale = 1.0;
            var designHeightScale = 1.0;

            Window? parent = GetVisualParent<RoomsWindow>(frameworkElement);

            if (null == parent)
            {
                parent = GetVisualParent<Window>(frameworkElement);
                if (null == parent)
                {
                    return Size.Empty;
                }
            }
            else
            {
                if (parent is RoomsWindow rw)
                {

                    designScale = rw.DesignWidth / rw.ActualWidth;
                    designHeightScale = rw.DesignHeight / rw.ActualHeight;
                }
            }

            return new Size(parent.ActualWidth * designScale, parent.ActualHeight * designHeightScale);
        }


        /// <summary>
        /// An optional Measure with unlimited space, then Arrange fills the nearest T ancestor from
        /// (0, 0). If there is no such ancestor, the method logs and returns without arranging.
        /// </summary>
        public static void SyncWithParentSize<T>(this FrameworkElement element, bool measureSize = true) where T : FrameworkElement
        {
            if (measureSize)
            {
                element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }

            var parent = GetVisualParent<T>(element);

            if (null == parent)
            {
                Log.Instance.Info("parent is null");
                return;
            }
            element.Arrange(new Rect(0, 0, parent.ActualWidth, parent.ActualHeight));

            Log.Instance.Info($"{element.GetType().Name}, ActualWidth:{element.ActualWidth}, ActualHeight:{element.ActualHeight}");
        }


        /// <summary>
        /// Returns true when element is parent itself. It climbs visual parents only, and a null
        /// element gives false.
        /// </summary>
        public static bool IsDescendantOf(DependencyObject? element, DependencyObject parent)
        {
            while (element is not null)
            {
                if (ReferenceEquals(element, parent)) return true;
                element = VisualTreeHelper.GetParent(element);
            }
            return false;
        }

        public static void DetachFromParent(FrameworkElement? control)
        {
            if (control == null)
                return;

            // Only an element with a logical Parent is handled, but removal is done through its
            // visual parent. Parent types not listed below are left unchanged.
            if (control.Parent is null)
                return;

            // ②  LogicalTree → VisualTree 로 다시 내려보며 원래 부모 찾기
            var visualParent = VisualTreeHelper.GetParent(control);
            if (visualParent is null)
                return;

            // ③  부모 유형별 제거
            switch (visualParent)
            {
                // Panel / Grid / StackPanel …
                case Panel panel:
                    panel.Children.Remove(control);
                    break;

                // ItemsControl (ListBox, ListView 등)
                case ItemsControl itemsCtl:
                    // ItemFromContainer maps the container back to its data item and gives
                    // DependencyProperty.UnsetValue when the control is not a container of this
                    // ItemsControl.
                    var container =
                        itemsCtl.ItemContainerGenerator.ItemFromContainer(control);   // 공개 API
                    if (container != null && container != DependencyProperty.UnsetValue)
                        itemsCtl.Items.Remove(container);                      // 실제 아이템 제거
                    break;

                // ContentControl
                case ContentControl contentCtl:
                    // The content is cleared only when it is this exact control.
                    if (contentCtl.Content == control)
                        contentCtl.Content = null;
                    break;

            }
        }
    }
}

/*
 * Makes one child draggable inside its parent element or, when ShowInNewWindow is set, hands the
 * child to a separate MoveableWindow and positions that window natively. In place, a preview press
 * records the pointer, the current translation and the element bounds with that translation
 * removed. Moving past MoveableMinimumPixel captures the mouse, and each later move replaces
 * RenderTransform with a translation clamped to the parent bounds inset by LimitBounds. Mouse or
 * touch up clears the drag state but keeps the final translation. In window mode, Loaded moves the
 * child into the window and Unloaded cleans it up, so window state only exists between those two
 * events.
 */
using RoomsHost.Utils;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Win32Api;
using RoomsHost.Utils.Win32Api.NativeStructs;
using RoomsHost.Utils.Windows;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RoomsHost.UserControls
{
    public class MoveableContainer : Decorator
    {
        public Thickness LimitBounds
        {
            get { return (Thickness)GetValue(LimitBoundsProperty); }
            set { SetValue(LimitBoundsProperty, value); }
        }

        /// <summary>
        /// Setting LimitBounds copies the value into Margin through ResetMargin, so the limits also
        /// inset the layout slot; the default is zero on every side.
        /// </summary>
        public static readonly DependencyProperty LimitBoundsProperty =
            DependencyProperty.Register("LimitBounds", typeof(Thickness), typeof(MoveableContainer), new PropertyMetadata(new Thickness(0, 0, 0, 0), (s, e) =>
            {
                if (s is MoveableContainer parent)
                {
                    if (e.NewValue is Thickness thickness)
                    {
                        parent.ResetMargin();
                    }
                }
            }));

        /// <summary>
        /// The distance the pointer must travel from the press point, in the parent input element's
        /// coordinates, before a drag starts; the default is 20.
        /// </summary>
        public int MoveableMinimumPixel
        {
            get { return (int)GetValue(MoveableMinimumPixelProperty); }
            set { SetValue(MoveableMinimumPixelProperty, value); }
        }

        /// <summary>
        /// When false, presses are ignored and no drag can start; the default is true.
        /// </summary>
        public bool Enabled
        {
            get { return (bool)GetValue(EnabledProperty); }
            set { SetValue(EnabledProperty, value); }
        }

        /// <summary>
        /// When true, a BitmapCache is set while a drag holds capture, and Reset removes it.
        /// </summary>
        public bool EnableCache
        {
            get { return (bool)GetValue(EnableCacheProperty); }
            set { SetValue(EnableCacheProperty, value); }
        }

        /// <summary>
        /// When true, all mouse and touch dragging is switched off and positioning works on the
        /// native window instead.
        /// </summary>
        public bool ShowInNewWindow
        {
            get { return (bool)GetValue(ShowInNewWindowProperty); }
            set { SetValue(ShowInNewWindowProperty, value); }
        }

        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.Register("Enabled", typeof(bool), typeof(MoveableContainer), new PropertyMetadata(true));

        public static readonly DependencyProperty EnableCacheProperty =
            DependencyProperty.Register("EnableCache", typeof(bool), typeof(MoveableContainer), new PropertyMetadata(false));

        public static readonly DependencyProperty MoveableMinimumPixelProperty =
            DependencyProperty.Register("MoveableMinimumPixel", typeof(int), typeof(MoveableContainer), new PropertyMetadata(20));

        public static readonly DependencyProperty ShowInNewWindowProperty =
            DependencyProperty.Register("ShowInNewWindow", typeof(bool), typeof(MoveableContainer), new PropertyMetadata(false));

        /// <summary>
        /// Set by HandleMouseDown and cleared only by Reset; while it is true, further presses are
        /// ignored.
        /// </summary>
        private bool _isMouseDown;

        /// <summary>
        /// Becomes true once the threshold is crossed and the mouse is captured; only after that do
        /// moves change the transform.
        /// </summary>
        private bool _isCaptureMouse;

        /// <summary>
        /// The element that bounds the drag; it also supplies the size snapshot taken at each
        /// press.
        /// </summary>
        private System.Windows.FrameworkElement _parent;

        private System.Windows.IInputElement _inputElement;

        /// <summary>
        /// Press position in _inputElement coordinates; each move is measured against it.
        /// </summary>
        private Point _mouseDownPoint = new(0, 0);

        /// <summary>
        /// Translation at press time; each move adds the pointer delta to this value.
        /// </summary>
        private Point _lastTransformPoint = new(0, 0);

        /// <summary>
        /// Element bounds at press with the translation subtracted, so clamping works in
        /// translation terms.
        /// </summary>
        private Rect _mouseDownElementBounds = Rect.Empty;

        /// <summary>
        /// Parent bounds read at each press; they are the origin of the clamp area.
        /// </summary>
        protected Rect _parentBounds = Rect.Empty;

        /// <summary>
        /// Parent actual size at press; move clamping and ResetBoundsToLimit use it, and
        /// ResetBoundsToLimit does nothing while it is still Empty.
        /// </summary>
        private Size _mouseDownParentSize = Size.Empty;

        protected MoveableWindow _moveableWindow;
        protected MainWindow _mainWindow;

        /// <summary>
        /// Starts with an identity TranslateTransform, so the first press finds a
        /// TranslateTransform; hiding the control ends any drag in progress.
        /// </summary>
        public MoveableContainer()
        {
            RenderTransform = new TranslateTransform();
            this.IsVisibleChanged += (s, e) =>
            {
                if (e.NewValue is bool bFlag)
                {
                    if (!bFlag)
                    {
                        Reset();
                    }
                }

                if (this.ShowInNewWindow)
                {
                    if (e.NewValue is bool bShow && _moveableWindow != null)
                    {
                        // A visibility change before Loaded or after Unloaded finds no window and
                        // is skipped.
                        _moveableWindow.Visibility = bShow ? Visibility.Visible : Visibility.Hidden;
                    }
                }
            };
            Loaded += MoveableContainerInWindow_Loaded;
            Unloaded += MoveableContainerInWindow_Unloaded;
        }

        /// <summary>
        /// The window object is reused if it still exists, otherwise it is created. The child is
        /// detached with Child = null before it goes to the window, because a WPF element can have
        /// only one parent, and its DataContext is passed along with it.
        /// </summary>
        private void MoveableContainerInWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (!ShowInNewWindow)
            {
                return;
            }
            if (_moveableWindow == null)
            {
                _moveableWindow = new MoveableWindow();
            }
            _mainWindow = WindowManager.Instance.GetCurrentWindow(this);
            if (_mainWindow == null)
            {
                return;
            }
            if (Child is not FrameworkElement frameworkElement)
            {
                return;
            }
            var dataContext = frameworkElement.DataContext;
            var thisChild = Child;
            Child = null;
            _moveableWindow.SetContent(this, _mainWindow, thisChild, dataContext);
        }

        /// <summary>
        /// Drops both window references, so the next Loaded builds a fresh window.
        /// </summary>
        private void MoveableContainerInWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            if (!ShowInNewWindow)
            {
                return;
            }
            _moveableWindow.CleanContent();
            _mainWindow = null;
            _moveableWindow = null;
        }

        /// <summary>
        /// In window mode, this centres the window on the main window's native size, calling
        /// SetWindowPos only when the position differs; for example, main 1920x1080 and window
        /// 800x600 give left 560, top 240. Otherwise it ends any drag and returns to an identity
        /// translation.
        /// </summary>
        public virtual void ResetPosition()
        {
            if (ShowInNewWindow)
            {
                // 获得MoveableContainer子类的window 的位置
                if (_mainWindow == null)
                {
                    return;
                }
                var currentWindow = _moveableWindow.NativeBounds;
                var mainWindow = _mainWindow.NativeBounds;
                Log.Instance.Info($"currentwindow:{GetHashCode()}, left: {currentWindow.Left}, top: {currentWindow.Top}, width: {currentWindow.Width}, height: {currentWindow.Height}");
                Log.Instance.Info($"mainwindow:{_mainWindow.GetHashCode()}, left: {mainWindow.Left}, top: {mainWindow.Top}, width: {mainWindow.Width}, height: {mainWindow.Height}");

                int left = (mainWindow.Width - currentWindow.Width) / 2;
                int top = (mainWindow.Height - currentWindow.Height) / 2;
                // 重新设置这个window的位置，以适应screen的位置变化
                if (left != currentWindow.Left || top != currentWindow.Top)
                {
                    NativeMethods.SetWindowPos(_moveableWindow.Handle,
                                       IntPtr.Zero,
                                       left,
                                       top,
                                       currentWindow.Width,
                                       currentWindow.Height,
                                       0);
                }
            }
            else
            {
                // 重置位置
                Reset();
                // 重置变换矩阵
                RenderTransform = new TranslateTransform();
            }
        }

        /// <summary>
        /// TemplatedParent is checked second, so it wins when both parents exist; if neither is a
        /// FrameworkElement, the previous values stay. _inputElement is the coordinate space for
        /// press and move positions, and presses are ignored while it is null.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            if (Parent is FrameworkElement newParent)
            {
                _parent = newParent;
                Log.Instance.Info($"parent changed Parent {newParent}");
            }
            if (TemplatedParent is FrameworkElement templatedParent)
            {
                _parent = templatedParent;
                Log.Instance.Info($"parent changed TemplatedParent {templatedParent}");
            }

            if (_parent is IInputElement parentInputElement)
            {
                _inputElement = parentInputElement;
            }
        }

        /// <summary>
        /// In place, the child is arranged at its desired size rather than the offered size.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            if (Child == null || ShowInNewWindow)
            {
                return base.ArrangeOverride(arrangeSize);
            }
            else
            {
                return base.ArrangeOverride(Child.DesiredSize);
            }
        }

        protected virtual void ResetMargin()
        {
            Margin = LimitBounds;
        }

        /// <summary>
        /// Guards run in order: window mode, disabled, no input element, a press that
        /// MovelessHelper reports, and a transform that is not a translation.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            if (ShowInNewWindow)
            {
                return;
            }

            if (!Enabled)
            {
                return;
            }
            if (_inputElement == null)
            {
                return;
            }

            if (MovelessHelper.CheckMoveless(this, e))
            {
                return;
            }

            if (RenderTransform is not TranslateTransform translateTransform)
            {
                return;
            }

            // The parent size snapshot fixes the clamp area for the whole drag, even if the parent
            // resizes during it.
            if(_parent is not null)
            {
                _mouseDownParentSize = new Size(_parent.ActualWidth, _parent.ActualHeight);
                Log.Instance.Info($"_mouseDownParentSize:{_mouseDownParentSize}");
            }

            HandleMouseDown(e.GetPosition(_inputElement), translateTransform);
        }

        /// <summary>
        /// Commits the current translation and clears drag state after any press, even one that
        /// never crossed the threshold, in which case the translation is unchanged.
        /// </summary>
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);

            if (ShowInNewWindow)
            {
                return;
            }

            if (RenderTransform is not TranslateTransform translateTransform)
            {
                return;
            }

            if (_isMouseDown && _parent != null)
            {
                HandleMouseUp(new Point(translateTransform.X, translateTransform.Y), _mouseDownParentSize);
            }
        }

        /// <summary>
        /// Touch release ends the drag exactly as a mouse release does.
        /// </summary>
        protected override void OnPreviewTouchUp(TouchEventArgs e)
        {
            base.OnPreviewTouchUp(e);

            if (ShowInNewWindow)
            {
                return;
            }

            if (RenderTransform is not TranslateTransform translateTransform)
            {
                return;
            }

            if (_isMouseDown && _parent != null)
            {
                HandleMouseUp(new Point(translateTransform.X, translateTransform.Y), _mouseDownParentSize);
            }
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);

            if (ShowInNewWindow)
            {
                return;
            }

            if (_isMouseDown && _parent != null && _inputElement != null)
            {
                Point mousePoint = e.GetPosition(_inputElement);

                // Euclidean distance: a press at (100,100) and a pointer at (112,116) give exactly
                // 20, which is not above the default, so there is no capture; (113,116) gives
                // about 20.6 and starts the drag.
                if (Math.Sqrt(Math.Pow(_mouseDownPoint.X - mousePoint.X, 2) + Math.Pow(_mouseDownPoint.Y - mousePoint.Y, 2)) > MoveableMinimumPixel)
                {
                    if (!_isCaptureMouse)
                    {
                        _isCaptureMouse = true;
                        // Capture keeps move events arriving after the pointer leaves the element.
                        CaptureMouse();
                        if (EnableCache)
                        {
                            this.CacheMode = new BitmapCache();
                        }
                        Log.Instance.Info("CaptureMouse");
                    }
                }

                if (_isCaptureMouse)
                {
                    Point transformPoint = HandleMouseMove(mousePoint, _mouseDownParentSize);
                    RenderTransform = new TranslateTransform(transformPoint.X, transformPoint.Y);
                }
            }
        }

        /// <summary>
        /// A second press while a drag is open is ignored. Empty or non-finite bounds abort before
        /// any state changes.
        /// </summary>
        protected virtual void HandleMouseDown(Point mousePosition, TranslateTransform translateTransform)
        {
            if (_isMouseDown && _parent != null)
            {
                Log.Instance.Info("HandleMouseDown but no mouse up");
                return;
            }
            Rect elementBounds = VisualTreeUtil.GetFrameworkElementBounds(this);

            if(elementBounds.IsEmpty)
            {
                return;
            }
            if (double.IsInfinity(elementBounds.Width) || double.IsNaN(elementBounds.Height) || double.IsInfinity(elementBounds.Width) || double.IsNaN(elementBounds.Height))
            {
                return;
            }

            _mouseDownPoint = mousePosition;
            Cursor = Cursors.Hand;
            _isMouseDown = true;
            _lastTransformPoint = new Point(translateTransform.X, translateTransform.Y);
            _mouseDownElementBounds = elementBounds;
            // For example, bounds X 150 with translation X 50 are stored as X 100, the
            // untranslated layout position.
            _mouseDownElementBounds.Offset(-_lastTransformPoint.X, -_lastTransformPoint.Y);
            if (_parent != null)
            {
                _parentBounds = VisualTreeUtil.GetFrameworkElementBounds(_parent);
            }
        }

        /// <summary>
        /// The new translation is the translation at press plus the pointer delta, then clamped so
        /// the element stays within the parent bounds inset by LimitBounds.
        /// </summary>
        protected virtual Point HandleMouseMove(Point mousePosition, Size parentSize)
        {
            double transformX = _lastTransformPoint.X + mousePosition.X - _mouseDownPoint.X;
            double transformY = _lastTransformPoint.Y + mousePosition.Y - _mouseDownPoint.Y;

            // Lower bound: the left or top edge stays at the parent origin plus the limit. With
            // parent X 0 and width 1000, untranslated element X 100 and width 200, and limits of
            // 10, the X range is [-90, 690].
            transformX = Math.Max(_parentBounds.X - _mouseDownElementBounds.X + LimitBounds.Left, transformX);
            transformY = Math.Max(_parentBounds.Y - _mouseDownElementBounds.Y + LimitBounds.Top, transformY);

            // Min is applied after Max, so if the element is larger than the allowed area the
            // upper bound wins.
            transformX = Math.Min(_parentBounds.X + parentSize.Width - _mouseDownElementBounds.Width - _mouseDownElementBounds.X - LimitBounds.Right, transformX);
            transformY = Math.Min(_parentBounds.Y + parentSize.Height - _mouseDownElementBounds.Height - _mouseDownElementBounds.Y - LimitBounds.Bottom, transformY);
            return new Point(transformX, transformY);
        }

        /// <summary>
        /// Reset zeroes the stored translation, so the transform is rebuilt from the passed point
        /// afterwards to keep the final position; parentSize is unused here and is left for
        /// overrides.
        /// </summary>
        protected virtual void HandleMouseUp(Point transformPoint, Size parentSize)
        {
            Reset();
            RenderTransform = new TranslateTransform(transformPoint.X, transformPoint.Y);
            Log.Instance.Info($"RenderTransform X:{transformPoint.X} Y:{transformPoint.Y}");
        }

        /// <summary>
        /// Does nothing in window mode. It releases capture, restores the arrow cursor, clears all
        /// press state and drops the cache.
        /// </summary>
        private void Reset()
        {
            if (ShowInNewWindow)
            {
                return;
            }
            Log.Instance.Info("Reset all");
            ReleaseMouseCapture();
            _isCaptureMouse = false;
            Cursor = Cursors.Arrow;
            _lastTransformPoint = new Point(0, 0);
            _isMouseDown = false;
            _mouseDownPoint = new Point(0, 0);
            _mouseDownElementBounds = Rect.Empty;
            if (EnableCache)
            {
                this.CacheMode = null;
            }
        }

        /// <summary>
        /// In window mode, this clamps the native rectangle to the main window's design area
        /// (DesignWidth × DesignDpi) inset by LimitBounds while keeping its size. Left and top are
        /// checked before right and bottom, so the far edges win when both apply.
        /// </summary>
        protected void ResetBoundsToLimit()
        {
            if (ShowInNewWindow)
            {
                if (_mainWindow == null)
                {
                    return;
                }
                var currentWindow = _moveableWindow.NativeBounds;
                var width = currentWindow.Width;
                var height = currentWindow.Height;
                var moveresult = false;
                // 判断这个window是否移出了main window
                if (currentWindow.Left < LimitBounds.Left)
                {
                    currentWindow.Left = (int)LimitBounds.Left;
                    // The native rectangle stores edges, so the opposite edge is moved too, to
                    // keep the width.
                    currentWindow.Right = currentWindow.Left + width;
                    moveresult = true;
                }

                if (currentWindow.Top < LimitBounds.Top)
                {
                    currentWindow.Top = (int)LimitBounds.Top;
                    currentWindow.Bottom = currentWindow.Top + height;
                    moveresult = true;
                }

                // For example, DesignWidth 1280 at DesignDpi 1.5 gives 1920; with a right limit of
                // 20, tWidth is 1900, so a 400-wide window with right 1950 moves to left 1500,
                // right 1900.
                var designWidth = _mainWindow.DesignWidth * _mainWindow.DesignDpi;
                var designHeight = _mainWindow.DesignHeight * _mainWindow.DesignDpi;
                int tWidth = (int)(designWidth - LimitBounds.Right);
                if (currentWindow.Right > tWidth)
                {
                    currentWindow.Right = tWidth;
                    currentWindow.Left = currentWindow.Right - width;
                    moveresult = true;
                }

                int tHeight = (int)(designHeight - LimitBounds.Bottom);
                if (currentWindow.Bottom > tHeight)
                {
                    currentWindow.Bottom = tHeight;
                    currentWindow.Top = currentWindow.Bottom - height;
                    moveresult = true;
                }

                if (moveresult)
                {
                    NativeMethods.SetWindowPos(_moveableWindow.Handle,
                                        IntPtr.Zero,
                                        currentWindow.Left,
                                        currentWindow.Top,
                                        currentWindow.Width,
                                        currentWindow.Height,
                                        0);
                }
            }
            else
            {
                // In place, the current bounds are measured once and compared with the last
                // press's parent size inset by LimitBounds. Each side then shifts the translation
                // by its overshoot, and each check reads the transform the previous one may have
                // replaced.
                if (RenderTransform is not TranslateTransform)
                {
                    return;
                }

                if (_mouseDownParentSize.IsEmpty)
                {
                    Log.Instance.Info($"_mouseDownParentSize:{_mouseDownParentSize.IsEmpty}");
                    return;
                }

                Rect elementBounds = VisualTreeUtil.GetFrameworkElementBounds(this);
                Log.Instance.Info($"elementBounds.Bounds:{elementBounds}");
                if (elementBounds.IsEmpty)
                {
                    return;
                }

                if (double.IsInfinity(elementBounds.Width) || double.IsNaN(elementBounds.Height) || double.IsInfinity(elementBounds.Width) || double.IsNaN(elementBounds.Height))
                {
                    return;
                }

                // 如果超过了父view的四个边，矫正

                if (RenderTransform is not TranslateTransform translateTransform0)
                {
                    return;
                }
                if (elementBounds.Y < LimitBounds.Top)
                {
                    // The difference is negative, so subtracting it moves down; bounds Y -30 with
                    // Top 0 add 30 to the Y translation.
                    var difference = elementBounds.Y - LimitBounds.Top;
                    Log.Instance.Info($"Case 1:elementBounds.Y:{elementBounds.Y} LimitBounds.Top:{LimitBounds.Top}");
                    RenderTransform = new TranslateTransform(translateTransform0.X, translateTransform0.Y - difference);
                    Log.Instance.Info($"Case 1:RenderTransform X:{translateTransform0.X} Y:{translateTransform0.Y - difference}");
                }

                if (RenderTransform is not TranslateTransform translateTransform1)
                {
                    return;
                }
                if (elementBounds.Y + elementBounds.Height > _mouseDownParentSize.Height - LimitBounds.Bottom)
                {
                    // Parent height 600, Bottom 0, element Y 500 and height 150 give an overshoot
                    // of 50, so the element moves up 50.
                    var difference = (elementBounds.Y + elementBounds.Height) - (_mouseDownParentSize.Height - LimitBounds.Bottom);
                    Log.Instance.Info($"Case 2:elementBounds.Y:{elementBounds.Y} elementBounds.Height:{elementBounds.Height} _mouseDownParentSize.Height:{_mouseDownParentSize.Height} LimitBounds.Bottom:{LimitBounds.Bottom}");
                    RenderTransform = new TranslateTransform(translateTransform1.X, translateTransform1.Y - difference);
                    Log.Instance.Info($"Case 2:RenderTransform X:{translateTransform1.X} Y:{translateTransform1.Y - difference}");
                }

                if (RenderTransform is not TranslateTransform translateTransform2)
                {
                    return;
                }
                if (elementBounds.X < LimitBounds.Left)
                {
                    var difference = elementBounds.X - LimitBounds.Left;
                    Log.Instance.Info($"Case 3:elementBounds.X:{elementBounds.X} LimitBounds.Left:{LimitBounds.Left}");
                    RenderTransform = new TranslateTransform(translateTransform2.X - difference, translateTransform2.Y);
                    Log.Instance.Info($"Case 3:RenderTransform X:{translateTransform2.X - difference} Y:{translateTransform2.Y}");
                }

                if (RenderTransform is not TranslateTransform translateTransform3)
                {
                    return;
                }
                if (elementBounds.X + elementBounds.Width > _mouseDownParentSize.Width - LimitBounds.Right)
                {
                    var difference = (elementBounds.X + elementBounds.Width) - (_mouseDownParentSize.Width - LimitBounds.Right);
                    Log.Instance.Info($"Case 4:elementBounds.X:{elementBounds.X} elementBounds.Width:{elementBounds.Width} _mouseDownParentSize.Width:{_mouseDownParentSize.Width} LimitBounds.Right:{LimitBounds.Right}");
                    RenderTransform = new TranslateTransform(translateTransform3.X - difference, translateTransform3.Y);
                    Log.Instance.Info($"Case 4:RenderTransform X:{translateTransform3.X - difference} Y:{translateTransform3.Y}");
                }
            }
        }

        /// <summary>
        /// Callbacks that receive the moved element and its MoveableWindow, one for when content is
        /// placed into the window and one for when the window is cleaned; this class does not call
        /// them itself.
        /// </summary>
        public interface ITransContent
        {
            void OnTransContentToWindow(FrameworkElement frameworkElement, MoveableWindow moveableWindow);
            void OnWindowClean(FrameworkElement frameworkElement, MoveableWindow moveableWindow);
        }
    }
}

/*
 * Adds repeat-while-held behaviour to a WPF button. A press by the left mouse button or by touch
 * calls the action at once, then a DispatcherTimer calls it again every interval until release.
 * All state is static, so at most one button is registered at a time: registering again first
 * tears down the earlier registration. CleanLongPressedEvent removes the handlers and drops the
 * timer. The four handler delegates are kept in fields so the same instances given to AddHandler
 * can later be passed to RemoveHandler.
 */
using System.Windows.Input;
using System.Windows.Threading;

namespace System.Windows.Controls
{
    /// <summary>
    /// 按钮长按事件的扩展方法
    /// </summary>
    internal static class ButtonLongPressedExtensions
    {
        /// <summary>
        /// 计时器
        /// </summary>
        private static DispatcherTimer _longPressedDispatcherTimer;
        /// <summary>
        /// 长按操作
        /// </summary>
        private static Action _longPressedAction;
        /// <summary>
        /// 按钮是否被按下
        /// </summary>
        private static bool _isPressed = false;
        /// <summary>
        /// 是否已经注册过长按事件
        /// </summary>
        private static bool _hasRegistLongPressed = false;
        /// <summary>
        /// 已注册长按事件的按钮
        /// </summary>
        private static Button _longPressedButton;

        /// <summary>
        /// 给指定按钮添加长按事件
        /// </summary>
        /// <param name="button"></param>
        /// <param name="action"></param>
        /// <param name="intervalMilliSeconds">间隔毫秒</param>
        /// <returns></returns>
        public static bool AddLongPressedEvent(this Button button, Action action, int intervalMilliSeconds = 200)
        {
            // A null action or a non-positive interval leaves any existing registration untouched
            // and returns false.
            if (action is null || intervalMilliSeconds <= 0)
            {
                return false;
            }

            if (_hasRegistLongPressed)
            {
                // The handlers are removed from the button of the earlier registration, which may
                // differ from the button passed in now.
                CleanLongPressedEvent(_longPressedButton ?? button);
            }

            // Send is the highest dispatcher priority, so ticks run ahead of other queued UI work.
            // A new timer is created on each registration because cleanup sets the old one to
            // null.
            _longPressedDispatcherTimer = new DispatcherTimer(DispatcherPriority.Send);
            _longPressedDispatcherTimer.Tick += LongPressedDispatcherTimerHandle;
            _longPressedDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, intervalMilliSeconds);

            longPressedMouseLeftButtonDownDelegate = LongPressed_MouseLeftButtonDown;
            longPressedMouseLeftButtonUpDelegate = LongPressed_MouseLeftButtonUp;
            longPressedTouchDownDelegate = LongPressed_TouchDown;
            longPressedTouchUpDelegate = LongPressed_TouchUp;

            _longPressedAction = action;

            // handledEventsToo is true because Button marks the left-button-down event handled for
            // its own click logic; without it these handlers would not see the press.
            button.AddHandler(Button.MouseLeftButtonDownEvent, longPressedMouseLeftButtonDownDelegate, true);

            button.AddHandler(Button.MouseLeftButtonUpEvent, longPressedMouseLeftButtonUpDelegate, true);

            button.AddHandler(Button.TouchDownEvent, longPressedTouchDownDelegate, true);

            button.AddHandler(Button.TouchUpEvent, longPressedTouchUpDelegate, true);

            _hasRegistLongPressed = true;
            _longPressedButton = button;

            return true;
        }

        /// <summary>
        /// 取消长按事件
        /// </summary>
        /// <param name="button"></param>
        public static void CleanLongPressedEvent(this Button button)
        {
            if (!_hasRegistLongPressed) { return; }

            // Stopping before the reference is dropped means the old timer raises no further ticks
            // after cleanup.
            _longPressedDispatcherTimer.Stop();
            _longPressedDispatcherTimer = null;

            button.RemoveHandler(Button.MouseLeftButtonDownEvent, longPressedMouseLeftButtonDownDelegate);

            button.RemoveHandler(Button.MouseLeftButtonUpEvent, longPressedMouseLeftButtonUpDelegate);

            button.RemoveHandler(Button.TouchDownEvent, longPressedTouchDownDelegate);

            button.RemoveHandler(Button.TouchUpEvent, longPressedTouchUpDelegate);

            longPressedMouseLeftButtonDownDelegate = null;
            longPressedMouseLeftButtonUpDelegate = null;
            longPressedTouchDownDelegate = null;
            longPressedTouchUpDelegate = null;
            _hasRegistLongPressed = false;
            _longPressedButton = null;
        }


        /// <summary>
        /// 计时器TICK处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void LongPressedDispatcherTimerHandle(object sender, EventArgs e)
        {
            // Guards against a tick that was already queued when the press ended.
            if (!_isPressed) { return; }

            _longPressedAction?.Invoke();
        }

        static MouseButtonEventHandler longPressedMouseLeftButtonDownDelegate;
        /// <summary>
        /// 鼠标左键按下处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void LongPressed_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PressStart();
        }

        static MouseButtonEventHandler longPressedMouseLeftButtonUpDelegate;
        /// <summary>
        /// 鼠标左键弹起的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void LongPressed_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PressStop();
        }

        static RoutedEventHandler longPressedTouchDownDelegate;
        /// <summary>
        /// 触控按下处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void LongPressed_TouchDown(object sender, RoutedEventArgs e)
        {
            PressStart();
        }

        static RoutedEventHandler longPressedTouchUpDelegate;
        /// <summary>
        /// 触控松开的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void LongPressed_TouchUp(object sender, RoutedEventArgs e)
        {
            PressStop();
        }

        /// <summary>
        /// 按下开始
        /// </summary>
        private static void PressStart()
        {
            // A second press start is ignored, such as touch that also raises promoted mouse
            // events, so the action and the timer start only once per press.
            if (_isPressed) { return; }

            _isPressed = true;
            // Example with a 200 ms interval: holding for 700 ms calls the action at once and then
            // at about 200, 400 and 600 ms, four calls in all; a quick tap gives one call.
            _longPressedAction?.Invoke();
            _longPressedDispatcherTimer?.Start();
        }

        /// <summary>
        /// 按下结束
        /// </summary>
        private static void PressStop()
        {
            // A release with no matching press, or the second of a touch and mouse release for one
            // press, returns here.
            if (!_isPressed) { return; }

            // The timer may already have been released, so it is stopped only when still set.
            _longPressedDispatcherTimer?.Stop();
            _isPressed = false;
        }
    }
}

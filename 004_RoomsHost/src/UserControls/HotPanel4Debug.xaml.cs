/*
 * Hidden debug trigger: five clicks on its button open the debug panel on the main dispatcher, and
 * a debounced reset clears the click count once the debounce delay after the first click has
 * passed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using RoomsHost.Common.Managers;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Manager;

namespace RoomsHost.UserControls
{
    public partial class HotPanel4Debug : UserControl
    {
        private readonly RateLimiter rateLimiter = new(DispatcherPriority.ApplicationIdle);

        private int clickCount = 0;
        private bool isRunTimer = false;

        public HotPanel4Debug()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            clickCount++;
            if (clickCount >= 5)
            {
                Log.Instance.Info($"HostPanel Clicked 5 times. Show DebugPanel");
                RoomsDispatcherManager.MainDispatcher.DispatchToInvokeAsync(() =>
                {
                    DebugPanelManger.Instance.Show();
                }, DispatcherPriority.Normal);
                clickCount = 0;
            }
            RunTimer();
        }

        /// <summary>
        /// isRunTimer allows only one pending reset at a time, so later clicks do not restart the
        /// delay; the reset runs on this control's dispatcher.
        /// </summary>
        private void RunTimer()
        {
            if (isRunTimer)
            {
                return;
            }

            isRunTimer = true;

            rateLimiter.Debounce(3000, () =>
            {
                clickCount = 0;
                isRunTimer = false;
            }, Dispatcher);
        }
    }
}

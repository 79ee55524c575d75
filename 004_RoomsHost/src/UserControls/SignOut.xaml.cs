/*
 * A sign-out and exit panel that starts hidden and is toggled by clicks on a mask area. Each time
 * the panel is shown, a debounced timer of Global.SignOutAutoHideInterval is scheduled to hide it
 * again. Each button click is logged with the pointer position and raised again as a bubbling
 * routed event, ExitClick or SignOutClick, so that ancestors of the control handle the actual exit
 * or sign-out. Once display info is bound, the whole control stays visible only in the primary
 * window. In this code-behind, IsShowSignOut and IsShowExit appear only in log messages.
 */
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace RoomsHost.UserControls
{
    public partial class SignOut : RoomsUserControl
    {
        /// <summary>
        /// Defaults to false, so the sign-out option is off unless set.
        /// </summary>
        public static readonly DependencyProperty IsShowSignOutProperty =
            DependencyProperty.Register(nameof(IsShowSignOut),
                typeof(bool),
                typeof(SignOut),
                new PropertyMetadata(false));
        /// <summary>
        /// Defaults to true, so the exit option is on unless set.
        /// </summary>
        public static readonly DependencyProperty IsShowExitProperty =
            DependencyProperty.Register(nameof(IsShowExit),
                typeof(bool),
                typeof(SignOut),
                new PropertyMetadata(true));
        public static readonly RoutedEvent SignOutClickEvent = EventManager.RegisterRoutedEvent(nameof(SignOutClick), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SignOut));
        public static readonly RoutedEvent ExitClickEvent = EventManager.RegisterRoutedEvent(nameof(ExitClick), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SignOut));
        public bool IsShowSignOut
        {
            get => (bool)GetValue(IsShowSignOutProperty);
            set => SetValue(IsShowSignOutProperty, value);
        }
        public bool IsShowExit
        {
            get => (bool)GetValue(IsShowExitProperty);
            set => SetValue(IsShowExitProperty, value);
        }
        public event RoutedEventHandler SignOutClick
        {
            add => AddHandler(SignOutClickEvent, value);
            remove => RemoveHandler(SignOutClickEvent, value);
        }

        public event RoutedEventHandler ExitClick
        {
            add => AddHandler(ExitClickEvent, value);
            remove => RemoveHandler(ExitClickEvent, value);
        }

        /// <summary>
        /// Runs the debounced auto-hide callback at ApplicationIdle priority on the dispatcher
        /// passed to Debounce.
        /// </summary>
        private readonly RateLimiter rateLimiter = new RateLimiter(System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        public SignOut()
        {
            InitializeComponent();
            // Starting Hidden matters because the mask click handler only acts on Visible and
            // Hidden; a Collapsed panel would never toggle.
            HidePanel();
        }
        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // Hidden rather than Collapsed keeps the control's layout space in secondary windows
            // while showing nothing.
            if (!IsPrimaryWindow)
            {
                Visibility = Visibility.Hidden;
            }
            else
            {
                Visibility = Visibility.Visible;
            }
            LogInfo($"End, Visibility:{Visibility}");
        }
        private void ShowPanel()
        {
            SignOutPanel.Visibility = Visibility.Visible;
        }

        private void HidePanel()
        {
            SignOutPanel.Visibility = Visibility.Hidden;
        }
        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            var logInfo = Utils.Logger.Log.Instance;
            logInfo.Warn($"Click exit button to exit,MousePosition=({Mouse.GetPosition(this).X},{Mouse.GetPosition(this).Y})");
            // Raises ExitClick only once the dispatcher reaches ApplicationIdle priority, after
            // pending input and rendering work, and the click handler waits for that to finish.
            Dispatcher.Invoke(() =>
            {
                RaiseEvent(new RoutedEventArgs(ExitClickEvent, this));
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void SignOutButton_Click(object sender, RoutedEventArgs e)
        {
            var logInfo = Utils.Logger.Log.Instance;
            logInfo.Warn($"Click sign out button to sign out,MousePosition=({Mouse.GetPosition(this).X},{Mouse.GetPosition(this).Y})");
            Dispatcher.Invoke(() =>
            {
                RaiseEvent(new RoutedEventArgs(SignOutClickEvent, this));
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void MaskArea_Click(object sender, RoutedEventArgs e)
        {
            var logInfo = Utils.Logger.Log.Instance;
            logInfo.Warn($"Home mouse left button down,MousePosition=({Mouse.GetPosition(this).X},{Mouse.GetPosition(this).Y})");
            // Toggles the panel. Showing it also schedules the auto-hide, while hiding it by hand
            // leaves any scheduled callback to run later on an already hidden panel.
            switch (SignOutPanel.Visibility)
            {
                case Visibility.Visible:
                    HidePanel();
                    Log.Instance.Info("Hide exit and sign out button.");
                    break;
                case Visibility.Hidden:
                    ShowPanel();
                    Utils.Logger.ILogger logInfo1 = Utils.Logger.Log.Instance;
                    logInfo1.Info($"Show exit and sign out button, IsShowSignOut:{IsShowSignOut}, IsShowExit:{IsShowExit}");
                    rateLimiter.Debounce(Global.SignOutAutoHideInterval, () =>
                    {
                        HidePanel();
                        Log.Instance.Info($"Auto Hide exit and sign out button, IsShowSignOut:{IsShowSignOut}, IsShowExit:{IsShowExit}");
                    }, this.Dispatcher);
                    break;
            }
        }
    }
}

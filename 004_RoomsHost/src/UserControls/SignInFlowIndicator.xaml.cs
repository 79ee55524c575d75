/*
 * Shows a UTC date and time and the sign-in flow message from PairingFlowDataCenter. The clock
 * refreshes once a minute and again on every culture change. On Loaded the control paints the
 * clock at once, starts the timer, subscribes to message updates and asks the data center to
 * broadcast again, so the current message shows without waiting for the next change. Unloaded
 * stops the timer and removes both subscriptions. A message equal to DefaultVlaue collapses the
 * whole control; any other string, including an empty one, makes it visible.
 */
using RoomsHost.I18N;
using RoomsHost.Utils.Logger;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// SignInFlowIndicator.xaml 的交互逻辑
    /// </summary>
    public partial class SignInFlowIndicator : UserControl
    {
        /// <summary>
        /// Ticks every 60,000 ms, which is one minute.
        /// </summary>
        private System.Timers.Timer timer = new(TIMER_INTERVAL);
        private const int TIMER_INTERVAL = 1000 * 60;
        public SignInFlowIndicator()
        {
            InitializeComponent();
            timer.Elapsed += Timer_Elapsed;
            I18NManager.Culture.CultureChanged += I18NManager_CultureChanged;
            Loaded += SignInFlowIndicator_Loaded;
            Unloaded += SignInFlowIndicator_Unloaded;
        }

        private void SignInFlowIndicator_Unloaded(object sender, RoutedEventArgs e)
        {
            timer.Stop();
            PairingFlowDataCenter.Instance.SignFlowMessageUpdated -= Instance_SignFlowMessageUpdated;
            I18NManager.Culture.CultureChanged -= I18NManager_CultureChanged;
        }
        private void SignInFlowIndicator_Loaded(object sender, RoutedEventArgs e)
        {
            var logTransInfo = new LogTransInfo();
            Log.Instance.Info("Start", logTransInfo);
            // Called directly so the date and time are filled in at once rather than after the
            // first full minute.
            Timer_Elapsed(this, null);
            timer.Start();
            PairingFlowDataCenter.Instance.SignFlowMessageUpdated += Instance_SignFlowMessageUpdated;
            // Makes the data center send its current message, so this newly subscribed control
            // starts in step with it.
            PairingFlowDataCenter.Instance.TriggerSignFlowMessageUpdated();
            Log.Instance.Info("End", logTransInfo);
        }

        private void I18NManager_CultureChanged(object? sender, System.Globalization.CultureInfo e)
        {
            Timer_Elapsed(sender, null);
        }

        private void Timer_Elapsed(object? sender, System.Timers.ElapsedEventArgs? e)
        {
            var now = DateTime.UtcNow;
            var date = I18NManager.TimeFormat.GetUTCDateFormat(now, false);
            var time = I18NManager.TimeFormat.GetUTCTimeFormat(now);
            // System.Timers.Timer raises Elapsed on a thread-pool thread, and dependency
            // properties can only be set on the UI thread. The strings are formatted first, and
            // only the assignment is marshalled.
            Dispatcher.InvokeAsync(() =>
            {
                Date = date;
                Time = time;
            });
        }

        private void Instance_SignFlowMessageUpdated(object? sender, string e)
        {
            Message = e;
            // Exact string comparison against the sentinel; an empty message still leaves the
            // control visible.
            if (Message.Equals(PairingFlowDataCenter.DefaultVlaue))
            {
                Visibility = Visibility.Collapsed;
            }
            else
            {
                Visibility = Visibility.Visible;
            }
        }
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }
        public string Time
        {
            get { return (string)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }
        public string Date
        {
            get { return (string)GetValue(DateProperty); }
            set { SetValue(DateProperty, value); }
        }
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(nameof(Message), typeof(string), typeof(SignInFlowIndicator), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.Register(nameof(Time), typeof(string), typeof(SignInFlowIndicator), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty DateProperty =
            DependencyProperty.Register(nameof(Date), typeof(string), typeof(SignInFlowIndicator), new PropertyMetadata(string.Empty));
    }
}

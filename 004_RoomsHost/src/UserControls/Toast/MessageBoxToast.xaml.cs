/*
 * Shows a toast with a localized title, a message and up to two buttons, each tied to an optional
 * callback. The static factories create an instance and call InitResource. InitResource stores the
 * callbacks, binds the I18N keys to the text elements, hides any button whose key is null, and
 * focuses the primary button if it is visible, otherwise the secondary one. InitTimerAction can
 * add a one-shot timer that runs an action. OnInitialize calls Start on that timer if one exists,
 * and OnClean stops it and drops it.
 */
using RoomsHost.Common.Helpers;
using RoomsHost.I18N;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System;
using System.Windows;
using System.Windows.Threading;

namespace RoomsHost.UserControls.Toast
{
    /// <summary>
    /// MessageBoxToast.xaml 的交互逻辑
    /// </summary>
    public partial class MessageBoxToast : RoomsUserControl
    {
        /// <summary>
        /// Callbacks stored by InitResource; either may be null, in which case the matching button
        /// click only writes a log line.
        /// </summary>
        private Action? _primaryClickAction;
        private Action? _secondClickAction;
        public bool IsShow { get; set; }

        /// <summary>
        /// Single-button variant: the secondary key is null, so the secondary button is hidden and
        /// its callback stays null.
        /// </summary>
        public static MessageBoxToast GetSimpleMessageBoxToast(I18NKeys title, I18NKeys message, I18NKeys buttonKey, Action? clickAction)
        {
            MessageBoxToast messageBoxToast = new MessageBoxToast();
            messageBoxToast.InitResource(title, message, buttonKey, null, clickAction, null);
            return messageBoxToast;
        }

        /// <summary>
        /// Two-button variant: both keys are non-null, so both buttons become visible and the
        /// primary button receives focus.
        /// </summary>
        public static MessageBoxToast GetConfirmMessageBoxToast(I18NKeys title, I18NKeys message, I18NKeys primary, I18NKeys second, Action? primaryClickAction, Action? secondClickAction)
        {
            MessageBoxToast messageBoxToast = new MessageBoxToast();
            messageBoxToast.InitResource(title, message, primary, second, primaryClickAction, secondClickAction);
            return messageBoxToast;
        }

        public MessageBoxToast()
        {
            InitializeComponent();
            this.Name = "MessageBoxToast";
        }

        /// <summary>
        /// Each call replaces both callbacks and sets each button's visibility again, so it can be
        /// called again on an existing instance.
        /// </summary>
        public void InitResource(I18NKeys title, I18NKeys message, I18NKeys? primary, I18NKeys? second, Action? primaryClickAction, Action? secondClickAction)
        {
            Log.Instance.Info($"{KeyWord},title={title},message={message},primary={primary?.ToString() ?? "Null"},second={second?.ToString() ?? "Null"},primaryClickAction={primaryClickAction?.Method?.Name ?? "Null"},secondClickAction={secondClickAction?.Method?.Name ?? "Null"}");
            _primaryClickAction = primaryClickAction;
            _secondClickAction = secondClickAction;
            title.BindingExpression(DialogTitle, x => x.Text);
            message.BindingExpression(DialogMessage, x => x.Text);
            if (!primary.HasValue)
            {
                // Hidden rather than Collapsed, so the button keeps its layout space and the other
                // button does not shift position.
                PrimaryButton.Visibility = Visibility.Hidden;
            }
            else
            {
                PrimaryButton.Visibility = Visibility.Visible;
                ((I18NKeys)primary).BindingExpression(PrimaryButton, x => x.Content);
            }

            if (!second.HasValue)
            {
                SecondaryButton.Visibility = Visibility.Hidden;
            }
            else
            {
                SecondaryButton.Visibility = Visibility.Visible;
                ((I18NKeys)second).BindingExpression(SecondaryButton, x => x.Content);
            }

            // When both keys are null, both buttons are hidden and the focus call falls to the
            // hidden secondary button.
            if (PrimaryButton.Visibility == Visibility.Visible)
            {
                PrimaryButton.Focus();
            }
            else
            {
                SecondaryButton.Focus();
            }
        }


        /// <summary>
        /// Timer created by InitTimerAction; it is null when none was set up, after it has fired,
        /// or after OnClean.
        /// </summary>
        private DispatcherTimer? _dispatcherTimer;

        /// <summary>
        /// The tick runs at ApplicationIdle priority on the main dispatcher; for example,
        /// intervalMilliseconds 3000 runs the action about three seconds after the timer is
        /// running, once the dispatcher is idle.
        /// </summary>
        public void InitTimerAction(int intervalMilliseconds, Action action)
        {
            _dispatcherTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(intervalMilliseconds), DispatcherPriority.ApplicationIdle,
                            (s, e) =>
                            {
                                // A tick that arrives after the field was cleared, by an earlier
                                // fire or by OnClean, does nothing.
                                if (null == _dispatcherTimer)
                                {
                                    return;
                                }

                                // Stopping and clearing before invoking keeps the timer from
                                // firing again while the action runs, or after the action throws.
                                _dispatcherTimer?.Stop();
                                _dispatcherTimer = null;
                                Log.Instance.Info($"{KeyWord},RunAction,{action?.Method.Name}");
                                action?.Invoke();
                            },
                            Common.Managers.RoomsDispatcherManager.MainDispatcher.CurrentDispatcher);
        }


        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            // When InitTimerAction was never called, this does nothing and the toast has no timed
            // action.
            if (null != _dispatcherTimer)
            {
                _dispatcherTimer.Start();
            }
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Stops the timer before the base cleanup, so the action cannot fire after the toast
            // has been cleaned.
            if (null != _dispatcherTimer)
            {
                _dispatcherTimer.Stop();
                _dispatcherTimer = null;
            }

            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// Only logs and forwards to the stored callback; any other response to the click is left
        /// to that callback.
        /// </summary>
        private void PrimaryButton_Click(object sender, InputDeviceEventArgs e)
        {
            Log.Instance.Info($"{KeyWord}");
            _primaryClickAction?.Invoke();
        }

        private void SecondaryButton_Click(object sender, InputDeviceEventArgs e)
        {
            Log.Instance.Info($"{KeyWord}");
            _secondClickAction?.Invoke();
        }
    }
}

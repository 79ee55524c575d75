/*
 * Shows a message window built from a DialogConfig: a title, a message and up to two buttons,
 * where a button is shown only if its text is non-empty. ShowDialog blocks and returns Result,
 * while Show is modeless and does nothing if the window is already open. Both hide the loading
 * indicator first. On Loaded, a modeless instance registers itself as a sub-window of the main
 * monitor window, while a modal instance is positioned over that window's rectangle instead.
 * Either button sets Result, calls the optional callback and closes, and every close unregisters
 * the window from the main monitor window.
 */
using RoomsHost.Utils.Loading;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;
using RoomsHost.Views.Bases;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls.Dialog
{
    /// <summary>
    /// Holds the texts for a MessageDialog; a null or empty button text hides that button rather
    /// than showing it blank.
    /// </summary>
    public class DialogConfig
    {
        public string PrimaryButtonText { get; set; } = string.Empty;

        public string SecondaryButtonText { get; set; } = string.Empty;

        public string Title { get; set; } = string.Empty;

        public string Message { get; set; } = string.Empty;

        public DialogConfig()
        {
        }
    }
    /// <summary>
    /// Interaction logic for MessageDialog.xaml
    /// </summary>
    public partial class MessageDialog : RoomsWindow, IMessageDialog
    {
        /// <summary>
        /// Stays null when the one-argument constructor is used, so the button clicks then only set
        /// Result and close.
        /// </summary>
        private Action<bool>? CallBack;
        /// <summary>
        /// Must be set before the window loads, because MessageDialogPanel_Loaded reads it to
        /// choose between sub-window registration and positioning over the main monitor window.
        /// </summary>
        private bool _isShowDialog = false;
        public MessageDialog(DialogConfig dialogConfig, Action<bool>? callBack) : base()
        {
            InitializeComponent();
            Name = "MessageDialog";
            Init(dialogConfig);
            CallBack = callBack;
        }

        public MessageDialog(DialogConfig dialogConfig) : base()
        {
            InitializeComponent();
            Name = "MessageDialog";
            Init(dialogConfig);
        }

        public bool ShowDialog()
        {
            // Set before base.ShowDialog because Loaded fires inside that call; once the window
            // closes, Result is true only if the primary button was clicked.
            _isShowDialog = true;

            if (WindowManager.Instance.MainMonitorWindow != null)
            {
                Owner = WindowManager.Instance.MainMonitorWindow;
            }
            IsShow = true;

            LoadingHelper.Hide();

            base.ShowDialog();
            return Result;
        }

        public void Show()
        {
            // The IsShow guard makes a second Show on an open window a no-op.
            if (IsShow)
            {
                return;
            }
            IsShow = true;

            LoadingHelper.Hide();

            base.Show();
        }

        /// <summary>
        /// Because this uses new rather than override, only calls made through a
        /// MessageDialog-typed reference reach it, as the button handlers do; the IsShow guard
        /// makes a repeated call return early.
        /// </summary>
        public new void Close()
        {
            var transid = new LogTransInfo();
            LogInfo("Start", transid);
            if (!IsShow)
            {
                LogInfo("Return", transid);
                return;
            }
            IsShow = false;

            WindowManager.Instance.MainMonitorWindow?.RemoveSubWindow(this, transid);

            base.Close();
            LogInfo("End", transid);
        }

        public bool IsShow { get; set; }

        public bool Result { private set; get; } = false;

        /// <summary>
        /// Called from both constructors, so the Loaded and Closing handlers are attached whichever
        /// constructor is used.
        /// </summary>
        private void Init(DialogConfig dialogConfig)
        {
            DialogTitle.Text = dialogConfig.Title;
            DialogMessage.Text = dialogConfig.Message;

            if (string.IsNullOrEmpty(dialogConfig.PrimaryButtonText))
            {
                // Hidden rather than Collapsed, so the button keeps its layout space.
                PrimaryButton.Visibility = Visibility.Hidden;
            }
            else
            {
                PrimaryButton.Visibility = Visibility.Visible;
                PrimaryButton.Content = dialogConfig.PrimaryButtonText;
            }

            if (string.IsNullOrEmpty(dialogConfig.SecondaryButtonText))
            {
                SecondaryButton.Visibility = Visibility.Hidden;
            }
            else
            {
                SecondaryButton.Visibility = Visibility.Visible;
                SecondaryButton.Content = dialogConfig.SecondaryButtonText;
            }

            Loaded += MessageDialogPanel_Loaded;

            Closing += MessageDialog_Closing;
        }

        /// <summary>
        /// Runs for every close path, including base.Close in Close and closes that bypass Close,
        /// so the sub-window entry is removed either way.
        /// </summary>
        private void MessageDialog_Closing(object? sender, CancelEventArgs e)
        {
            var transid = new LogTransInfo();
            LogInfo("Start", transid);
            WindowManager.Instance.MainMonitorWindow?.RemoveSubWindow(this, transid);
            LogInfo("End", transid);
        }
        private void MessageDialogPanel_Loaded(object sender, RoutedEventArgs e)
        {
            var transid = new LogTransInfo();
            LogInfo("Start", transid);

            if (!_isShowDialog)
            {
                WindowManager.Instance.MainMonitorWindow?.AddWpfSubWindow(this, WindowPriority.Dialog, transid);
            }
            else if (WindowManager.Instance.MainMonitorWindow != null)
            {
                var panelRect = WindowManager.Instance.MainMonitorWindow.GetWindowPos(transid);
                var panelPointX = panelRect.Left;
                var panelPointY = panelRect.Top;
                // Size comes from the rectangle's edges; for example, Left 100 and Right 1380 give
                // a width of 1280.
                var panelWidth = panelRect.Right - panelRect.Left;
                var panelHeight = panelRect.Bottom - panelRect.Top;
                SetPosition(transid, panelPointX, panelPointY, panelWidth, panelHeight, WindowManager.Instance.MainMonitorWindow.DpiValue);
                Topmost = Utils.RoomsApplication.IsWindowTopMost;
            }

            // Focus
            if (PrimaryButton.Visibility == Visibility.Visible)
            {
                // Focus goes to the primary button when it is visible, otherwise to the secondary
                // one.
                PrimaryButton.Focus();
            }
            else
            {
                SecondaryButton.Focus();
            }

            LogInfo("End", transid);
        }

        private void PrimaryButton_Click(object sender, RoutedEventArgs e)
        {
            // Result is set before the callback runs, so the callback argument and ShowDialog's
            // return value agree.
            Result = true;
            CallBack?.Invoke(Result);
            Close();
        }

        private void SecondaryButton_Click(object sender, RoutedEventArgs e)
        {
            Result = false;
            CallBack?.Invoke(Result);
            Close();
        }
    }
}

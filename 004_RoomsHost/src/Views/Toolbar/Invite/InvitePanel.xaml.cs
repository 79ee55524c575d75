/*
 * Hosts the toolbar's invite panel. On first load it builds a tab control with an email tab and,
 * unless the RoomsToolbar parent has a ToolbarViewModel whose IsShowInvite is false, a company tab
 * in front of it. The panel's two bottom buttons forward to whichever tab is selected through
 * IInviteTabItem. On each tab change, InitializeTabItem reapplies button visibility, text and
 * enabled state and registers this panel as the tab's dialog host. Tabs call ShowDialog with up to
 * three buttons, and each button's callback decides whether the dialog closes. Initialize disables
 * the toolbar's debounce and Clean re-enables it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using RoomsHost.UserControls;
using RoomsHost.Utils;
using RoomsHost.ViewModels;
using DranoNex.ViewModels;
using RoomsHost.I18N;
using RoomsHost.Common.UIControllers;
using RoomsHost.ViewModels.Toolbar;
using RoomsHost.Views.Bases;
using RoomsHost.Utils.Logger;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Views.Toolbar.Invite
{
    public partial class InvitePanel : RoomsUserControl, IRoomsViewLifecycle
    {
        private InviteByCompanyItem? _inviteByCompanyItem;
        private InviteByEmailItem? _inviteByEmailItem;
        /// <summary>
        /// Captured once in the constructor and used, with TypeName, in the KeyWord log prefix.
        /// </summary>
        public readonly int HashCode;
        /// <summary>
        /// Dialog button callbacks set by ShowDialog; a null callback lets its button simply close
        /// the dialog.
        /// </summary>
        private Func<bool>? _firstButtonAction;
        private Func<bool>? _secondButtonAction;
        private Func<bool>? _thirdButtonAction;
        /// <summary>
        /// Example: a panel with hash 12345 logs as "InvitePanel&lt;12345&gt;".
        /// </summary>
        public string KeyWord => $"{TypeName}<{HashCode}>";
        public readonly string TypeName = string.Empty;

        public InvitePanel()
        {
            InitializeComponent();
            Name = "Invite";
            // Tabs are built on Loaded rather than here because the visual parent lookup needs the
            // control to be in the visual tree.
            this.Loaded += InvitePanel_Loaded;
            TypeName = GetType().Name;
            HashCode = this.GetHashCode();
        }       
        private void InvitePanel_Loaded(object sender, RoutedEventArgs e)
        {
            LogTransInfo logTransInfo = new();
            Log.Instance.Info($"{KeyWord},Start", logTransInfo);
            // Detached on first run so that a repeated Loaded, for example after re-parenting,
            // does not add the tabs again.
            this.Loaded -= InvitePanel_Loaded;
            var parent = this.GetVisualParent<RoomsToolbar>();
            // The company tab is omitted only when a RoomsToolbar parent exists, its DataContext
            // is a ToolbarViewModel, and IsShowInvite is false; in every other case it comes
            // first.
            if (parent == null || parent.DataContext is not ToolbarViewModel tvm || tvm.IsShowInvite)
            {
                TabItem tabItem1 = new TabItem();
                I18NKeys.InvitePanelTabHeaderByTelraRio.BindingExpression(tabItem1, x => x.Header);
                tabItem1.Content = _inviteByCompanyItem = new InviteByCompanyItem();
                InviteItemTabControl.Items.Add(tabItem1);
            }
            
            {
                // The email tab is always added, so it becomes index 0 when the company tab is
                // omitted.
                TabItem tabItem2 = new TabItem();
                I18NKeys.InvitePanelTabHeaderByEmail.BindingExpression(tabItem2, x => x.Header);
                tabItem2.Content = _inviteByEmailItem = new InviteByEmailItem();
                InviteItemTabControl.Items.Add(tabItem2);
            }
            // Set before SelectionChanged is subscribed, so this selection does not run
            // InitializeTabItem; that call is made explicitly after Initialize.
            InviteItemTabControl.SelectedIndex = 0;
            InviteItemTabControl.SelectionChanged += InviteItemTabControl_SelectionChanged;
            (this as IRoomsViewLifecycle).Initialize(logTransInfo);
            InitializeTabItem();
            Log.Instance.Info($"{KeyWord},End", logTransInfo);
        }

        private void InviteItemTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event, so selectors inside the tab content would also
            // reach here; only events whose source is a TabControl reinitialize the buttons.
            if (e.Source is TabControl)
            {
                InitializeTabItem();
            }
        }

        /// <summary>
        /// Intentionally empty; the panel binds no display info.
        /// </summary>
        void IRoomsViewLifecycle.BindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
           
        }

        void IRoomsViewLifecycle.Clean(LogTransInfo logTransInfo)
        {
            // Logs under a fresh LogTransInfo rather than the one passed in.
            LogTransInfo newlogTransInfo = new();
            Log.Instance.Info($"{KeyWord},Start", newlogTransInfo);
            // The DataContext is cleared before the tab items clean themselves.
            this.DataContext = null;
            _inviteByCompanyItem?.Clean(newlogTransInfo);
            _inviteByEmailItem?.Clean(newlogTransInfo);
            // Pairs with DisableDebounce in Initialize.
            RoomsToolbar.Instance?.EnableDebounce();
            Log.Instance.Info($"{KeyWord},End", newlogTransInfo);
        }

        void IRoomsViewLifecycle.Initialize(LogTransInfo logTransInfo)
        {
            LogTransInfo newlogTransInfo = new();
            Log.Instance.Info($"{KeyWord},Start", newlogTransInfo);
            RoomsToolbar.Instance?.DisableDebounce();
            Log.Instance.Info($"{KeyWord},End", newlogTransInfo);
        }

        public void Close()
        {
            Log.Instance.Info($"{KeyWord},Start");
            var toolbar = this.GetVisualParent<ToolbarTabControl>();
            if (toolbar == null)
            {
                Log.Instance.Info($"{KeyWord},Return");
                return;
            }
            // Sets the parent ToolbarTabControl's PanelSelectedIndex to -1; when no such parent
            // exists, the method only logs and returns.
            toolbar.PanelSelectedIndex = -1;
            Log.Instance.Info($"{KeyWord},End");
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Log.Instance.Info($"{KeyWord},Start");
            // Content that does not implement IInviteTabItem makes the click a no-op; the same
            // applies to InviteButton_Click with SecondButtonClick.
            if (InviteItemTabControl.SelectedContent is IInviteTabItem inviteTabItem)
            {
                inviteTabItem.FirstButtonClick();
            }
            Log.Instance.Info($"{KeyWord},End");
        }

        private void InviteButton_Click(object sender, RoutedEventArgs e)
        {
            Log.Instance.Info($"{KeyWord},Start");
            if (InviteItemTabControl.SelectedContent is IInviteTabItem inviteTabItem)
            {
                inviteTabItem.SecondButtonClick();
            }
            Log.Instance.Info($"{KeyWord},End");
        }
        /********************** Dialog *********************************/

        public void ShowDialog(I18NKeys title, I18NKeys content, I18NKeys firstButtonText, Func<bool>? firstButtonAction = null,
            I18NKeys? secondButtonText = null, Func<bool>? secondButtonAction = null
, I18NKeys? thirdButtonText = null, Func<bool>? thirdButtonAction = null)
        {
            Log.Instance.Info($"{KeyWord},Start");

            // Each call rebinds all texts and callbacks, so a new dialog fully replaces the
            // previous one's buttons.
            title.BindingExpression(DialogTitle, x => x.Text);
            content.BindingExpression(DialogContent, x => x.Text);

            // The first button is always shown; the second and third are collapsed and their
            // callbacks cleared when their text key is null.
            DialogSendButton.Visibility = Visibility.Visible;
            firstButtonText.BindingExpression(DialogSendButton, x => x.Content);
            _firstButtonAction = firstButtonAction;

            if (secondButtonText == null)
            {
                DialogDontSendButton.Visibility = Visibility.Collapsed;
                _secondButtonAction = null;
            }
            else
            {
                DialogDontSendButton.Visibility = Visibility.Visible;
                if(secondButtonText != null)
                {
                    // Value unwraps the nullable key to reach its BindingExpression.
                    secondButtonText.Value.BindingExpression(DialogDontSendButton, x => x.Content);
                }
                _secondButtonAction = secondButtonAction;
            }

            if (thirdButtonText == null)
            {
                DialogCancleButton.Visibility = Visibility.Collapsed;
                _thirdButtonAction = null;
            }
            else
            {
                DialogCancleButton.Visibility = Visibility.Visible;
                if (thirdButtonText != null)
                {
                    thirdButtonText.Value.BindingExpression(DialogCancleButton, x => x.Content);
                }
                _thirdButtonAction = thirdButtonAction;
            }

            // The dialog is made visible only after every button has been configured.
            Dialog.Visibility = Visibility.Visible;
            Log.Instance.Info($"{KeyWord},End");
        }

        private void HideDialog()
        {
            Dialog.Visibility = Visibility.Collapsed;
            Log.Instance.Info($"{KeyWord??""}");
        }

        private void DialogSendButton_Click(object sender, InputDeviceEventArgs e)
        {
            Log.Instance.Info($"{KeyWord},Start");
            // A null callback gives null != false, which is true, so the dialog hides; a callback
            // returning true hides it, and one returning false keeps it open. The same rule
            // applies to the other two buttons.
            if (_firstButtonAction?.Invoke() != false)
            {
                HideDialog();
            }
            Log.Instance.Info($"{KeyWord},End");
        }

        private void DialogDontSendButton_Click(object sender, InputDeviceEventArgs e)
        {
            Log.Instance.Info($"{KeyWord},Start");
            if (_secondButtonAction?.Invoke() != false)
            {
                HideDialog();
            }
            Log.Instance.Info($"{KeyWord},End");
        }

        private void DialogDontCancelButton_Click(object sender, InputDeviceEventArgs e)
        {
            Log.Instance.Info($"{KeyWord},Start");
            if (_thirdButtonAction?.Invoke() != false)
            {
                HideDialog();
            }
            Log.Instance.Info($"{KeyWord},End");
        }

        /// <summary>
        /// Walks depth-first and applies the action to every descendant before the node itself,
        /// skipping null children.
        /// </summary>
        private void ExecuteVisualChildRecursive(DependencyObject dependencyObject, Action<DependencyObject> action)
        {
            foreach (DependencyObject? c in Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(dependencyObject))
                .Select(i => VisualTreeHelper.GetChild(dependencyObject, i))
                .Where(c => c != null))
            {
                ExecuteVisualChildRecursive(c!, action);
            }
            action?.Invoke(dependencyObject);
        }

        private void InitializeTabItem()
        {
            LogTransInfo logTransInfo = new();
            Log.Instance.Info($"{KeyWord},Start", logTransInfo);
            // The two checks are independent, so content implementing both interfaces gets its
            // buttons configured and is then initialized.
            if (InviteItemTabControl.SelectedContent is IInviteTabItem inviteTabItem)
            {
                InitializeTabItem(inviteTabItem);
            }
            if (InviteItemTabControl.SelectedContent is IRoomsViewLifecycle roomsViewLifecycle)
            {
                roomsViewLifecycle.Initialize(logTransInfo);
            }
            Log.Instance.Info($"{KeyWord},End", logTransInfo);
        }

        private void InitializeTabItem(IInviteTabItem inviteTabItem)
        {
            Log.Instance.Info($"{KeyWord},Start");
            // Clears the first and second dialog callbacks; the third is left as it was.
            _firstButtonAction = null;
            _secondButtonAction = null;
            CancelButton.Visibility = inviteTabItem.IsShowFirstButton ? Visibility.Visible : Visibility.Collapsed;
            InviteButton.Visibility = inviteTabItem.IsShowSecondButton ? Visibility.Visible : Visibility.Collapsed;
            inviteTabItem.FirstButtonTextKey.BindingExpression(CancelButton, x => x.Content);
            inviteTabItem.SecondButtonTextKey.BindingExpression(InviteButton, x => x.Content);
            // Copied once as a snapshot, whereas InviteButton is bound below so that it follows
            // the tab's change notifications for EnableSecondButton.
            CancelButton.IsEnabled = inviteTabItem.EnableFirstButton;
            // The path is the property name, and Source points the binding at the tab item instead
            // of the DataContext.
            var enableSecondButtonBinding = new Binding(nameof(inviteTabItem.EnableSecondButton));
            enableSecondButtonBinding.Source = inviteTabItem;
            InviteButton.SetBinding(Button.IsEnabledProperty, enableSecondButtonBinding);
            // Lets the selected tab open this panel's dialog through ShowDialog.
            inviteTabItem.RegisterDialog(this);
            Log.Instance.Info($"{KeyWord},End");
        }
    }
}

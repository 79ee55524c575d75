/*
 * Runs the touch version of the room-selection screen, with the same lifecycle as the desktop one.
 * Initialize hides the keyboard, subscribes to ReFocus and sets up the IP address control. First
 * load reports SelectRoom as the main view and tells the view model it has loaded. The touch and
 * mouse handlers close the virtual keyboard before sign-out or list selection, clear the search
 * pattern through the view model, and recolour the search border to show whether the box has
 * focus.
 */
using CommunityToolkit.Mvvm.Messaging;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.UserControls;
using RoomsHost.Utils;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.VirtualKeyboard;
using RoomsHost.Views.Bases;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ILogger = RoomsHost.Utils.Logger.ILogger;
using Log = RoomsHost.Utils.Logger.Log;
using RoomsHost.ViewModels.SelectRoom;

namespace RoomsHost.Views.Meeting
{
    /// <summary>
    /// SelectRoomTouch.xaml 的交互逻辑
    /// </summary>
    public partial class SelectRoomTouch : RoomsViewLifecycle<SelectRoomViewModel>
    {

        public SelectRoomTouch()
        {
            InitializeComponent();
        }

        #region override lifecycle method

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            VirtualKeyboardHelper.HideVirtualKeyboard(nameof(OnInitialize));
            // Removed again by RoomsEventManager.RemoveHandler(this) in OnClean, keyed on this
            // view instance.
            RoomsEventManager.AddHandler(this, RoomsEventType.ReFocus, RoomsEventHandler);

            selectRoomIpAddress.Initialize(logTransInfo);
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);
            CommonServiceCenter.RoomsStateService.ChangeRoomsMainView(logTransInfo, IsPrimaryWindow, RoomsMainView.SelectRoom);
            ViewModel?.Loaded();
        }

        private void RoomsEventHandler(object sender, RoomsEvent e)
        {
            if (e.EventType != RoomsEventType.ReFocus)
            {
                return;
            }

            // Turns keyboard support back on after UnregisterTextBoxFocusEvent set it to false.
            searchTextBox.SetValue(KeyboardBehavior.EnableVirtualKeyboardProperty, true);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            RoomsEventManager.RemoveHandler(this);
            VirtualKeyboardHelper.HideVirtualKeyboard(nameof(OnClean));

            // IpAddress
            selectRoomIpAddress.Clean(logTransInfo);

            base.OnClean(logTransInfo);
        }

        #endregion

        private void SignOut()
        {
            ILogger logger = Log.Instance;
            // Logged at warning level with the pointer position relative to this view, read from
            // Mouse even when the sign-out came from a touch.
            logger.Warn($"Click sign out button, MousePosition=({Mouse.GetPosition(this).X},{Mouse.GetPosition(this).Y})");
            ViewModel?.SignOut();
        }

        private void SignOut_TouchUp(object sender, InputEventArgs e)
        {
            // Marking the touch as handled stops it from routing further up the element tree once
            // sign-out starts.
            e.Handled = true;
            UnregisterTextBoxFocusEvent();
            SignOut();
        }

        private void listbox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            UnregisterTextBoxFocusEvent();
        }

        private void UnregisterTextBoxFocusEvent()
        {
            searchTextBox.SetValue(KeyboardBehavior.EnableVirtualKeyboardProperty, false);
            VirtualKeyboardHelper.HideVirtualKeyboard(nameof(UnregisterTextBoxFocusEvent));
        }

        /// <summary>
        /// The mouse and touch clear handlers both end here; the event args are not read, and only
        /// the view model's pattern is cleared.
        /// </summary>
        private void CleanSearch(InputEventArgs e)
        {
            ViewModel?.CleanPattern();
        }

        private void Clean_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CleanSearch(e);
        }

        private void Clean_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            CleanSearch(e);
        }

        private void searchTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus gets the primary colour and LostFocus restores the gray border, so the border
            // follows the box's focus state.
            searchBorder.BorderBrush = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.PrimaryColor);
        }

        private void searchTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            searchBorder.BorderBrush = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.GrayBorder2Color);
        }
    }
}

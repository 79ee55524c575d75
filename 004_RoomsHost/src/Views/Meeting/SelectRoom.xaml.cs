/*
 * Drives the room-selection screen. On initialize it hides the on-screen keyboard, subscribes to
 * ReFocus events and sets up the IP address control; on first load it reports SelectRoom as the
 * main view and tells the view model it has loaded. A ReFocus event turns the search box's virtual
 * keyboard back on, while choosing from the list or signing out turns it off and hides the
 * keyboard. OnClean undoes the initialize work before handing off to the base.
 */
using CommunityToolkit.Mvvm.Messaging;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.VirtualKeyboard;
using RoomsHost.Event;
using RoomsHost.Views.Bases;
using System.Windows;
using System.Windows.Input;
using RoomsHost.ViewModels.SelectRoom;

namespace RoomsHost.Views.Meeting
{
    /// <summary>
    /// SelectRoom.xaml 的交互逻辑
    /// </summary>
    public partial class SelectRoom : RoomsViewLifecycle<SelectRoomViewModel>
    {
        public SelectRoom()
        {
            InitializeComponent();
        }

        #region override lifecycle method
        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // The sign-out control gets the same log context and device id as this view.
            signOut.BindDisplayInfo(logTransInfo, deviceId);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            VirtualKeyboardHelper.HideVirtualKeyboard(nameof(OnInitialize));

            // Paired with RemoveHandler(this) in OnClean, which is keyed on this same view
            // instance.
            RoomsEventManager.AddHandler(this, RoomsEventType.ReFocus, RoomsEventHandler);

            // IpAddress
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

            // Re-arms the search box so it can raise the virtual keyboard again after
            // UnregisterTextBoxFocusEvent set this property to false.
            searchTextBox.SetValue(KeyboardBehavior.EnableVirtualKeyboardProperty, true);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            RoomsEventManager.RemoveHandler(this);
            VirtualKeyboardHelper.HideVirtualKeyboard(nameof(OnClean));

            // IpAddress
            selectRoomIpAddress.Clean(logTransInfo);

            // The base clean runs last, after this view's handler and child control are released.
            base.OnClean(logTransInfo);
        }
        #endregion

        private void listbox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing over the list disables the search box's keyboard, so choosing a room
            // leaves it closed until the next ReFocus.
            UnregisterTextBoxFocusEvent();
        }

        private void SignOut_SignOutClick(object sender, RoutedEventArgs e)
        {
            UnregisterTextBoxFocusEvent();
            // The keyboard is shut before sign-out, while Exit below goes straight to the view
            // model.
            ViewModel?.SignOut();
        }

        private void SignOut_ExitClick(object sender, RoutedEventArgs e)
        {
            ViewModel?.Exit();
        }

        private void UnregisterTextBoxFocusEvent()
        {
            searchTextBox.SetValue(KeyboardBehavior.EnableVirtualKeyboardProperty, false);
            VirtualKeyboardHelper.HideVirtualKeyboard(nameof(UnregisterTextBoxFocusEvent));
        }
    }
}

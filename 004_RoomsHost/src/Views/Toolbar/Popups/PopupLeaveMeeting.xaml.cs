/*
 * Leave-meeting popup whose two buttons forward to an ItemEndCall data context.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.Views.Toolbar.Popups
{
    /// <summary>
    /// Interaction logic for PopupLeaveMeeting.xaml
    /// </summary>
    public partial class PopupLeaveMeeting : UserControl
    {
        public PopupLeaveMeeting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// If DataContext is not an ItemEndCall, either click does nothing.
        /// </summary>
        private void LeaveMeeting_Click(object sender, RoutedEventArgs e) => (DataContext as Items.ItemEndCall)?.OnLeaveMeeting();

        private void EndMeeting_Click(object sender, RoutedEventArgs e) => (DataContext as Items.ItemEndCall)?.OnEndMeeting();
    }
}

/*
 * Drives a touch-screen card for an upcoming meeting. It acts only when its DataContext is a
 * HomeTouchMeetingCardViewModel: it calls Init on load, Clean on unload, and JoinMeeting when the
 * join button is clicked. Each load and unload creates a LogTransInfo that its log lines and the
 * view model call share. Any other DataContext is only logged, by type name or as "Null".
 */
using RoomsHost.Tracking;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls.HomeContent.TouchControls
{
    /// <summary>
    /// HomeTouchUpcomingItem.xaml 的交互逻辑
    /// </summary>
    public partial class HomeTouchUpcomingItem : RoomsUserControl
    {
        public HomeTouchUpcomingItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Init here and Clean in UserControl_Unloaded bracket each period in which the control is
        /// loaded.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LogTransInfo info = new LogTransInfo();
            LogInfo("Start", info, "UserControl_Loaded");
            if (DataContext is HomeTouchMeetingCardViewModel viewModel)
            {
                viewModel.Init(info);
                LogInfo("End," + viewModel.KeyWord, "UserControl_Loaded");
            }
            else
            {
                LogInfo("End,DataContext=" + (DataContext?.GetType()?.Name ?? "Null"), info, "UserControl_Loaded");
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            LogTransInfo info = new LogTransInfo();
            LogInfo("Start", info, "UserControl_Unloaded");
            if (DataContext is HomeTouchMeetingCardViewModel viewModel)
            {
                viewModel.Clean(info);
                LogInfo("End," + viewModel.KeyWord, info, "UserControl_Unloaded");
            }
            else
            {
                LogInfo("End,DataContext=" + (DataContext?.GetType()?.Name ?? "Null"), info, "UserControl_Unloaded");
            }
        }

        private void JoinButton_Click(object sender, RoutedEventArgs e)
        {
            LogInfo("Start");
            // The tap is tracked before the DataContext check, so it is counted even when no join
            // follows.
            DataTracking.HomeView.TapUpcomingJoin();

            if (DataContext is HomeTouchMeetingCardViewModel viewModel)
            {
                viewModel.JoinMeeting();
                LogInfo("End," + viewModel.KeyWord);
            }
            else
            {
                // Unlike load and unload, a missing view model here is logged as an error, because
                // the join does not happen.
                LogError("End,DataContext=" + (DataContext?.GetType()?.Name ?? "Null"));
            }
        }
    }
}

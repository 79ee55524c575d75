using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.Models;
using RoomsHost.UserControls.Base;
using RoomsHost.UserControls.HomeContent.TouchControls;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.VirtualKeyboard;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;
using System.Security.Principal;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using WdSize = System.Windows.Size;
using WpPoint = System.Windows.Point;
using WsMessageBoxResult = System.Windows.MessageBoxResult;

namespace RoomsHost.UserControls.HomeContent.ContentControls
{
    /// <summary>
    /// HomeContentEmpty.xaml 的交互逻辑
    /// </summary>
    public partial class HomeContentEmpty : RoomsUserControl
    {
        /// <summary>
        /// Home-screen content of a digital-signage-only room: its only child is the sign-out panel
        /// ExitPanel declared in the XAML. It holds no state of its own; it hands the display
        /// binding below on to the panel and the panel's sign-out and exit clicks to the home view
        /// model.
        /// </summary>
        public HomeContentEmpty()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Base binding runs first so this control holds the log context and device id before the
        /// nested panel receives them. ExitPanel is a separate control and gets nothing unless it
        /// is forwarded here.
        /// </summary>
        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // Without this forward the sign-out panel would be shown with no log context or device
            // id bound.
            ExitPanel.BindDisplayInfo(logTransInfo, deviceId);
        }

        /// <summary>
        /// The control has no view model of its own; it inherits the home view's as DataContext.
        /// </summary>
        private void ExitPanel_SignOutClick(object sender, RoutedEventArgs e)
        {
            (DataContext as HomeBaseViewModel)?.SignOut();
        }

        private void ExitPanel_ExitClick(object sender, RoutedEventArgs e)
        {
            (DataContext as HomeBaseViewModel)?.Exit();
        }
    }
}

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
    /// HomeForceUpgradeBanner.xaml 的交互逻辑
    /// </summary>
    public partial class HomeForceUpgradeBanner : RoomsUserControl
    {
        /// <summary>
        /// Shows the forced-upgrade message above the sign-out panel ExitPanel, both from its XAML.
        /// It carries no upgrade state or logic of its own.
        /// </summary>
        public HomeForceUpgradeBanner()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Same order as HomeContentEmpty: bind this control through the base first, then hand the
        /// same log context and device id to the nested panel.
        /// </summary>
        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // ExitPanel does not inherit the binding from its parent, so dropping this call leaves
            // the sign-out panel unbound.
            ExitPanel.BindDisplayInfo(logTransInfo, deviceId);
        }

        /// <summary>
        /// The banner has no view model of its own; it inherits the home view's as DataContext.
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

using Tallanor.Ipc.Connector.Rooms.Windows.RoomsHostIpcCore.Common.Rooms.NotifyEvents;
using Render.Core.Models.RenderModels.MeetingModels;
using RoomsCapabilities;
using RoomsHost.Common.Enums.WindowsTalkEnum;
using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.Models;
using RoomsHost.Models.ContentPlate;
using RoomsHost.Models.MeetingState;
using RoomsHost.RoomsHostMgr;
using RoomsHost.RoomsHostMgr.Models.RenderRoadPlates;
using RoomsHost.UserControls.Base;
using RoomsHost.UserControls.ContentControls.ConsoleControls;
using RoomsHost.UserControls.HomeContent.AddOnControls;
using RoomsHost.UserControls.HomeContent.AddOnControls.UpgradeControls;
using RoomsHost.UserControls.HomeContent.HomeInfoControls;
using RoomsHost.UserControls.HomeContent.MeetingInfoControls;
using RoomsHost.UserControls.HomeContent.StartNewMeetingControls;
using RoomsHost.UserControls.HomeContent.TouchControls;
using RoomsHost.UserControls.HomeContent.UpgradeControls;
using RoomsHost.UserControls.HomeContent.UpgradeRoomsSystemControls.MicsRegistrationControls;
using RoomsHost.UserControls.HomeContent.UpgradeRoomsSystemControls.UpgradingControls;
using RoomsHost.UserControls.HomeContent.UpgradeRoomsSystemControls.UpgradingControls.ForceUpgrade;
using RoomsHost.UserControls.HomeContent.UpgradeRoomsSystemControls.UpgradingControls.LowerBattery;
using RoomsHost.UserControls.HomeContent.UpgradeRoomsSystemControls.UpgradingControls.MiniUpdating;
using RoomsHost.UserControls.HomeContent.UpgradeRoomsSystemControls.UpgradingControls.PreHeating;
using RoomsHost.UserControls.RoadPlates;
using RoomsHost.UserControls.RoadPlates.GroupCheckIn;
using RoomsHost.UserControls.RoadPlates.LowPowerModeRoadPlates;
using RoomsHost.UserControls.RoadPlates.MeetingRoomRoadPlates;
using RoomsHost.UserControls.RoadPlates.RtoJoinMeetingRoadPlates;
using RoomsHost.UserControls.RoadPlates.TrustedDevicesCheckIn;
using RoomsHost.UserControls.TrustedDevices;
using RoomsHost.Utils;
using RoomsHost.Utils.InternationalDate;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.RoomsDevice;
using RoomsHost.Utils.VirtualKeyboard;
using RoomsHost.Views.Bases;
using RoomsHost.WebView2Pool.WindowsTalkDataProcessor;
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
        /// Placeholder home-screen content whose only child is the sign-out panel ExitPanel
        /// declared in the XAML. It holds no state of its own, so the display binding below is its
        /// only job.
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
    }
}

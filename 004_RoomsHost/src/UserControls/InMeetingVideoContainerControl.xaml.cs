using System.Windows;
using System.Windows.Controls;
using RoomsHost.Common.Enums.Meeting;
using RoomsHost.Service.Helpers;
using RoomsHost.Service.RoomsServices.Meeting;
using RoomsHost.Service.Web.Util;
using RoomsHost.Service.Web.Util.Managers;
using RoomsHost.Test.Local;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using RoomsHost.ViewModels.Meeting;
using static RoomsHost.UserControls.InMeeting.MeetingContainerControl;
using RoomsHost.ViewModels.ViewPortViewModel;
using RoomsHost.Common;
using RoomsHostMgr;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// InMeetingVideoContainerControl.xaml 的交互逻辑
    /// </summary>
    public partial class InMeetingVideoContainerControl : RoomsUserControl
    {
        /// <summary>
        /// Holds the local preview locator and a loading grid; all the behaviour lives in the XAML
        /// and the base class.
        /// </summary>
        public InMeetingVideoContainerControl()
        {
            InitializeComponent();
        }
    }
}

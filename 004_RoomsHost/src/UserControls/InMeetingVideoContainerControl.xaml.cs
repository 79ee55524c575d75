/*
 * Code-behind for the in-meeting video container: the constructor only loads its XAML, and the
 * class adds no behaviour beyond RoomsUserControl.
 */
using System.Windows;
using System.Windows.Controls;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.ViewModels.ViewPortViewModel;
using RoomsHost.Common;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// InMeetingVideoContainerControl.xaml 的交互逻辑
    /// </summary>
    public partial class InMeetingVideoContainerControl : RoomsUserControl
    {
        public InMeetingVideoContainerControl()
        {
            InitializeComponent();
        }
    }
}

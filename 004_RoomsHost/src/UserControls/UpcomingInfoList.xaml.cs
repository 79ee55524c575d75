/*
 * Code-behind for a control defined in XAML; its constructor only loads that markup.
 */
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// UpcomingInfoList.xaml 的交互逻辑
    /// </summary>
    public partial class UpcomingInfoList : RoomsUserControl
    {
        public UpcomingInfoList()
        {
            InitializeComponent();
        }
    }
}

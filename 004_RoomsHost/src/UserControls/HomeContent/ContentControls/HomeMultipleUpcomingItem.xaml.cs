using System.Windows.Controls;
using RoomsHost.Views.Bases;
namespace RoomsHost.UserControls.HomeContent.ContentControls;

public partial class HomeMultipleUpcomingItem : RoomsUserControl
{
    /// <summary>
    /// One row of the multiple upcoming list: RootContentControl shows the meeting's times and
    /// title from the RoomUpcomingInfo the list hands it as its data context.
    /// </summary>
    public HomeMultipleUpcomingItem()
    {
        InitializeComponent();
    }
    
}

using System.Windows.Controls;
using RoomsHost.Views.Bases;
namespace RoomsHost.UserControls.HomeContent.ContentControls;

public partial class HomeMultipleUpcomingItem : RoomsUserControl
{
    /// <summary>
    /// The XAML declares only an empty RootContentControl, so whatever this item shows must be
    /// placed into it after construction.
    /// </summary>
    public HomeMultipleUpcomingItem()
    {
        InitializeComponent();
    }
    
}

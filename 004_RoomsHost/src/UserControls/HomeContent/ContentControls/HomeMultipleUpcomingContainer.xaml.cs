/*
 * Code-behind for a multiple-upcoming-meetings container that only loads its XAML layout and adds
 * nothing to its RoomsUserControl base.
 */
using System.Windows.Controls;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls.HomeContent.ContentControls
{
    /// <summary>
    /// Interaction logic for HomeMultipleUpcomingContainer.xaml
    /// </summary>
    public partial class HomeMultipleUpcomingContainer : RoomsUserControl
    {
        public HomeMultipleUpcomingContainer()
        {
            InitializeComponent();
        }
    }
}

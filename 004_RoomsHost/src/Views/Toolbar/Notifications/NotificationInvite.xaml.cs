/*
 * Code-behind for a user control whose constructor only loads its XAML content through
 * InitializeComponent, with no logic of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using RoomsHost.ViewModels;
using static System.Net.Mime.MediaTypeNames;

namespace RoomsHost.Views.Toolbar.Notifications
{
    /// <summary>
    /// Interaction logic for NotificationInvite.xaml
    /// </summary>
    public partial class NotificationInvite : UserControl
    {
        public NotificationInvite()
        {
            InitializeComponent();
        }
    }

}

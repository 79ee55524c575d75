/*
 * XAML-only incoming-call control; RoomSoftphone builds it lazily and supplies its DataContext.
 */
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace RoomsHost.Views.Softphone
{
    public partial class IncomingCall : UserControl
    {
        public IncomingCall()
        {
            InitializeComponent();
        }
    }
}

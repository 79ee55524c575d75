/*
 * XAML-only call control that RoomSoftphone creates lazily and binds.
 */
using System.Windows.Controls;

namespace RoomsHost.Views.Softphone
{
    public partial class ManagedCall : UserControl
    {
        public ManagedCall()
        {
            InitializeComponent();
        }
    }
}

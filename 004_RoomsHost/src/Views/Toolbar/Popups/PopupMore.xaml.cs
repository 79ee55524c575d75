/*
 * Code-behind for the More toolbar popup; loads its XAML and then names the control PopupMore.
 */
using System.Windows.Controls;
using System.Windows.Threading;

namespace RoomsHost.Views.Toolbar.Popups
{
    public partial class PopupMore : UserControl
    {
        ~PopupMore()
        {
        }

        public PopupMore()
        {
            this.InitializeComponent();
            this.Name = "PopupMore";
        }
    }
}

/*
 * Code-behind for the share-content minimize mask: the constructor only loads its XAML, and
 * everything else comes from RoomsUserControl.
 */
using RoomsHost.Views.Bases;
using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// ShareContentMinimizeMask.xaml 的交互逻辑
    /// </summary>
    public partial class ShareContentMinimizeMask : RoomsUserControl
    {
        public ShareContentMinimizeMask()
        {
            InitializeComponent();
        }
    }
}

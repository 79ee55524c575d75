/*
 * Code-behind for a single toggle settings row; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace RoomsHost.UserControls.Settings.Controls
{
    /// <summary>
    /// 设置控件Toggle
    /// </summary>
    public partial class RoomsSettingsToggle : UserControl
    {
        public RoomsSettingsToggle()
        {
            InitializeComponent();
        }
    }
}

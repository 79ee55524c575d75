/*
 * Code-behind for a toggle settings row with a description; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace RoomsHost.UserControls.Settings.Controls
{
    /// <summary>
    /// 设置控件ToggleWithDesc
    /// </summary>
    public partial class RoomsSettingsToggleWithDesc : UserControl
    {
        public RoomsSettingsToggleWithDesc()
        {
            InitializeComponent();
        }
    }
}

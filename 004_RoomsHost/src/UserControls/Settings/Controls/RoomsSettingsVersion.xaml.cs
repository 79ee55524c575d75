/*
 * Code-behind for the app version settings row; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace RoomsHost.UserControls.Settings.Controls
{
    /// <summary>
    /// 设置控件Version
    /// </summary>
    public partial class RoomsSettingsVersion : UserControl
    {
        public RoomsSettingsVersion()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the microphone device settings block; the constructor only loads its XAML, and
 * RoomsSettingsPanel sets its DataContext.
 */
using System.Windows.Controls;

namespace RoomsHost.UserControls.Settings.Controls
{
    /// <summary>
    /// RoomsSettingsMicDeviceConfig.xaml 的交互逻辑
    /// </summary>
    public partial class RoomsSettingsMicDeviceConfig : UserControl
    {
        public RoomsSettingsMicDeviceConfig()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a settings user control that only loads its XAML layout. It holds no state or
 * logic of its own.
 */
using RoomsHost.I18N;
using RoomsHost.Tracking;
using static RoomsHost.Tracking.DataTracking;
using RoomsHost.UserControls.Toast;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls.Settings.Controls
{
    /// <summary>
    /// Interaction logic for RoomsSettingsBasicDeviceConfig.xaml
    /// </summary>
    public partial class RoomsSettingsBasicDeviceConfig : UserControl
    {
        public RoomsSettingsBasicDeviceConfig()
        {
            // Creates the elements declared in the XAML.
            InitializeComponent();
        }
    }
}

/*
 * Shows the host pairing code by binding its XAML to the pairing code service, and clears that
 * binding source when the control is cleaned.
 */
using RoomsHost.Service;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls;
/// <summary>
/// HostPairingCodeIndicator.xaml 的交互逻辑
/// </summary>
public partial class HostPairingCodeIndicator : RoomsUserControlLifecycle
{
    public HostPairingCodeIndicator()
    {
        InitializeComponent();
        DataContext = ServiceCenter.RoomHostPairingCodeService;
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        DataContext = null;
        base.OnClean(logTransInfo);
    }

}

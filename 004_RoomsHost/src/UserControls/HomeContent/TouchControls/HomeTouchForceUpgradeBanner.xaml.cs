/*
 * Touch force-upgrade banner; the code-behind only loads its XAML layout and carries no behaviour
 * of its own.
 */
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls.HomeContent.TouchControls;

/// <summary>
/// HomeTouchForceUpgradeBanner.xaml 的交互逻辑
/// </summary>
public partial class HomeTouchForceUpgradeBanner : RoomsUserControl
{
    public HomeTouchForceUpgradeBanner()
    {
        InitializeComponent();
    }
}

/*
 * Touch unavailable banner; the code-behind only loads its XAML layout and adds no behaviour.
 */
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;

namespace RoomsHost.UserControls.HomeContent.TouchControls;

/// <summary>
/// HomeTouchUnavailableBanner.xaml 的交互逻辑
/// </summary>
public partial class HomeTouchUnavailableBanner : RoomsUserControl
{
    public HomeTouchUnavailableBanner()
    {
        InitializeComponent();
    }
}

/*
 * Code-behind for a debug window bound to BannerListInfoViewModel; it sets AllowClose before
 * loading its XAML.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.DebugPanel;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.DebugPanel;

public partial class BannerListInfoWindow : RoomsWindowLifecycle<BannerListInfoViewModel>
{
    public BannerListInfoWindow()
    {
        AllowClose = true;

        InitializeComponent();
    }
}

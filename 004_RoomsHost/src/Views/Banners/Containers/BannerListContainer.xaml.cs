/*
 * Code-behind for the banner list view: it names itself after its class when built, and on
 * initialization, after the base step, binds to the banner service from ServiceCenter.
 */
using RoomsHost.Service;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.Banners.Containers;

public partial class BannerListContainer
{
    public BannerListContainer()
    {
        InitializeComponent();
        Name = nameof(BannerListContainer);
    }

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);

        DataContext = ServiceCenter.RoomsBannerService;
    }
}

/*
 * Code-behind for the banner mask layer: after the base OnInitialize step it uses the same
 * ServiceCenter banner service as its DataContext.
 */
using RoomsHost.Service;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.Banners.Containers;

public partial class BannerMaskLayerContainer
{
    public BannerMaskLayerContainer()
    {
        InitializeComponent();
    }

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);

        DataContext = ServiceCenter.RoomsBannerService;
    }
}

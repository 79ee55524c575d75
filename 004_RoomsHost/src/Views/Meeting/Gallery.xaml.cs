/*
 * Hosts the gallery layout. On first load it fits itself to the enclosing BeldavoContentControl,
 * initializes its locator and gives it the view model as bounds handler.
 */
using RoomsHost.UserControls;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.Meeting;

public partial class Gallery : RoomsViewLifecycle<GalleryViewModel>
{
    public Gallery()
    {
        InitializeComponent();
    }

    protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
    {
        base.OnViewFirstLoaded(logTransInfo);

        VisualTreeUtil.SyncWithParentSize<BeldavoContentControl>(this);

        galleryLocator?.Initialize(logTransInfo);
        galleryLocator?.SetBoundsHandler(ViewModel);
    }
}

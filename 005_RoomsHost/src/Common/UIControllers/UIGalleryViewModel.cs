using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIGalleryViewModel : GalleryViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIBannerViewModel : BannerViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

/*
 * Adapts ThumbnailViewModel to the generic IUIController<IThumbnailViewModel>, with initialize()
 * delegating to the base class's init().
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using System.Windows;
using DranoNex.ViewModels;
using DranoNex;

namespace RoomsHost.Common.UIControllers
{
    public class UIThumbnailViewModel : ThumbnailViewModel, IUIController<IThumbnailViewModel>
    {
        public void initialize()
        {
            init();
        }
    }
}

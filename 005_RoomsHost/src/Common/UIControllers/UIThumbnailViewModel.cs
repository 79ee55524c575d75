using RoomsHost.Common.Analytics;
using RoomsHost.Common.Commands;
using RoomsHost.Common.Interfaces;
using RoomsHost.UIController.UIService;
using RoomsHost.Utils.Logger;
using System.Windows;
using DranoNex.ViewModels;
using DranoNex;
using DranoNex.Services;

namespace RoomsHost.Common.UIControllers
{
    /// <summary>
    /// Registers through the generic IUIController, typed to IThumbnailViewModel.
    /// </summary>
    public class UIThumbnailViewModel : ThumbnailViewModel, IUIController<IThumbnailViewModel>
    {
        public void initialize()
        {
            init();
        }
    }
}

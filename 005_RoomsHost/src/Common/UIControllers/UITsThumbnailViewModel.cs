using RoomsHost.Common.Analytics;
using RoomsHost.Common.Commands;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers.TouchMicrophoneControlService;
using RoomsHost.UIController.UIService;
using RoomsHost.Utils.Logger;
using System.Windows;
using DranoNex.ViewModels;
using DranoNex;
using DranoNex.Services;

namespace RoomsHost.Common.UIControllers
{
    /// <summary>
    /// Exposes the base init() through IUIController's initialize().
    /// </summary>
    public class UITsThumbnailViewModel : TsThumbnailViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

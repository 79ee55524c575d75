using DranoNex.ViewModels;
using RoomsHost.Common.Analytics;
using RoomsHost.Common.Commands;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.UIControllers.TouchSettingService;
using RoomsHost.UIController.UIService;
using RoomsHost.Utils.Logger;
using System.Windows;
using DranoNex.Services;

namespace RoomsHost.Common.UIControllers
{
    /// <summary>
    /// Exposes the base init() through IUIController's initialize().
    /// </summary>
    public class UITsInmeetingProcessViewModel : TsInmeetingProcessViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

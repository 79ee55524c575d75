using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Commands;
using System.Windows;
using RoomsHost.Common.Analytics;
using RoomsHost.Utils.Logger;
using DranoNex.Services;

namespace RoomsHost.Common.UIControllers
{
    /// <summary>
    /// Exposes the base view model's init() through IUIController's initialize() so the host can
    /// start it like any other controller.
    /// </summary>
    public class UIRoomSplashViewModel : RoomSplashViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

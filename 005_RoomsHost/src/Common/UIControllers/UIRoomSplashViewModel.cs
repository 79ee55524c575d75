/*
 * Adapts the splash-screen view model to IUIController, with initialize() calling the base class's
 * init().
 */
using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;
using System.Windows;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.UIControllers
{
    public class UIRoomSplashViewModel : RoomSplashViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

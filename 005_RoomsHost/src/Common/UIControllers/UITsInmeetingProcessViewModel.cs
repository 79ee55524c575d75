/*
 * Adapts TsInmeetingProcessViewModel to IUIController, so initialize() starts it through the base
 * class's init().
 */
using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using System.Windows;

namespace RoomsHost.Common.UIControllers
{
    public class UITsInmeetingProcessViewModel : TsInmeetingProcessViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

/*
 * Adapts ViewPortViewModel to the generic IUIController<IViewPortViewModel>; its initialize() does
 * nothing but call the base class's init().
 */
using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using System.Windows;
using RoomsHost.UIController;
using DranoNex;

namespace RoomsHost.Common.UIControllers
{
    public class UIViewPortViewModel : ViewPortViewModel, IUIController<IViewPortViewModel>
    {
        public void initialize()
        {
            init();
        }
    }
}

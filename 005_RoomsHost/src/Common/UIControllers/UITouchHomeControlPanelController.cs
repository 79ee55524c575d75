/*
 * Makes TsHomeControlPanelViewModel an IUIController, mapping initialize() onto the view model's
 * own init().
 */
using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UITouchHomeControlPanelController : TsHomeControlPanelViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

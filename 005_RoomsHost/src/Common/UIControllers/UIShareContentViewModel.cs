/*
 * Adapts ShareContentViewModel to IUIController and IUIControllerBindDisplay; BindDisplayInfo
 * passes the id to bindDisplayInfo, and initialize calls init.
 */
using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;
using System.Windows;
using RoomsHost.UIController;
using DranoNex;

namespace RoomsHost.Common.UIControllers
{
    public class UIShareContentViewModel : ShareContentViewModel, IUIController, IUIControllerBindDisplay
    {
        public void BindDisplayInfo(string id)
        {
            bindDisplayInfo(id);
        }

        public void initialize()
        {
            init();
        }
    }
}

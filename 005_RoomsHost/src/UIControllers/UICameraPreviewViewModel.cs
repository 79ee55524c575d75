/*
 * Exposes the camera-preview view model as an IUIController whose initialize simply runs the base
 * init.
 */
using DranoNex.ViewModels;
using Ixvalin;
using RoomsHost.Common.Interfaces;
namespace RoomsHost.UIControllers
{
    public class UICameraPreviewViewModel : ShareCameraPreviewViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

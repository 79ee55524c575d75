using Ixvalin.Controllers;
using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;
using RoomsHost.UIController;
using RoomsHost.UIController.UIService;

namespace RoomsHost.Common.UIControllers
{
    public class UIWirelessSharingController : WirelessSharingController, IUIController
    {
    }
}

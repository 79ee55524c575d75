/*
 * Exposes WirelessSharingController as an IUIController, with no members of its own.
 */
using Ixvalin.Controllers;
using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;
using RoomsHost.UIController;

namespace RoomsHost.Common.UIControllers
{
    public class UIWirelessSharingController : WirelessSharingController, IUIController
    {
    }
}

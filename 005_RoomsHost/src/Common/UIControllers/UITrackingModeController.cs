/*
 * Exposes TrackingModeController as an IUIController, adding no members.
 */
using Ixvalin.Controllers;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UITrackingModeController : TrackingModeController, IUIController
    {
    }
}

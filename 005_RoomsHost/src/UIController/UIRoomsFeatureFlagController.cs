/*
 * Exposes the library RoomsFeatureFlagController as an IUIController, adding no behavior.
 */
using Ixvalin.Controllers;
using RoomsHost.Common.Interfaces;
namespace RoomsHost.UIController
{
    public class UIRoomsFeatureFlagController : RoomsFeatureFlagController, IUIController
    {
    }
}

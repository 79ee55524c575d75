/*
 * Exposes the library DynamicBrandController as an IUIController, adding no behavior.
 */
using Ixvalin.Controllers;
using RoomsHost.Common.Interfaces;
namespace RoomsHost.UIController
{
    public class UIDynamicBrandController : DynamicBrandController, IUIController
    {
    }
}

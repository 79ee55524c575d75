/*
 * Exposes the library ApplicationController as an IUIController, adding no behavior.
 */
using Ixvalin.Controllers;
using RoomsHost.Common.Interfaces;
namespace RoomsHost.UIController
{
    public class UIApplicationController : ApplicationController, IUIController
    {
    }
}

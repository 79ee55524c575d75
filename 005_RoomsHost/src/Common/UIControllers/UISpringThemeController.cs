/*
 * Presents SpringThemeController as an IUIController, with no members of its own.
 */
using Ixvalin.Controllers;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UISpringThemeController : SpringThemeController, IUIController
    {

    }
}

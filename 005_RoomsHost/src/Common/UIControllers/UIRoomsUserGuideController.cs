/*
 * Adapts RoomsUserGuideController to IUIController with no added members; all behavior is the base
 * class's.
 */
using Ixvalin.Controllers;
using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;
using RoomsHost.UIController;
using Ixvalin;


namespace RoomsHost.Common.UIControllers
{
    public class UIRoomsUserGuideController : RoomsUserGuideController, IUIController
    {
    }
}

/*
 * Exposes ShareActionUiController as an IUIController without changing any of its behavior.
 */
using System.Windows;
using Ixvalin.Controllers;
using RoomsHost.Common.Interfaces;
using RoomsHost.UIController;

namespace RoomsHost.Common.UIControllers
{
    public class UIShareActionUiController : ShareActionUiController, IUIController
    {
    }
}

/*
 * Adapts TsThumbnailViewModel to the non-generic IUIController, with initialize() forwarding to
 * the base init() and nothing else added.
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Services;
using RoomsHost.Utils.Logger;
using System.Windows;
using DranoNex.ViewModels;
using DranoNex;

namespace RoomsHost.Common.UIControllers
{
    public class UITsThumbnailViewModel : TsThumbnailViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

/*
 * Declares a base class that fixes RoomInviteByEmailViewModel as the view model type of the
 * RoomsViewLifecycle base; it adds no state or behavior of its own, and its constructor is empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using RoomsHost.UserControls;
using RoomsHost.Utils;
using RoomsHost.ViewModels;
using DranoNex.ViewModels;
using RoomsHost.I18N;
using RoomsHost.Common.UIControllers;
using RoomsHost.ViewModels.Toolbar;
using RoomsHost.Views.Bases;
using RoomsHost.Utils.Logger;
using RoomsHost.Common.Helpers;

namespace RoomsHost.Views.Toolbar.Invite
{
    public class InviteByEmailItemBase : RoomsViewLifecycle<RoomInviteByEmailViewModel>
    {
        public InviteByEmailItemBase()
        {
        }
    }
}

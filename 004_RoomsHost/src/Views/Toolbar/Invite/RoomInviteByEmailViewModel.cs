/*
 * Declares the email-invite view model over UITsRoomInviteByEmailViewModel, adding only an empty
 * constructor.
 */
using RoomsHost.Common.UIControllers;
using RoomsHost.ViewModels;
using DranoNex.ViewModels;

namespace RoomsHost.Views.Toolbar.Invite
{
    public class RoomInviteByEmailViewModel : ViewModelBase<UITsRoomInviteByEmailViewModel>
    {
        public RoomInviteByEmailViewModel() { }
    }
}

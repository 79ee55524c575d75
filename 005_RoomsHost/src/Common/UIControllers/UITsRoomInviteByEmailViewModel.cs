/*
 * Makes TsRoomInviteByEmailViewModel an IUIController whose initialize() simply calls the
 * inherited init().
 */
using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UITsRoomInviteByEmailViewModel : TsRoomInviteByEmailViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

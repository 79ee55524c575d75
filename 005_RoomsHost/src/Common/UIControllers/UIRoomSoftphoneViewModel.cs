using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIRoomSoftphoneViewModel : RoomSoftphoneViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

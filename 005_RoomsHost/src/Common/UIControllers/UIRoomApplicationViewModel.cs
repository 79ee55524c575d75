using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    /// <summary>
    /// One application view model for the process, shared by the services and the windows.
    /// </summary>
    public class UIRoomApplicationViewModel : RoomApplicationViewModel, IUIController
    {
        public static UIRoomApplicationViewModel Instance { get; } = new UIRoomApplicationViewModel();

        public void initialize()
        {
            init();
        }
    }
}

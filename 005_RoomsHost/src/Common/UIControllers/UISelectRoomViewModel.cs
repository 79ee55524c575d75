/*
 * Marks SelectRoomViewModel as an IUIController, adding nothing else.
 */
using Ixvalin.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UISelectRoomViewModel : SelectRoomViewModel, IUIController
    {
    }
}

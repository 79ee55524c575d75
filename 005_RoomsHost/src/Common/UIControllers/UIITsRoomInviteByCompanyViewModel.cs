using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIITsRoomInviteByCompanyViewModel : TsRoomInviteByCompanyViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UILocalParticipantViewModel : LocalParticipantViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

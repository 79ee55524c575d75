using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIParticipantViewModel : DranoNex.ViewModels.ParticipantViewModel, IUIController<DranoNex.IParticipantViewModel>
    {
        public void initialize()
        {
            init();
        }
    }
}

using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIActiveSpeakerViewModel : ActiveSpeakerViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

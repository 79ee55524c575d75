using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIDebugPanelViewModel : DebugPanelViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

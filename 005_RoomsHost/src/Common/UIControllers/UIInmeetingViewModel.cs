using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    /// <summary>
    /// The in-meeting view model of one window, tied to that window's display id.
    /// </summary>
    public class UIInmeetingViewModel : InmeetingViewModel, IUIController, IUIControllerBindDisplay
    {
        public void BindDisplayInfo(string id)
        {
            bindDisplayInfo(id);
        }

        public void initialize()
        {
            init();
        }
    }
}

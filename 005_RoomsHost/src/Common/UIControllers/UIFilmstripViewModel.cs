using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIFilmstripViewModel : FilmstripViewModel, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

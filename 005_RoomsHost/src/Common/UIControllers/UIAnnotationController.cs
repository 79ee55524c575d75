using DranoNex.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIAnnotationController : AnnotationsController, IUIController
    {
        public void initialize()
        {
            init();
        }
    }
}

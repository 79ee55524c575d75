using Ixvalin.Controllers;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UILayoutModeSettingController : LayoutModeSettingController, IUIController
    {
    }
}

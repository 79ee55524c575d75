using Ixvalin.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIDebugSettingViewModel : DebugSettingViewModel, IUIController
    {
    }
}

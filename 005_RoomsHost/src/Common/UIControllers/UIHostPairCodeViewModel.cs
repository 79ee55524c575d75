using Ixvalin.ViewModels;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIHostPairCodeViewModel : HostPaircodeViewModel, IUIController
    {
    }
}

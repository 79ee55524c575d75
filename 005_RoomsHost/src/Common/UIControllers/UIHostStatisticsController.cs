using Ixvalin.Controllers;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIHostStatisticsController : HostStatisticsController, IUIController
    {
    }
}

using Ixvalin.Controllers;
using RoomsHost.Common.Interfaces;

namespace RoomsHost.Common.UIControllers
{
    public class UIBleQrController : BleQrController, IUIController
    {
    }
}

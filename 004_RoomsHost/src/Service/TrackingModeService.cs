/*
 * Binds the tracking-mode UI controller to the service base; both init and clean hooks do nothing.
 */
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Service
{
    public class TrackingModeService : ServiceBase<UITrackingModeController>
    {
        protected override void OnInit(LogTransInfo logTransInfo)
        {
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
        }
    }
}

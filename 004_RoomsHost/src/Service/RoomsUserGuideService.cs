/*
 * Ties the user guide controller to the service base lifecycle, and its own init and cleanup steps
 * do nothing extra.
 */
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Service
{
    public class RoomsUserGuideService : ServiceBase<UIRoomsUserGuideController>
    {
        protected override void OnInit(LogTransInfo logTransInfo)
        {

        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {

        }
    }
}

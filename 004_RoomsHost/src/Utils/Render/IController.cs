/*
 * Describes a render controller with bounds and Init and Clean support. Its InitHostControl
 * returns a BaseRenderControl, HostControl exposes one, and it reports its controller type.
 */
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.ViewPortHasVideoManager;
using RoomsHost.ViewModels.WebinarAttendee;
using System.Runtime.CompilerServices;

namespace RoomsHost.Utils.Render
{
    public interface IController : IBounds, IInitClean
    {
        BaseRenderControl HostControl { get; }

        ControllerType ControllerType { get; }

        BaseRenderControl InitHostControl();
    }
}

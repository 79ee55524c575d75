/*
 * Declares binding a controller to a display identified by a string id.
 */
namespace RoomsHost.Common.Interfaces;

public interface IUIControllerBindDisplay
{
    void BindDisplayInfo(string id);
}

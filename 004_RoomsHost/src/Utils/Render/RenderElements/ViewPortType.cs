/*
 * Separates video stream view ports from whiteboard sharing ones.
 */
namespace RoomsHost.Utils.Render.RenderElements
{
    public enum ViewPortType
    {
        VideoStream,

        WhiteboardSharing
    }
}

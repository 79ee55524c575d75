/*
 * Extends the has-video source contract with a VideoRenderEngine property, so a source can also
 * expose its render engine.
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.Utils.Render;

namespace RoomsHost.Utils.ViewPortHasVideoManager
{
    public interface IViewPortHasVideoManagerSourceWithRenderEngine : IViewPortHasVideoManagerSourceBase
    {
        VideoRenderEngine RenderEngine { get; }
    }
}

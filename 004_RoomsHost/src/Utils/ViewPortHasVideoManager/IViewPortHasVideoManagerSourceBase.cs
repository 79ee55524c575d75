/*
 * Describes the source a has-video manager reads from. It reports a flag through
 * GetHasVideoBySource, holds a HasVideo value set through SetHasVideo with log info, and exposes
 * its keyword, trans token, display names, view type and initialized state.
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.Utils.Render;

namespace RoomsHost.Utils.ViewPortHasVideoManager
{
    public interface IViewPortHasVideoManagerSourceBase
    {
        string KeyWord { get; }

        void UpdateControlAutomationId();

        bool GetHasVideoBySource();

        bool HasVideo { get; }

        string TransToken { get; }

        void SetHasVideo(LogTransInfo logTransInfo, bool hasVideo);

        bool IsInited { get; }

        string DisplayName { get; }

        string DisplayName4Log { get; }

        ViewType ViewName { get; }
    }
}

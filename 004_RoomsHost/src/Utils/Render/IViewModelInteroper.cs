/*
 * Describes a view model tied into video rendering. It is set up with a render engine and a render
 * control log name, and it can also receive a render engine, a render control and a control name
 * separately. It exposes identity data such as the model id, the display names, the keyword, the
 * view type and the view port type, and raises OnAutomationIdUpdated with a string argument. It
 * also adjusts the video tile size and style, hides reactions, and starts with log trace info.
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.ViewModels;
using System;

namespace RoomsHost.Utils.Render
{
    public interface IViewModelInteroper : IViewModelBase, IRoomsBase
    {
        event EventHandler<string> OnAutomationIdUpdated;

        string AutomationId { get; }

        void InitViewModel(VideoRenderEngine renderEngine, string renderControlLogName);

        void SetRenderEngine(VideoRenderEngine videoRenderEngine);

        void SetRenderControl(BaseRenderControl renderControl);

        void SetRenderControlName(string key);

        bool IsMe { get; }

        long ModelId { get; }

        ViewType ViewName { get; }

        bool HasVideo { get; }

        string KeyWord { get; }

        string DisplayName { get; }

        string DisplayName4Log { get; }

        void SetVideoTileStreamingSize(BoundsSize size);

        void HideReactions(Logger.LogTransInfo logTransInfo);

        void InitAndStart(Logger.LogTransInfo logTransInfo);

        ViewPortType ViewPortType { get; }

        string TransToken { get; }

        void UpdateVideoTileStyle(VideoTileSize videoTileSize);
    }
}

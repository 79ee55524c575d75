/*
 * Describes how a pooled render item should be applied: the locator, size type, layering and tile
 * options are fixed at creation, while the view model can be replaced later.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Utils.Render.RenderElements;

namespace RoomsHost.Utils.Render.Pool
{
    public class RenderViewApplyConfig
    {
        public required VideoRenderLocator Locator { get; init; }
        public required RenderControlSizeType SizeType { get; init; }
        /// <summary>
        /// Only SetViewModel changes this, so RenderViewItem.UpdateViewModel can swap the model
        /// without rebuilding the config.
        /// </summary>
        public IViewModelInteroper? ViewModel { get; private set; }
        public bool IsAlwaysTop { get; init; } = false;
        public VideoTileType VideoTileType { get; init; }
        public bool UseViewPortView { get; init; } = false;
        public void SetViewModel(IViewModelInteroper? viewModel)
        {
            ViewModel = viewModel;
        }
        public override string ToString()
        {
            // Produces the log form of the config, printing Null when there is no view model.
            return $"Locator:{Locator}," +
                $"UseViewPortView={UseViewPortView}," +
                $"SizeType:{SizeType}," +
                $"IsAlwaysTop:{IsAlwaysTop}," +
                $"VideoTileType:{VideoTileType}," +
                $"ViewModel={ViewModel?.DisplayName4Log ?? "Null"}";
        }
    }
}

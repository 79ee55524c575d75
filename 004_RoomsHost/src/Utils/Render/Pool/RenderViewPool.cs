/*
 * Binds the generic pool base to layer-form owners, apply configs and RenderViewItem, passing the
 * owner and per-pool count straight to the base.
 */
using RoomsHost.Common.Models;
using RoomsHost.Utils.Render.Layers;

namespace RoomsHost.Utils.Render.Pool
{
    public class RenderViewPool : UserControlPoolEntity<VideoRenderLayerForm, RenderViewApplyConfig, RenderViewItem>
    {
        public RenderViewPool(VideoRenderLayerForm initOwner, int maxPersistentCount) : base(initOwner, maxPersistentCount)
        {
        }
    }
}

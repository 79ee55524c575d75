/*
 * Creates and shows a video render layer form for a device, and the returned task completes only
 * once the form has been shown.
 */
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Touch;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace RoomsHost.Utils.Render
{
    public class VideoViewLayerProvider
    {
        public static async Task<Layers.VideoRenderLayerForm> GetVideoViewLayerAsyncTask(string deviceId)
        {
            TaskCompletionSource<Layers.VideoRenderLayerForm> taskCompletionSource = new TaskCompletionSource<Layers.VideoRenderLayerForm>();
            Layers.VideoRenderLayerForm videoRenderLayer =
                new Layers.VideoRenderLayerForm(deviceId);
            // The handler is attached before Show so that the Shown event cannot be missed, and
            // TrySetResult does not throw if Shown fires again.
            videoRenderLayer.Shown += (s, e) => { taskCompletionSource.TrySetResult(videoRenderLayer); };
            videoRenderLayer.Show();
            return await taskCompletionSource.Task;
        }
    }
}

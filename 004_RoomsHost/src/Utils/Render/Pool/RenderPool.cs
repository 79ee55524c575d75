/*
 * Splits render items between two RenderViewPools on one layer form: one for full-screen items,
 * created with a count of 1, and one for every other size type, created with 25. Apply and Free
 * choose the pool from the item's SizeType. Init, Clean and the temporary-item sweep visit both
 * pools. Each call wraps the incoming LogTransInfo in a new one for its Start and End log lines.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.Layers;

namespace RoomsHost.Utils.Render.Pool
{
    public class RenderPool : RoomsBaseClass
    {

        public readonly VideoRenderLayerForm OwnerForm;
        private readonly RenderViewPool _videoFullScreenRenderPool;
        private readonly RenderViewPool _videoHalfScreenRenderPool;

        /// <summary>
        /// Volatile, so a value set on another thread is seen by the next read in
        /// ExecuteFreeTemporaryItems.
        /// </summary>
        private volatile bool _isNeedFreeTemporaryControls;
        public RenderPool(VideoRenderLayerForm videoRenderLayerForm)
        {
            OwnerForm = videoRenderLayerForm;
            _videoFullScreenRenderPool = new RenderViewPool(videoRenderLayerForm, 1);
            _videoHalfScreenRenderPool = new RenderViewPool(videoRenderLayerForm, 25);
        }
        public bool IsNeedFreeTemporaryControls { get { return _isNeedFreeTemporaryControls; } set { _isNeedFreeTemporaryControls = value; } }
        public void Init(LogTransInfo logTransInfo)
        {
            LogTransInfo currentLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", currentLogTransInfo);
            _videoFullScreenRenderPool.Init(currentLogTransInfo);
            _videoHalfScreenRenderPool.Init(currentLogTransInfo);
            LogInfo("End", currentLogTransInfo);
        }
        public void Clean(LogTransInfo logTransInfo)
        {
            LogTransInfo currentLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", currentLogTransInfo);
            _videoFullScreenRenderPool.Clean(currentLogTransInfo);
            _videoHalfScreenRenderPool.Clean(currentLogTransInfo);
            LogInfo("End", currentLogTransInfo);
        }
        public RenderViewItem? Apply(LogTransInfo logTransInfo, RenderViewApplyConfig applyConfig)
        {
            LogTransInfo currentLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", currentLogTransInfo);
            // Any size type other than FullScreen goes to the half-screen pool.
            var item = applyConfig.SizeType == RenderControlSizeType.FullScreen ? _videoFullScreenRenderPool.ApplyItem(currentLogTransInfo, applyConfig) : _videoHalfScreenRenderPool.ApplyItem(currentLogTransInfo, applyConfig);
            LogInfo("End,apply render control:" + item?.KeyWord + " ", currentLogTransInfo);
            return item;
        }
        public bool Free(LogTransInfo logTransInfo, RenderViewItem renderViewItem)
        {
            LogTransInfo currentLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", currentLogTransInfo);
            // Routing uses the config the item was applied with; a null ApplyConfig compares
            // unequal to FullScreen, so that item goes to the half-screen pool.
            var isSuccess = renderViewItem.ApplyConfig?.SizeType == RenderControlSizeType.FullScreen ? _videoFullScreenRenderPool.FreeItem(currentLogTransInfo, renderViewItem) : _videoHalfScreenRenderPool.FreeItem(currentLogTransInfo, renderViewItem);
            LogInfo("End", currentLogTransInfo);
            return isSuccess;
        }
        public void ExecuteFreeTemporaryItems(LogTransInfo logTransInfo)
        {
            // Does nothing unless the flag is set; the flag is cleared only after both pools are
            // swept, so one request leads to one sweep.
            if (!IsNeedFreeTemporaryControls)
            {
                return;
            }
            LogTransInfo currentLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", currentLogTransInfo);
            _videoFullScreenRenderPool.FreeTemporaryItems(currentLogTransInfo);
            _videoHalfScreenRenderPool.FreeTemporaryItems(currentLogTransInfo);
            IsNeedFreeTemporaryControls = false;
            LogInfo("End", currentLogTransInfo);
        }
        public void ExecuteAutoTestDisposeRenderPools(LogTransInfo logTransInfo)
        {
            LogTransInfo currentLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", currentLogTransInfo);
            // Runs the same steps as Clean on both pools.
            _videoFullScreenRenderPool.Clean(currentLogTransInfo);
            _videoHalfScreenRenderPool.Clean(currentLogTransInfo);
            LogInfo("End", currentLogTransInfo);
        }
    }
}

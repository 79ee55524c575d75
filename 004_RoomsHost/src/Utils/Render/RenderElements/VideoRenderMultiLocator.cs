/*
 * Lays out a set of video tiles, keeping one batch entry per view model keyed by its ModelId
 * string and tracking changes to the bound ViewPorts collection. An added item gets a pooled
 * render item at once, while a removed item is only marked invalid. When bounds change, tiles are
 * sorted by Index and passed to the subclass's UpdateVideosRenderLayout, which can store each
 * tile's location through UpdateBoundsValue. Execute then queues a pass after rendering that moves
 * each render control to its stored rectangle, and hides and frees invalid entries back to the
 * render pool.
 */
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Common.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.MVVM;
using RoomsHost.Utils.Render.Pool;
using RoomsHost.Utils.Render.VideoViewPorts;
using RoomsHost.ViewModels.ViewPortViewModel;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Windows;

namespace RoomsHost.Utils.Render.RenderElements
{
    /// <summary>
    /// Subclasses supply MaxVideoCount, ViewType and the per-tile layout; this base class handles
    /// the bookkeeping, pooling and deferred placement.
    /// </summary>
    public abstract class VideoRenderMultiLocator : VideoRenderLocator
    {
        /// <summary>
        /// An entry leaves this map only in UpdateRenderControl, after being marked invalid.
        /// Release frees render items but keeps the entries and their view models.
        /// </summary>
        private ConcurrentDictionary<string, RenderViewPortBatchData> videoRenderViewPortBatchDataMap = new ConcurrentDictionary<string, RenderViewPortBatchData>();
        /// <summary>
        /// OnBoundsChanged lays out nothing when the tile count is above this value.
        /// </summary>
        protected abstract int MaxVideoCount { get; }
        protected abstract ViewType ViewType { get; }

        protected VideoRenderMultiLocator() : base()
        {

        }



        /// <summary>
        /// Only written and logged by OnBoundsChanged, to show the previous and new tile counts.
        /// </summary>
        private int _currentViewPortsCount;



        #region Dependency properties
        /// <summary>
        /// The change callback moves both handlers from the old collection to the new one, so only
        /// the currently bound collection drives this locator. Assigning null just unsubscribes
        /// from the old collection.
        /// </summary>
        public static readonly DependencyProperty ViewPortsProperty =
            DependencyProperty.Register("ViewPorts", typeof(BatchObservableCollection<IViewPortViewModelBase>), typeof(VideoRenderMultiLocator),
                new FrameworkPropertyMetadata(((s, e) =>
                {
                    var obj = s as VideoRenderMultiLocator;
                    if (obj != null)
                    {
                        if (e.OldValue != null && e.OldValue is BatchObservableCollection<IViewPortViewModelBase> oldValue)
                        {
                            oldValue.CollectionChanged -= obj.ViewPorts_CollectionChanged;
                            oldValue.CollectionAllChanged -= obj.ViewPorts_CollectionAllChanged;
                        }
                        if (e.NewValue != null && e.NewValue is BatchObservableCollection<IViewPortViewModelBase> newValue)
                        {
                            newValue.CollectionChanged += obj.ViewPorts_CollectionChanged;
                            newValue.CollectionAllChanged += obj.ViewPorts_CollectionAllChanged;
                        }
                    }
                })));
        public BatchObservableCollection<IViewPortViewModelBase> ViewPorts
        {
            get { return (BatchObservableCollection<IViewPortViewModelBase>)GetValue(ViewPortsProperty); }
            set { SetValue(ViewPortsProperty, value); }
        }
        #endregion

        /// <summary>
        /// After base initialization, requests a bounds update (passing false) so the initial tiles
        /// get a layout.
        /// </summary>
        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            TriggerBoundsUpdate(logTransInfo, false);
        }
        /// <summary>
        /// Visibility changes need no work here.
        /// </summary>
        protected override void OnVisibleChanged(LogTransInfo logTransInfo, bool isVisible)
        {

        }
        /// <summary>
        /// Returns every render item to the pool and clears its reference, but keeps the entries. A
        /// later Add for the same key then takes the branch in AddVideoRenderViewPortByKey that
        /// applies a new render control.
        /// </summary>
        protected override void Release(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo("Start", transToken);
            int count = 0;
            // Layout is suspended around the batch of frees and resumed once, at the end.
            VideoViewLayer?.SuspendLayout();
            foreach (var batchData in videoRenderViewPortBatchDataMap.Values)
            {
                var viewPort = batchData.RenderViewItem;
                if (viewPort is not null)
                {
                    VideoViewLayer?.RenderPool.Free(transToken, viewPort);
                    batchData.RenderViewItem = null;
                    count++;
                }
            }
            VideoViewLayer?.ResumeLayout(true);
            LogInfo($"End,FreeViewPortViewControl Count={count}", transToken);
        }
        protected override void OnBoundsChanged(LogTransInfo logTransInfo, WinformsBounds bounds)
        {
            var transToken = new LogTransInfo(logTransInfo);
            base.OnBoundsChanged(logTransInfo, bounds);
            // Also takes this branch when ViewPorts is null, so nothing is laid out or queued.
            if (ViewPorts is not IEnumerable<IViewPortViewModelBase> viewPorts)
            {
                LogInfo("Return,viewPorts is not IViewPortViewModelBase", transToken);
                return;
            }
            // Sorting by Index gives the subclass its tiles in display order. ToArray takes a
            // snapshot, so collection changes during this pass do not affect it.
            var viewPortsEnumerable = viewPorts.OrderBy(p => p.Index).ToArray();
            int count = viewPortsEnumerable.Length;
            LogInfo($"oldCount: {_currentViewPortsCount}, newCount: {count}", transToken);
            _currentViewPortsCount = count;
            // Zero tiles or more than the subclass can place skips layout. With zero tiles the
            // deferred pass still runs so removed tiles are hidden and freed; otherwise stale
            // tiles stay as they are until a valid count arrives.
            if (count <= 0 || count > MaxVideoCount)
            {
                LogInfo($"Return,count error: {count}", transToken);
                if (count == 0)
                {
                    // For example, with 0 tiles, Execute still queues the cleanup pass. With
                    // MaxVideoCount + 1 tiles, the method returns without queuing it.
                    Execute(transToken);
                }
                return;
            }
            // ContentBounds is passed as the area the subclass divides among the sorted tiles.
            UpdateVideosRenderLayout(transToken, viewPortsEnumerable, ContentBounds);
            Execute(transToken);
            LogInfo("End", transToken);
        }
        /// <summary>
        /// Defaults to the locator itself; a subclass can supply a different panel.
        /// </summary>
        protected virtual System.Windows.Controls.Panel VideoPanel { get => this; }
        protected abstract void UpdateVideosRenderLayout(LogTransInfo logTransInfo, IViewPortViewModelBase[] viewPortsEnumerable, WinformsBounds videoArea);
        /// <summary>
        /// Raised for whole-collection changes, which get no per-item handling. A bounds update
        /// with true is forced so the layout is rebuilt from the current collection.
        /// </summary>
        private void ViewPorts_CollectionAllChanged(object sender, EventArgs e)
        {
            var transToken = new LogTransInfo();
            LogInfo($"Start", transToken);
            TriggerBoundsUpdate(transToken, true);
            LogInfo($"End", transToken);
        }
        /// <summary>
        /// Only Add and Remove are handled, and only the first item in NewItems or OldItems. Other
        /// actions such as Replace, Move and Reset are only logged.
        /// </summary>
        private void ViewPorts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var transToken = new LogTransInfo();
            LogInfo($"Start,Action={e.Action}", transToken);
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        if (e.NewItems is not null && e.NewItems[0] is IViewPortViewModelBase newIViewPortViewModelBase)
                        {
                            LogInfo($"newIViewPortViewModelBase, KeyWord={newIViewPortViewModelBase.KeyWord}, " +
                                $"DisplayName4Log={newIViewPortViewModelBase.DisplayName4Log},ModelId={newIViewPortViewModelBase.ModelId}", transToken);
                            // The key is ModelId.ToString(), the same key the Remove branch looks
                            // up.
                            var newRenderControl = AddVideoRenderViewPortByKey(transToken, newIViewPortViewModelBase.ModelId.ToString(), newIViewPortViewModelBase);
                            LogInfo("Apply Success,DisplayName4Log=" + newIViewPortViewModelBase.DisplayName4Log +
                                 ",RenderControl=" + newRenderControl?.KeyWord, transToken);
                        }
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        if (e.OldItems is not null && e.OldItems[0] is IViewPortViewModelBase oldIViewPortViewModelBase)
                        {
                            LogInfo($"oldIViewPortViewModelBase, KeyWord={oldIViewPortViewModelBase.KeyWord}, " +
                                $"DisplayName4Log={oldIViewPortViewModelBase.DisplayName4Log},ModelId={oldIViewPortViewModelBase.ModelId}", transToken);
                            // Removal is deferred: the entry stays and its render item stays
                            // visible until the next UpdateRenderControl pass hides and frees it.
                            // If the same ModelId is added again before that pass,
                            // AddVideoRenderViewPortByKey clears Invalid and reuses the render
                            // item.
                            if (videoRenderViewPortBatchDataMap.TryGetValue(oldIViewPortViewModelBase.ModelId.ToString(), out RenderViewPortBatchData existValue))
                            {
                                existValue.Invalid = true;
                                LogInfo($"Set Invalid=true,DisplayName4Log={oldIViewPortViewModelBase.DisplayName4Log}" +
                                    $",ModelId={oldIViewPortViewModelBase.ModelId}", transToken);
                            }
                        }
                        break;
                    }
            }
            LogInfo($"End", transToken);
        }
        /// <summary>
        /// Per-tile state. VideoTileLocation holds the last rectangles from UpdateBoundsValue.
        /// Invalid marks the entry for removal in the next pass. IsInitialize is set in
        /// UpdateRenderControl but not read here.
        /// </summary>
        private class RenderViewPortBatchData
        {
            public IViewPortViewModelBase ViewModel { get; set; }
            public RenderViewItem? RenderViewItem { get; set; }
            public VideoTileLocation VideoTileLocation { get; set; }
            public bool Invalid { get; set; }
            public bool IsInitialize { get; set; }
        }
        /// <summary>
        /// For an existing key, stores the new view model and clears Invalid. It then either
        /// rebinds the current render item or applies a new one if Release cleared it. For a new
        /// key, it adds an entry and applies a render control only if TryAdd succeeds. When TryAdd
        /// fails, the returned RenderViewItem is null.
        /// </summary>
        protected RenderViewItem AddVideoRenderViewPortByKey(LogTransInfo logTransInfo, string key, IViewPortViewModelBase viewModel)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start,key=" + key + "£¬DisplayName4Log=" + viewModel?.DisplayName4Log, transToken);
            if (videoRenderViewPortBatchDataMap.TryGetValue(key, out RenderViewPortBatchData existValue))
            {
                existValue.ViewModel = viewModel;
                existValue.Invalid = false;
                if (existValue.RenderViewItem is not null)
                {
                    existValue.RenderViewItem.UpdateViewModel(transToken, viewModel);
                    LogInfo("Return,use old renderControl,RenderControl=" + existValue.RenderViewItem.KeyWord, transToken);
                }
                else
                {
                    existValue.RenderViewItem = ApplyRenderControl(transToken, viewModel, false);
                    LogInfo("Return,use new renderControl,RenderControl=" + existValue.RenderViewItem.KeyWord, transToken);
                }
                return existValue.RenderViewItem;
            }
            // A new entry starts with an empty location, which it keeps until UpdateBoundsValue
            // stores one.
            var batchData = new RenderViewPortBatchData()
            {
                ViewModel = viewModel,
                VideoTileLocation = VideoTileLocation.Empty(),
                Invalid = false,
            };
            if (videoRenderViewPortBatchDataMap.TryAdd(key, batchData))
            {
                batchData.RenderViewItem = ApplyRenderControl(transToken, viewModel, false);
                LogInfo("Return,create new renderControl,RenderControl=" + batchData.RenderViewItem.KeyWord, transToken);
            }
            else
            {
                LogInfo("End,TryAdd Fail", transToken);
            }
            return batchData.RenderViewItem;
        }

        /// <summary>
        /// Unknown keys are ignored without logging. The location is stored before the null checks,
        /// so UpdateRenderControl uses it even if there is no view model or render item yet. Here
        /// the WPF view-port control gets ViewPortRect; the render control gets VideoRect later, in
        /// the deferred pass.
        /// </summary>
        protected void UpdateBoundsValue(LogTransInfo logTransInfo,string key, VideoTileLocation videoTileLocation)
        {
            var transToken = new LogTransInfo(logTransInfo);
            if (videoRenderViewPortBatchDataMap.TryGetValue(key, out RenderViewPortBatchData value))
            {
                if (value is null)
                {
                    LogInfo($"Return,batch data is null", transToken);
                    return;
                }
                WinformsBounds bounds = videoTileLocation.ViewPortRect;
                LogInfo($"Start,key={key}, Bounds={bounds}", transToken);
                value.VideoTileLocation = videoTileLocation;


                IViewPortViewModelBase viewModel = value.ViewModel;
                if (viewModel is null)
                {
                    LogInfo($"Return, viewmodel is null", transToken);
                    return;
                }

                SetBoundsValue(viewModel, videoTileLocation);

                if (value.RenderViewItem is null)
                {
                    LogInfo($"Return, render item is null", transToken);
                    return;
                }
                WpfBounds setResult = SetWpfControlBouns(transToken, value.RenderViewItem.ViewPortView, bounds);
                LogInfo($"End,Set {value.RenderViewItem.ViewPortView.KeyWord},{setResult}", transToken);
            }
        }
        /// <summary>
        /// Sends the video rectangle's size to the view model as its streaming size, and the tile
        /// size for its style. Subclasses can override this to apply other values.
        /// </summary>
        protected virtual void SetBoundsValue(IViewPortViewModelBase viewModel, VideoTileLocation videoTileLocation)
        {
            viewModel.SetVideoTileStreamingSize(videoTileLocation.VideoRect.Size);
            viewModel.UpdateVideoTileStyle(videoTileLocation.VideoTileSize);
        }
        /// <summary>
        /// UpdateRenderControl runs on the main dispatcher after rendering, not inline. Each call
        /// queues its own pass, and the count logged is the map size at queue time.
        /// </summary>
        protected virtual void Execute(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            RoomsDispatcherManager.MainDispatcher.DispatchAfterRendering(() =>
            {
                UpdateRenderControl(transToken);
            });
            LogInfo($"push to Dispather queue,Count:{videoRenderViewPortBatchDataMap.Count}", transToken);
            return;
        }
        /// <summary>
        /// The first step places every valid entry's render control and collects invalid keys. The
        /// second step removes those keys and frees their render items. Removal is kept out of the
        /// first loop, which enumerates the map. An invalid entry whose render item is null is
        /// skipped in the first step, so it stays in the map.
        /// </summary>
        private void UpdateRenderControl(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);
            LogInfo($"Start,Now Count:{videoRenderViewPortBatchDataMap.Count}", transToken);
            VideoViewLayer?.SuspendLayout();
            List<string> invalidKey = new();
            int count = 0;
            foreach (var data in videoRenderViewPortBatchDataMap)
            {
                var key = data.Key;
                var value = data.Value;
                if (value is null)
                {
                    LogInfo("continue,key=" + key + ",viewport value is null", transToken);
                    continue;
                }
                var renderControl = value.RenderViewItem?.RenderControl;
                if (renderControl is null)
                {
                    LogInfo("continue,key=" + key + ",renderControl is null", transToken);
                    continue;
                }
                if (value.Invalid)
                {
                    // An invalid control is hidden before being freed, so it does not stay on
                    // screen at its old bounds.
                    renderControl.HideSelf();
                    invalidKey.Add(data.Key);
                    LogInfo("Invalid,key=" + key + ",hide renderControl", transToken);
                    continue;
                }
                if (VideoViewLayer is not null)
                {
                    if (!value.IsInitialize)
                    {
                        value.IsInitialize = true;
                    }
                    int valueBorderRadius = (int)(value.VideoTileLocation.VideoTileSize.VideoTileConfig.BorderRadius * DpiValue);
                    valueBorderRadius = 0;
                    // The render control is placed at the stored VideoRect with a corner radius of
                    // 0.
                    VideoViewLayer.SetRenderControlBounds(transToken, renderControl, value.VideoTileLocation.VideoRect.ToRectangle(), valueBorderRadius);
                    LogInfo($"renderControl={renderControl.KeyWord}," +
                        $"{value.VideoTileLocation.VideoRect}", transToken);
                    count++;
                }
            }
            LogInfo($"Step 1,Set {count} RenderControl Bounds", transToken);
            count = 0;
            foreach (var key in invalidKey)
            {
                // TryRemove only frees an item it actually removed, so the same render item is not
                // freed twice.
                if (!string.IsNullOrEmpty(key) && videoRenderViewPortBatchDataMap.TryRemove(key, out var value))
                {
                    if (value is null)
                    {
                        LogInfo("continue,invalidKey=" + key + ",batch data is null", transToken);
                        continue;
                    }
                    LogInfo($"invalidKey:{key},Remove:{value.ViewModel?.DisplayName4Log}" +
                        $",RenderControl={value.RenderViewItem?.KeyWord}", transToken);
                    VideoViewLayer?.RenderPool.Free(transToken, value.RenderViewItem);
                    count++;
                }
            }
            LogInfo($"Step 2,Free {count} RenderControl", transToken);

            // Matches the SuspendLayout at the start of the pass, so placements and frees apply as
            // one layout update.
            VideoViewLayer?.ResumeLayout(true);
            LogInfo($"End,Now Count:{videoRenderViewPortBatchDataMap.Count}", transToken);
        }
    }
}

/*
 * Hosts the annotation drawing surface and redraws the view model's DrawingLayers. The view
 * model's VisualInvalidated event asks the canvas to repaint. On each render every layer draws,
 * and items the layers report as invalidated are removed from the view model and the layers. If
 * any items are still invalidating, a Render-priority dispatcher operation schedules one more
 * repaint, so redrawing repeats until nothing is invalidating. Canvas resizes trigger Relayout,
 * and unload and cleanup purge stale tags and abort the pending repaint.
 */
using RoomsHost.Common.Helpers;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace RoomsHost.UserControls.Annotations
{
    public partial class AnnotationsView : RoomsViewLifecycle<AnnotationsViewModel>
    {
        /// <summary>
        /// Tracks a single pending repaint operation: Start replaces it and Stop aborts it.
        /// </summary>
        private readonly InvalidationTimer _invalidationHandler;

        public AnnotationsView()
        {
            _invalidationHandler = new InvalidationTimer(Dispatcher);
            _invalidationHandler.Tick += OnInvalidationHandler;

            InitializeComponent();
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);

            this.LogInfo("Start, LoadedModel", logTransInfo);
            if (ViewModel.LoadedModel(logTransInfo))
            {
                ViewModel.Relayout(logTransInfo);
            }
            this.LogInfo("End, LoadedModel", logTransInfo);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            ViewModel.VisualInvalidated += AnnotationsViewModel_VisualInvalidated;

            // These subscriptions are undone one for one in OnClean, so adding a handler here
            // needs a matching removal there.
            AnnotationsCanvas.OnDraw += AnnotationsCanvas_OnDraw;
            AnnotationsCanvas.Unloaded += AnnotationsCanvas_Unloaded;
            AnnotationsCanvas.SizeChanged += AnnotationsCanvas_SizeChanged;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            ViewModel.VisualInvalidated -= AnnotationsViewModel_VisualInvalidated;

            AnnotationsCanvas.OnDraw -= AnnotationsCanvas_OnDraw;
            AnnotationsCanvas.Unloaded -= AnnotationsCanvas_Unloaded;
            AnnotationsCanvas.SizeChanged -= AnnotationsCanvas_SizeChanged;

            if (ViewModel == null)
            {
                return;
            }
            // ClearAll
            var layers = ViewModel.DrawingLayers;
            // Cleanup purges items still in the invalidating state, not the already invalidated
            // ones, from both the view model and every layer.
            var invalidated = layers
                .SelectMany(it =>
                {
                    return it.Invalidating(logTransInfo);
                });

            if (invalidated.Any())
            {
                var invalidatedList = invalidated.ToList();
                // viewmodel删除无效的数据（防止复用时danger数据未删除又重刷）
                ViewModel.RemoveTags(invalidatedList, logTransInfo);

                // 对应的 Drawing.Tag 数据删除
                foreach (var layer in layers)
                {
                    layer.RemoveByTags(invalidated);
                }
            }

            // Any repaint queued by the last render is aborted, so Tick cannot fire on a cleaned
            // view.
            _invalidationHandler.Stop();

            base.OnClean(logTransInfo);
        }

        private void AnnotationsViewModel_VisualInvalidated(object? sender, LogTransInfo e)
        {
            AnnotationsCanvas.InvalidateVisual(e);
        }

        private void AnnotationsCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A new LogTransInfo is created because SizeChangedEventArgs carries none.
            ViewModel?.Relayout(new LogTransInfo());
        }

        private void AnnotationsCanvas_Unloaded(object sender, RoutedEventArgs e)
        {
            LogTransInfo transToken = new();

            if (ViewModel == null)
            {
                this.LogWarn("[AnnotationMessage] ViewModel is null", transToken);
                return;
            }

            // ClearAll
            var layers = ViewModel.DrawingLayers;
            // Unlike OnClean, unload drops only already-invalidated tags, and only from the
            // layers; the view model keeps its copies.
            var invalidated = layers
                .SelectMany(it => it.Invalidated(transToken));

            if (invalidated.Any())
            {
                // 对应的 Drawing.Tag 数据删除
                foreach (var layer in layers)
                {
                    layer.RemoveByTags(invalidated);
                }
            }

            _invalidationHandler.Stop();
        }

        private void AnnotationsCanvas_OnDraw(object? sender, DrawingContext drawingContext)
        {
            LogTransInfo transToken = new();

            if (ViewModel == null)
            {
                this.LogWarn("[AnnotationMessage] ViewModel is null", transToken);
                return;
            }

            var layers = ViewModel.DrawingLayers;
            // One UTC millisecond timestamp is taken per pass and shared by all layers, so every
            // layer draws against the same instant.
            var newTimestamp = DateTimeUtil.GetUtcTimeStampMilliseconds();

            // ContentView's rendered size is passed as the render size, and the canvas's own
            // rendered size as the drawing limit.
            var renderSize = ContentView.RenderSize;
            var drawingMaxSize = AnnotationsCanvas.RenderSize;

            // 重绘 layer
            foreach (var layer in layers)
            {
                layer.Draw(drawingContext, newTimestamp, renderSize, drawingMaxSize, transToken);
            }

            // SelectMany is deferred, so each Count, Any and foreach below calls Invalidated on
            // every layer again.
            var invalidated = layers
                .SelectMany(it => it.Invalidated(transToken));

            this.LogDebug($"[AnnotationMessage] invalidated.Count: {invalidated.Count()}, canvas size:{drawingMaxSize}", transToken);

            if (invalidated.Any())
            {
                var invalidatedList = invalidated.ToList();
                // The view model update is queued at Send priority instead of running inside
                // OnRender, while the layers drop the same tags right away.
                Dispatcher.InvokeAsync(() =>
                {
                    // viewmodel删除无效的数据（防止复用时danger数据未删除又重刷）
                    ViewModel.RemoveTags(invalidatedList, transToken);
                }, DispatcherPriority.Send);

                // 对应的 Drawing.Tag 数据删除
                foreach (var layer in layers)
                {
                    layer.RemoveByTags(invalidated);
                }
            }

            // The previous pending repaint is cancelled before deciding afresh whether another
            // pass is needed.
            _invalidationHandler.Stop();

            var invalidating = layers
                .SelectMany(it => it.Invalidating(transToken));

            if (!Global.IsReleaseMode)
            {
                this.LogDebug($"[AnnotationMessage] invalidating.Count: {invalidating.Count()}", transToken);
            }

            // While any layer still reports invalidating items, a follow-up repaint is queued, so
            // rendering keeps cycling until this set is empty.
            if (invalidating.Any())
            {
                _invalidationHandler.Start();
            }
        }

        private void OnInvalidationHandler(object sender, EventArgs e)
        {
            _invalidationHandler.Stop();
            // This calls the parameterless UIElement overload, so timer-driven repaints skip the
            // logged wrapper.
            AnnotationsCanvas.InvalidateVisual();
        }

        public void UpdateStreamSize(uint width, uint height)
        {
            // Sizing the canvas to the stream's pixel dimensions changes its rendered size, which
            // raises SizeChanged and so runs Relayout.
            AnnotationsCanvas.Width = width;
            AnnotationsCanvas.Height = height;
        }

        /// <summary>
        /// Wraps one dispatcher operation: Start aborts any pending one and posts Excute at Render
        /// priority, and Excute raises Tick once.
        /// </summary>
        private class InvalidationTimer(Dispatcher dispatcher)
        {
            private readonly Dispatcher _dispatcher = dispatcher;

            private DispatcherOperation? _dispatcherOperation;

            public event EventHandler? Tick;

            public void Start()
            {
                CancelAll();
                _dispatcherOperation = _dispatcher.InvokeAsync(Excute, DispatcherPriority.Render);
            }

            public void Stop()
            {
                CancelAll();
            }

            private void CancelAll()
            {
                _dispatcherOperation?.Abort();
            }

            private void Excute()
            {
                Tick?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

/*
 * Code-behind for a meeting thumbnail tile that links a ThumbnailViewModel, its viewport view
 * model and the thumbnailRender element. Setting a ThumbnailViewModel as DataContext cleans the
 * previous one, then binds and starts the new one. On first load the current view model is
 * initialised, bound to DeviceId and started. A change of the inner viewport view model moves the
 * video-state subscription to the new viewport and seeds its streaming size. Render and size
 * events flow back into the viewport and the renderer, and a feature flag picks which of two tile
 * indicators is shown. OnClean detaches every subscription made here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RoomsHost.ViewModels.ViewPortViewModel;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using RoomsHost.Views.Bases;
using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.Views.Meeting
{
    /// <summary>
    /// Interaction logic for Thumbnail.xaml
    /// </summary>
    public partial class Thumbnail : RoomsUserControlLifecycle
    {
        /// <summary>
        /// Assigned only in OnDataContextChanged, and only when the new DataContext is a
        /// ThumbnailViewModel; it keeps its last value when the DataContext becomes null.
        /// </summary>
        public ThumbnailViewModel ViewModel { get; private set; }

        /// <summary>
        /// Both subscriptions made here are undone in OnClean. Each is skipped when thumbnailRender
        /// or ViewPortContainer is null.
        /// </summary>
        public Thumbnail()
        {
            InitializeComponent();
            RegisterVideoRendered();
            if (ViewPortContainer != null)
                ViewPortContainer.SizeChanged += VideoView_SizeChanged;
        }

        /// <summary>
        /// Forwards to the renderer under a derived LogTransInfo; it does nothing when
        /// thumbnailRender is null.
        /// </summary>
        public void RemoveThumbnailRenderD3DImage(LogTransInfo logTransInfo)
        {
            var localTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", localTransInfo);
            thumbnailRender?.RemoveThumbnailRenderD3DImage(localTransInfo);
            LogInfo("End", localTransInfo);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,NewValue is {e.NewValue?.GetType().Name ?? "Null"},OldValue is {e.OldValue?.GetType().Name ?? "Null"}", logTransInfo);
            var newViewModel = e.NewValue as ThumbnailViewModel;
            var oldViewModel = e.OldValue as ThumbnailViewModel;
            // Cleans the old view model unless the same instance is set again. Old A and new B
            // cleans A; old A and new null cleans A; old A and new A leaves A running.
            if (newViewModel == null || oldViewModel != newViewModel)
            {
                oldViewModel?.Clean(logTransInfo);
            }
            if (newViewModel != null)
            {
                ViewModel = newViewModel;
                // Binds before InitAndStart, so the view model already has the device id when it
                // starts.
                ViewModel.BindDisplayInfo(logTransInfo, DeviceId);
                LogInfo($"ViewModel:{ViewModel.GetHashCode()}", logTransInfo);
                newViewModel.InitAndStart(logTransInfo);
                UpdateTileIndicatorVisibility();
                LogInfo("InitAndStart done", logTransInfo);
            }
            else
            {
                // Without a view model, neither indicator is kept.
                CollapseTileIndicators();
            }
            LogInfo("End", logTransInfo);
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);
            // OnDataContextChanged is the only place that sets ViewModel, so this load path runs
            // only after a ThumbnailViewModel has arrived as DataContext.
            if (ViewModel == null)
            {
                LogInfo("ViewModel is null", logTransInfo);
                // In WPF, DataContext must be set!!!
                return;
            }
            // Init runs before BindDisplayInfo and Start here. A DataContext change binds first;
            // Init only subscribes to events, so both orders bind the same.
            ViewModel.Init(logTransInfo);
            // A null or empty DeviceId skips binding, leaving whatever OnDataContextChanged or
            // OnBindDisplayInfo already bound.
            if (!string.IsNullOrEmpty(DeviceId))
            {
                ViewModel.BindDisplayInfo(logTransInfo, DeviceId);
            }
            ViewModel.Start(logTransInfo);
            UpdateTileIndicatorVisibility();
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            // Attached here, so DataContext changes raised before OnInitialize never reach
            // OnDataContextChanged; they are picked up only through OnViewFirstLoaded.
            DataContextChanged += OnDataContextChanged;
            thumbnailRender?.Initialize(logTransInfo);
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // With no view model yet, the device id is not stored here. The next DataContext
            // change binds DeviceId itself.
            ViewModel?.BindDisplayInfo(logTransInfo, deviceId);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Detached first, so a DataContext change during cleanup cannot bind and start another
            // view model.
            DataContextChanged -= OnDataContextChanged;
            thumbnailRender?.Clean(logTransInfo);
            UnregisterVideoRendered();
            if (ViewPortContainer != null)
                ViewPortContainer.SizeChanged -= VideoView_SizeChanged;
            ViewModel?.Clean(logTransInfo);
            // Indicator children are dropped, so a later UpdateTileIndicatorVisibility recreates
            // them.
            CollapseTileIndicators();
            base.OnClean(logTransInfo);
        }

        private void Border_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            var oldViewPortViewModel = e.OldValue as ViewPortViewModelBase;
            if (oldViewPortViewModel != null)
            {
                // Unsubscribes before Clean, so events from the old viewport no longer change this
                // tile's video state.
                oldViewPortViewModel.ViewPortHasVideoManager.OnVideoStateChanged -= ViewPortViewModel_OnHasVideoChanged;
                oldViewPortViewModel.Clean(logTransInfo);
                // Resets the renderer to no video, so an old viewport's state cannot remain on
                // screen.
                SetVideoState(logTransInfo, false);
                LogInfo("Clean oldViewPortViewModel done", logTransInfo);
            }
            var newViewPortViewModel = e.NewValue as ViewPortViewModelBase;
            if (newViewPortViewModel != null)
            {
                // The renderer starts without video until the new viewport's manager raises
                // OnVideoStateChanged.
                SetVideoState(logTransInfo, false);
                newViewPortViewModel.ViewPortHasVideoManager.OnVideoStateChanged += ViewPortViewModel_OnHasVideoChanged;
                newViewPortViewModel.InitAndStart(logTransInfo);
                // Seeds the streaming size from the container's current size, since
                // VideoView_SizeChanged fires only on later size changes.
                newViewPortViewModel.SetVideoTileStreamingSize(new Common.Models.BoundsSize(ViewPortContainer.ActualWidth, ViewPortContainer.ActualHeight));
                LogInfo("Init newViewPortViewModel done", logTransInfo);
            }
            LogInfo("End", logTransInfo);
        }

        private void ViewPortViewModel_OnHasVideoChanged(object sender, Common.Models.TransEntity<bool> e)
        {
            // The log context is derived from the event, so entries trace back to the code that
            // raised the change.
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Start,HasVideo={e.Data}", logTransInfo);
            SetVideoState(logTransInfo, e.Data);
            LogInfo("End", logTransInfo);
        }

        private void VideoView_OnVideoRendered(object sender, bool isHardwareDecoder)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,isHardwareDecoder:{isHardwareDecoder}", logTransInfo);
            // A render event with no view model or no viewport is only logged. Otherwise the
            // decoder flag is stored before the manager is told a frame was rendered.
            var viewPort = ViewModel?.ViewPort;
            if (viewPort != null)
            {
                viewPort.IsHardwareDecoder = isHardwareDecoder;
                viewPort.ViewPortHasVideoManager.OnVideoRendered(logTransInfo);
            }
            LogInfo($"End,isHardwareDecoder:{isHardwareDecoder}", logTransInfo);
        }

        private void VideoView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            LogInfo($"VideoView_SizeChanged: {e.NewSize.Width}x{e.NewSize.Height}");
            // The container size sets the streaming size requested for the viewport's video.
            // ParticipantView_SizeChanged, by contrast, sends its size to the renderer.
            ViewModel?.ViewPort?.SetVideoTileStreamingSize(new Common.Models.BoundsSize(e.NewSize.Width, e.NewSize.Height));
            LogInfo($"VideoView_SizeChanged done");
        }

        private void ParticipantView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The new size goes to thumbnailRender rather than the viewport.
            SetSizeChanged(e.NewSize.Width, e.NewSize.Height);
        }

        private void RegisterVideoRendered()
        {
            LogInfo($"RegisterVideoRendered, thumbnailRender:{thumbnailRender?.GetHashCode()}");
            if (thumbnailRender != null)
            {
                thumbnailRender.OnVideoRendered += VideoView_OnVideoRendered;
            }
            LogInfo($"RegisterVideoRendered done");
        }

        private void UnregisterVideoRendered()
        {
            LogInfo($"UnregisterVideoRendered, thumbnailRender:{thumbnailRender?.GetHashCode()}");
            if (thumbnailRender != null)
            {
                thumbnailRender.OnVideoRendered -= VideoView_OnVideoRendered;
            }
            LogInfo($"UnregisterVideoRendered done");
        }

        private void SetSizeChanged(double width, double height)
        {
            LogInfo($"SetSizeChanged: {width}x{height}");
            thumbnailRender?.SetSizeChanged(width, height);
            LogInfo($"SetSizeChanged: {width}x{height} done");
        }

        /// <summary>
        /// Only logging uses the derived LogTransInfo; the renderer receives the caller's.
        /// </summary>
        private void SetVideoState(LogTransInfo logTransInfo, bool hasVideo)
        {
            var localTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,hasVideo={hasVideo}", localTransInfo);
            thumbnailRender?.SetVideoState(logTransInfo, hasVideo);
            LogInfo($"End,hasVideo={hasVideo}", localTransInfo);
        }

        private void UpdateTileIndicatorVisibility()
        {
            // The flag is read on every call, so a flag change applies from the next load or
            // DataContext change. With the flag true, the V2 indicator is created if absent, the
            // legacy child is removed and only the V2 holder is visible.
            var useV2 = Common.Services.CommonServiceCenter.RoomsFeatureFlagService.IsEnableAudioStateImprovement.Value;
            LogInfo($"UpdateTileIndicatorVisibility,Start,IsAudioStateImprovementEnabled={useV2},V2Child={GetIndicatorChildLogInfo(IndicatorV2Holder.Child)},LegacyChild={GetIndicatorChildLogInfo(IndicatorHolder.Child)}");
            if (useV2)
            {
                EnsureTileIndicatorV2();
                // Removing the other child means only one indicator instance exists at a time.
                // Switching back creates a fresh one through EnsureTileIndicator.
                IndicatorHolder.Child = null;
                IndicatorV2Holder.Visibility = Visibility.Visible;
                IndicatorHolder.Visibility = Visibility.Collapsed;
                LogInfo($"UpdateTileIndicatorVisibility,UseV2,End,V2Visibility={IndicatorV2Holder.Visibility},LegacyVisibility={IndicatorHolder.Visibility},V2Child={GetIndicatorChildLogInfo(IndicatorV2Holder.Child)},LegacyChild={GetIndicatorChildLogInfo(IndicatorHolder.Child)}");
                return;
            }

            // Legacy path: it mirrors the V2 branch, with the holders swapped.
            EnsureTileIndicator();
            IndicatorV2Holder.Child = null;
            IndicatorV2Holder.Visibility = Visibility.Collapsed;
            IndicatorHolder.Visibility = Visibility.Visible;
            LogInfo($"UpdateTileIndicatorVisibility,UseLegacy,End,V2Visibility={IndicatorV2Holder.Visibility},LegacyVisibility={IndicatorHolder.Visibility},V2Child={GetIndicatorChildLogInfo(IndicatorV2Holder.Child)},LegacyChild={GetIndicatorChildLogInfo(IndicatorHolder.Child)}");
        }

        private void CollapseTileIndicators()
        {
            LogInfo($"CollapseTileIndicators,Start,V2Child={GetIndicatorChildLogInfo(IndicatorV2Holder.Child)},LegacyChild={GetIndicatorChildLogInfo(IndicatorHolder.Child)}");
            // Children are removed as well as hidden, so any later UpdateTileIndicatorVisibility
            // builds a new indicator.
            IndicatorV2Holder.Child = null;
            IndicatorHolder.Child = null;
            IndicatorV2Holder.Visibility = Visibility.Collapsed;
            IndicatorHolder.Visibility = Visibility.Collapsed;
            LogInfo($"CollapseTileIndicators,End,V2Visibility={IndicatorV2Holder.Visibility},LegacyVisibility={IndicatorHolder.Visibility},V2Child={GetIndicatorChildLogInfo(IndicatorV2Holder.Child)},LegacyChild={GetIndicatorChildLogInfo(IndicatorHolder.Child)}");
        }

        private void EnsureTileIndicatorV2()
        {
            // Returning early keeps repeated calls from replacing an indicator that already
            // exists.
            if (IndicatorV2Holder.Child != null)
            {
                LogInfo($"EnsureTileIndicatorV2,ReturnExisting,Child={GetIndicatorChildLogInfo(IndicatorV2Holder.Child)}");
                return;
            }

            // Stretch lets the V2 indicator span the holder's width. The legacy indicator below
            // keeps its default alignment.
            IndicatorV2Holder.Child = new UserControls.TileIndicatorV2
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                AutomationIdPrefix = "Tbn"
            };
            LogInfo($"EnsureTileIndicatorV2,Created,ViewName={ViewModel?.ViewName},Position={ViewModel?.Position},IsVisible={ViewModel?.IsVisible},Child={GetIndicatorChildLogInfo(IndicatorV2Holder.Child)}");
        }

        private void EnsureTileIndicator()
        {
            if (IndicatorHolder.Child != null)
            {
                LogInfo($"EnsureTileIndicator,ReturnExisting,Child={GetIndicatorChildLogInfo(IndicatorHolder.Child)}");
                return;
            }
            // Created lazily with the same automation id prefix as the V2 indicator.
            IndicatorHolder.Child = new UserControls.TileIndicator
            {
                AutomationIdPrefix = "Tbn"
            };
            LogInfo($"EnsureTileIndicator,Created,Child={GetIndicatorChildLogInfo(IndicatorHolder.Child)}");
        }

        private static string GetIndicatorChildLogInfo(UIElement child)
        {
            // Formats a child as type name and hash code, for example "TileIndicator:1234", or
            // "null" when the holder is empty. This lets logs tell separate instances apart.
            return child != null ? $"{child.GetType().Name}:{child.GetHashCode()}" : "null";
        }
    }
}

/*
 * Shows a SIP video thumbnail as either the local self view or the remote view, chosen by the
 * constructor flag. During construction the locator element is tagged with the matching view type,
 * and the SIP meeting service is asked for a thumbnail view model. That view model is wrapped in a
 * local or remote wrapper, which becomes the DataContext. The lifecycle overrides forward to that
 * wrapper: subscribe on initialize, start after the locator is set up on first load, bind a device
 * id, and unsubscribe before cleaning. The wrapper's position and size events are applied to the
 * locator's location entity.
 */
using DranoNex;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Service;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using RoomsHost.ViewModels.Sip;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.Sip
{
    /// <summary>
    /// Interaction logic for SipThumbnail.xaml
    /// </summary>
    public partial class SipThumbnail : RoomsUserControlLifecycle
    {
        /// <summary>
        /// Assigned only in InitSource during construction; the lifecycle overrides use it without
        /// null checks.
        /// </summary>
        private BaseSipThumbnailViewModel _sipThumbnailViewModel;

        public readonly bool IsLocalThumbnail;

        /// <summary>
        /// Read-only alias so code outside the control can reach the locator element declared in
        /// the markup.
        /// </summary>
        public VideoRenderThumbnailLocator ThumbnailLocator => SipThumbnailLocator;

        public SipThumbnail(bool isLocalThumbnail)
        {
            IsLocalThumbnail = isLocalThumbnail;
            InitializeComponent();
            // Must follow InitializeComponent, because InitSource writes to SipThumbnailLocator,
            // which exists only once the markup is loaded.
            InitSource();
        }

        private void InitSource()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start,IsLocalThumbnail={IsLocalThumbnail}", logTransInfo);

            // For example, true gives SelfThumbnail and false gives RemoteThumbnail.
            var viewType = IsLocalThumbnail ? ViewType.SelfThumbnail : ViewType.RemoteThumbnail;
            SipThumbnailLocator.ViewName = viewType;
            LogInfo($"Set {SipThumbnailLocator.KeyWord} ViewName = {viewType}", logTransInfo);

            // Both branches wrap the same service-created view model; the flag only selects the
            // wrapper type.
            IThumbnailViewModel thumbnailViewModel = ServiceCenter.SipMeetingService.CreateThumbnail(logTransInfo);
            if (IsLocalThumbnail)
            {
                _sipThumbnailViewModel = new LocalSipThumbnailViewModel(thumbnailViewModel);
            }
            else
            {
                _sipThumbnailViewModel = new RemoteSipThumbnailViewModel(thumbnailViewModel);
            }
            DataContext = _sipThumbnailViewModel;
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// 更新自己视频窗口的可见性
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="logTransInfo"></param>
        public void UpdateVisible(LogTransInfo logTransInfo, bool isShow)
        {
            LogTransInfo newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start,isShow={isShow}", logTransInfo);

            // Reads the view model back through DataContext rather than the field, so if
            // DataContext was replaced the call is skipped and only logged.
            if (DataContext is BaseSipThumbnailViewModel viewModel)
            {
                viewModel.UpdateVisible(logTransInfo, isShow);
                LogInfo($"End,isVisible={viewModel.IsVisible}", newLogTransInfo);
            }
            else
            {
                LogInfo($"DataContext is not BaseSipThumbnailViewModel,DataContext={DataContext?.GetType().Name ?? "null"}", newLogTransInfo);
            }
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            // Paired with the removals in OnClean; without them the view model would keep invoking
            // this control after cleanup.
            _sipThumbnailViewModel.OnPositionUpdated += OnThumbnailPositionUpdated;
            _sipThumbnailViewModel.OnSizeUpdated += OnThumbnailSizeUpdated;
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);
            // Runs on the first load only; the locator is initialized before the view model is
            // started.
            SipThumbnailLocator.Initialize(logTransInfo);
            _sipThumbnailViewModel.InitAndStart(logTransInfo);
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            _sipThumbnailViewModel.BindDisplayInfo(logTransInfo, deviceId);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Handlers are detached before Clean, so events raised during the view model's cleanup
            // do not reach this control.
            _sipThumbnailViewModel.OnPositionUpdated -= OnThumbnailPositionUpdated;
            _sipThumbnailViewModel.OnSizeUpdated -= OnThumbnailSizeUpdated;
            _sipThumbnailViewModel.Clean(logTransInfo);
            base.OnClean(logTransInfo);
        }

        private void OnThumbnailPositionUpdated(object? sender, TransEntity<ThumbnailPosition> e)
        {
            // The handler's log context is built from the one carried by the event, so these lines
            // are tied to the call that raised it.
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            var thumbnailPosition = e.Data;
            LogInfo($"Start,ThumbnailPosition={thumbnailPosition}", logTransInfo);
            SipThumbnailLocator.ThumbnailLocationEntity.UpdatePosition(logTransInfo, thumbnailPosition);
            LogInfo("End", logTransInfo);
        }

        private void OnThumbnailSizeUpdated(object? sender, TransEntity<EIconSize> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            var iconSize = e.Data;
            LogInfo($"Start,iconSize={iconSize}", logTransInfo);
            SipThumbnailLocator.ThumbnailLocationEntity.UpdateSize(logTransInfo, iconSize);
            LogInfo("End", logTransInfo);
        }
    }
}

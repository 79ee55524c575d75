/*
 * Self-view SIP thumbnail that follows a UI thumbnail controller. It subscribes to the
 * controller's visibility, position and size events during init and removes those subscriptions
 * during cleanup. At start it copies the controller's current values once, and the base class
 * turns them into a thumbnail position. Showing on a display also depends on the SIP meeting
 * service's self-view setting for the bound device.
 */
using DranoNex;
using static Render.Core.TraceTag;
using DranoNex.ViewModels;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;

namespace RoomsHost.ViewModels.Sip
{
    public class LocalSipThumbnailViewModel :BaseSipThumbnailViewModel
    {
        public LocalSipThumbnailViewModel(IThumbnailViewModel thumbnailViewModelSource) : base(thumbnailViewModelSource)
        {
        }

        public override ViewType ViewName => ViewType.SipSelf;

        public override ESipVideoViewType SipVideoViewType => ESipVideoViewType.SelfViewSip;


        #region 缩略窗口更新机制 - IThumbnailViewModel的回调
        /// <summary>
        /// Subscriptions are added here and removed in OnClean; values that change before start are
        /// picked up by the initial pull in OnStarted.
        /// </summary>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            ViewModelController.OnIsVisibleUpdated += OnThumbnailIsVisibleUpdated;
            ViewModelController.OnPosition += OnThumbnailPositionUpdated;
            ViewModelController.OnSize += OnThumbnailSizeUpdated;
        }

        /// <summary>
        /// Visibility is applied before position, and each of the two recalculates the position, so
        /// start raises OnPositionUpdated twice. For example, with visibility false and TopLeft,
        /// both events carry Hide.
        /// </summary>
        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);
            UpdateIsVisible(logTransInfo, ViewModelController.getIsVisible());
            UpdatePosition(logTransInfo, ViewModelController.getPosition());
            UpdateSize(logTransInfo, ViewModelController.getSize());
        }

        /// <summary>
        /// Handlers are detached before the base cleanup releases the view port and the SIP entity,
        /// so a late controller event cannot reach a cleaned model.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            ViewModelController.OnIsVisibleUpdated -= OnThumbnailIsVisibleUpdated;
            ViewModelController.OnPosition -= OnThumbnailPositionUpdated;
            ViewModelController.OnSize -= OnThumbnailSizeUpdated;
            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// Controller callbacks carry no logging context, so each handler starts a fresh one.
        /// </summary>
        private void OnThumbnailIsVisibleUpdated(bool isVisible)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"{nameof(Start)},IsVisible={isVisible}", logTransInfo);
            {
                UpdateIsVisible(logTransInfo, isVisible);
            }
            LogInfo($"{nameof(End)}", logTransInfo);
        }

        private void OnThumbnailPositionUpdated(EIconPosition position)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"{nameof(Start)},IconPosition={position}", logTransInfo);
            {
                UpdatePosition(logTransInfo, position);
            }
            LogInfo($"{nameof(End)}", logTransInfo);
        }

        private void OnThumbnailSizeUpdated(EIconSize size)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"{nameof(Start)},IconSize={size}", logTransInfo);
            {
                UpdateSize(logTransInfo, size);
            }
            LogInfo($"{nameof(End)}", logTransInfo);
        }
        #endregion

        #region 缩略窗口显示相关
        /// <summary>
        /// Delegates to the meeting service's self-view setting for the currently bound DeviceId.
        /// </summary>
        protected override bool GetSupportThumbnailVisibleByDisplay(LogTransInfo logTransInfo, string displayId)
        {
            return SipMeetingService.GetSelfViewThumbnailVisibleByDisplay(logTransInfo, DeviceId);
        }
        #endregion

    }
}

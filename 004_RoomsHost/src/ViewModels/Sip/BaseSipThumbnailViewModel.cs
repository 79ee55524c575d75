/*
 * Drives a small SIP video thumbnail, such as the local self view. Construction asks the SIP
 * meeting service for a view port entity and wraps it in a thumbnail view port model. Later,
 * visibility and corner changes both go through one calculation that turns them into a single
 * thumbnail position. That calculation also lets the subclass veto display on the current screen,
 * then raises OnPositionUpdated. Size changes are stored and raised separately. Cleanup releases
 * the view port model first and the service-side entity second.
 */
using DranoNex;
using static Render.Core.TraceTag;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Models;
using RoomsHost.Service;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.ViewPortViewModel;

namespace RoomsHost.ViewModels.Sip
{
    /// <summary>
    /// Subclasses supply the view type, view name and the per-display visibility check; everything
    /// else about position, size and lifetime is handled here.
    /// </summary>
    public abstract class BaseSipThumbnailViewModel : ViewModelBase<Common.UIControllers.UIThumbnailViewModel, IThumbnailViewModel>, IVideoCellBoundsHandler
    {
        private SipThumbnailViewPortViewModel _viewPort;

        #region Service
        public SipMeetingService SipMeetingService => ServiceCenter.SipMeetingService;
        #endregion
        /// <summary>
        /// Read from the base constructor through CreateSipVideoViewType, so overrides must not
        /// depend on state set in the subclass constructor.
        /// </summary>
        public abstract ESipVideoViewType SipVideoViewType { get; }
        public abstract RoomsHost.Utils.Render.RenderElements.ViewType ViewName { get; }
        /// <summary>
        /// Created by SipMeetingService in the constructor and handed back to the same service in
        /// OnClean; null after cleanup.
        /// </summary>
        public SipViewPortEntity SipViewPortEntity { get; private set; }
        /// <summary>
        /// Raised on every recalculation, including when the result is unchanged, so listeners can
        /// see repeated positions.
        /// </summary>
        public event EventHandler<TransEntity<ThumbnailPosition>> OnPositionUpdated;
        public event EventHandler<TransEntity<EIconSize>> OnSizeUpdated;
        public bool IsVisible { get; private set; } = true;
        public EIconPosition IconPosition { get; private set; } = EIconPosition.BottomRight;
        /// <summary>
        /// Holds BottomRight only until the first recalculation; after that it mirrors IsVisible,
        /// IconPosition and the display check.
        /// </summary>
        public ThumbnailPosition CurrentThumbnailPosition { get; private set; } = Common.Enums.ThumbnailPosition.BottomRight;
        /// <summary>
        /// Keeps the enum's default value until UpdateSize is first called.
        /// </summary>
        public EIconSize IconSize { get; private set; }
        public SipThumbnailViewPortViewModel ViewPort
        {
            get => _viewPort; private set
            {
                _viewPort = value;
                OnPropertyChanged(nameof(ViewPort));
            }
        }
        /// <summary>
        /// The view port exists as soon as construction returns, before any init or start callback
        /// runs.
        /// </summary>
        public BaseSipThumbnailViewModel(IThumbnailViewModel thumbnailViewModelSource) : base(
            thumbnailViewModelSource)
        {
            LogTransInfo logTrans = new LogTransInfo();
            LogInfo("Start", logTrans);
            {
                CreateSipVideoViewType(logTrans);
            }
            LogInfo("End", logTrans);
        }

        /// <summary>
        /// Public entry point for visibility; it forwards to UpdateIsVisible, so the thumbnail
        /// position is recalculated and OnPositionUpdated fires.
        /// </summary>
        public void UpdateVisible(LogTransInfo logTransInfo, bool isShow)
        {
            LogTransInfo logTrans = new LogTransInfo(logTransInfo);
            LogInfo($"{nameof(Start)},{nameof(isShow)}={isShow}", logTransInfo);
            {
                UpdateIsVisible(logTrans, isShow);
            }
            LogInfo($"{nameof(End)},IsShow={isShow}", logTrans);
        }

        /// <summary>
        /// 不需要具体是实现，直接基类实现即可
        /// </summary>
        /// <param name="logTransInfo"></param>
        /// <param name="isMultiple"></param>
        /// <param name="size"></param>
        public void SetVideoCellBounds(LogTransInfo logTransInfo, bool isMultiple, BoundsSize size)
        {

        }


        #region 更新渲染参数
        protected void UpdateSize(LogTransInfo logTransInfo, EIconSize iconSize)
        {
            LogTransInfo logTrans = new LogTransInfo(logTransInfo);
            LogInfo($"{nameof(Start)},Input={iconSize}", logTransInfo);
            {
                IconSize = iconSize;
                // Size does not affect position, so only OnSizeUpdated is raised and
                // CalcThumbnailPosition is not run.
                OnSizeUpdated?.Invoke(this, new TransEntity<EIconSize>(logTrans, IconSize));
            }
            LogInfo($"{nameof(End)},Now={IconSize}", logTrans);
        }

        protected void UpdatePosition(LogTransInfo logTransInfo, EIconPosition iconPosition)
        {

            LogTransInfo logTrans = new LogTransInfo(logTransInfo);
            LogInfo($"{nameof(Start)},Input={iconPosition},IsVisible={IsVisible}", logTransInfo);
            {
                IconPosition = iconPosition;
                // The new corner is stored first so the recalculation reads it; while IsVisible is
                // false the result stays Hide.
                CalcThumbnailPosition(logTrans);
            }
            LogInfo($"{nameof(End)},Now={IconPosition}", logTrans);
        }


        protected void UpdateIsVisible(LogTransInfo logTransInfo, bool isVisible)
        {
            LogTransInfo logTrans = new LogTransInfo(logTransInfo);
            LogInfo($"{nameof(Start)},Input={isVisible}", logTransInfo);
            {
                IsVisible = isVisible;
                // Recomputed even when the value is unchanged, because the display check may have
                // changed since the last calculation.
                CalcThumbnailPosition(logTrans);
            }
            LogInfo($"{nameof(End)},Now={IsVisible}", logTrans);
        }

        /// <summary>
        /// 根据IconPosition计算缩略窗口的位置
        /// </summary>
        /// <param name="logTransInfo"></param>
        private void CalcThumbnailPosition(LogTransInfo logTransInfo)
        {
            LogTransInfo logTrans = new LogTransInfo(logTransInfo);
            LogInfo($"{nameof(Start)}," +
                $"{nameof(IsVisible)}={IsVisible}," +
                $"{nameof(IconPosition)}={IconPosition}," +
                $"{nameof(CurrentThumbnailPosition)}={CurrentThumbnailPosition}", logTrans);
            {
                // Asked on every recalculation using the currently bound DeviceId, so rebinding to
                // another screen only takes effect at the next update.
                bool isSuppor = GetSupportThumbnailVisibleByDisplay(logTrans, DeviceId);
                // Either condition alone hides the thumbnail: visible but unsupported on this
                // display gives Hide, and so does supported but not visible.
                if (IsVisible == false || isSuppor == false)
                {
                    CurrentThumbnailPosition = Common.Enums.ThumbnailPosition.Hide;
                }
                else
                {
                    // Maps the corner one to one, for example TopLeft gives TopLeft; a value
                    // outside the four listed cases makes the switch expression throw.
                    var thumbnailPosition = IconPosition switch
                    {
                        EIconPosition.BottomLeft => Common.Enums.ThumbnailPosition.BottomLeft,
                        EIconPosition.BottomRight => Common.Enums.ThumbnailPosition.BottomRight,
                        EIconPosition.TopLeft => Common.Enums.ThumbnailPosition.TopLeft,
                        EIconPosition.TopRight => Common.Enums.ThumbnailPosition.TopRight,
                    };
                    CurrentThumbnailPosition = thumbnailPosition;
                }
                // Raised for both the Hide branch and the corner branch, carrying the derived
                // logging context.
                OnPositionUpdated?.Invoke(this, new TransEntity<ThumbnailPosition>(logTrans, CurrentThumbnailPosition));
            }
            LogInfo($"{nameof(End)},{nameof(CurrentThumbnailPosition)}={CurrentThumbnailPosition}", logTrans);
        }

        /// <summary>
        /// Lets each subclass decide, per display, whether its thumbnail may be shown at all; a
        /// false result forces Hide.
        /// </summary>
        protected abstract bool GetSupportThumbnailVisibleByDisplay(LogTransInfo logTransInfo, string displayId);
        #endregion

        #region 创建画面
        /// <summary>
        /// 初始化画面
        /// </summary>
        /// <param name="logTransInfo"></param>
        private void CreateSipVideoViewType(LogTransInfo logTransInfo)
        {
            LogTransInfo logTrans = new LogTransInfo(logTransInfo);
            LogInfo($"{nameof(Start)}", logTrans);
            {
                // 创建视图画面
                SipViewPortEntity = SipMeetingService.CreateSipViewPort(logTransInfo, SipVideoViewType, this);
                // The view port model is built around the entity just returned, which is why
                // OnClean must clean it before releasing the entity.
                ViewPort = new SipThumbnailViewPortViewModel(SipViewPortEntity, ViewName);
                ViewPort.UpdateViewName(ViewName);
            }
            LogInfo($"{nameof(End)},{nameof(ViewPort)}={ViewPort.KeyWord}", logTrans);
        }
        #endregion

        #region 资源回收
        /// <summary>
        /// The null checks and resets make a second call skip both releases and only run the base
        /// cleanup again.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // a.回收ViewPort需要在释放SipViewPort之前
            if (ViewPort != null)
            {
                ViewPort.Clean(logTransInfo);
                ViewPort = null;
            }
            // b.回收SipViewPortEntity
            if (SipViewPortEntity != null)
            {
                ServiceCenter.SipMeetingService.CleanSipViewPort(logTransInfo, SipViewPortEntity);
                SipViewPortEntity = null;
            }
            base.OnClean(logTransInfo);
        }
        #endregion

        #region 绑定根屏幕
        /// <summary>
        /// The base records the device id first, and then the view port is bound to the same
        /// screen.
        /// </summary>
        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            ViewPort?.BindDisplayInfo(logTransInfo, deviceId);
        }
        #endregion
    }
}

/*
 * Base class for locators that place video tiles. It follows the DataContext, lets subclasses
 * react through OnDataContextChanged and then resets and re-triggers bounds. It also builds
 * floored tile sizes, requests render view items from the video layer's pool and forwards the
 * common cell size to an optional bounds handler. OnInitialize runs the first DataContext pass by
 * hand and then subscribes, while OnClean unsubscribes and drops the handler.
 */
using System;
using System.Windows;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.Pool;
using RoomsHost.ViewModels.ViewPortViewModel;

namespace RoomsHost.Utils.Render.RenderElements
{
    public abstract class VideoRenderLocator : LocatorBase
    {
        #region Field

        /// <summary>
        /// Set by SetBoundsHandler and cleared by OnClean. While it is null, SetVideoCellBounds
        /// passes nothing on.
        /// </summary>
        protected IVideoCellBoundsHandler _videoCellBoundsHandler;

        #endregion

        #region Abstract property

        public abstract VideoTileDisplayType VideoTileDisplayType { get; }

        public abstract VideoTileType VideoTileType { get; }

        #endregion

        #region Override property

        protected override IController Controller => null;

        /// <summary>
        /// Copied into every RenderViewApplyConfig that ApplyRenderControl builds, so overriding it
        /// changes each pool request.
        /// </summary>
        protected virtual bool UseViewPortView => true;

        #endregion

        #region Override method

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            // An existing view model is started first. The handler then runs as if DataContext had
            // just changed from null to it, so the first layout does not wait for an event. With
            // no DataContext, the null-to-null call stops at the no-change check, or earlier if
            // VideoViewLayer is missing.
            if (DataContext != null)
            {
                (DataContext as IViewModelInteroper)?.InitAndStart(logTransInfo);
                VideoRenderLocator_DataContextChanged(this, new DependencyPropertyChangedEventArgs(DataContextProperty, null, DataContext));
            }
            else
            {
                VideoRenderLocator_DataContextChanged(this, new DependencyPropertyChangedEventArgs(DataContextProperty, null, null));
            }

            // Later DataContext changes reach the handler through this subscription, which OnClean
            // removes.
            DataContextChanged += VideoRenderLocator_DataContextChanged;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            base.OnClean(logTransInfo);

            LogInfo($"OnExited name:{((DataContext as IViewPortViewModelBase)?.DisplayName4Log ?? "null")}", logTransInfo);
            DataContextChanged -= VideoRenderLocator_DataContextChanged;
            _videoCellBoundsHandler = null;
        }

        /// <summary>
        /// 初始化或DataContex变化回调用于更新布局的操作，需要子类自己实现
        /// </summary>
        /// <param name="logTransInfo">日志消息</param>
        /// <param name="viewModelInteroper">dataContex数据上下文</param>
        /// <returns>是否更新Bounds数据</returns>
        protected virtual bool OnDataContextChanged(LogTransInfo logTransInfo, IViewModelInteroper viewModelInteroper)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", newLogTransInfo);

            // By default this requests an update with true and returns true, so the handler then
            // resets the last bounds and triggers a second update with false. An override that
            // returns false skips that second step.
            TriggerBoundsUpdate(newLogTransInfo, true);

            LogInfo("End", newLogTransInfo);

            return true;
        }
        #endregion
        #region Private method

        private void VideoRenderLocator_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);

            if (VideoViewLayer == null)
            {
                LogInfo("Return,VideoViewLayer", logTransInfo);
                return;
            }

            // This compares object references, so setting the same view model again, or replacing
            // null with null, does nothing.
            if (e.OldValue == e.NewValue)
            {
                LogInfo("Return,No change", logTransInfo);
                return;
            }

            // Only an IViewModelInteroper DataContext is laid out. Any other value, including
            // null, leaves the current bounds as they are.
            if (e.NewValue is IViewModelInteroper viewModelInteroper && OnDataContextChanged(logTransInfo, viewModelInteroper))
            {
                ResetLastBounds(logTransInfo);
                TriggerBoundsUpdate(logTransInfo, false);
            }

            LogInfo("End", logTransInfo);
        }

        #endregion

        #region Protected method

        /// <summary>
        /// 创建视频的尺寸对象，用于计算视频绘制或计算
        /// </summary>
        /// <param name="videoTileConfig">tileview视频配置</param>
        /// <param name="borderThickness">视频边框大小</param>
        /// <param name="videoWidth">视频宽</param>
        /// <param name="videoHeight">视频高</param>
        /// <returns>视频size对象</returns>
        protected VideoTileSize CreateVideoTileSize(VideoTileConfig videoTileConfig, double borderThickness, double videoWidth, double videoHeight)
        {
            LogInfo($"Create,VideoTileType:{VideoTileType} ,VideoTileDisplayType:{VideoTileDisplayType}, VideoTileSize:{videoTileConfig.SizeType},videoWidth:{videoWidth}, videoHeight:{videoHeight}, borderThickness:{borderThickness}, DpiValue:{DpiValue}"
                , "CreateVideoTileSize");

            // Width and height are floored to whole pixels while the border is passed through as
            // given, so 247.5 × 139.2 becomes 247 × 139.
            return new VideoTileSize(videoTileConfig, borderThickness, Math.Floor(videoWidth), Math.Floor(videoHeight), DpiValue, VideoTileType, VideoTileDisplayType);
        }

        protected RenderViewItem ApplyRenderControl(LogTransInfo logTransInfo, IViewModelInteroper viewModel, bool isAlwaysTop)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            // Local preview tiles request the Normal size type, and every other display type
            // requests Preview.
            var tileTileType = (VideoTileDisplayType == VideoTileDisplayType.LocalPreview) ? RenderControlSizeType.Normal : RenderControlSizeType.Preview;
            RenderViewApplyConfig renderViewApplyConfig = new RenderViewApplyConfig()
            {
                Locator = this,
                SizeType = tileTileType,
                IsAlwaysTop = isAlwaysTop,
                VideoTileType = VideoTileType,
                UseViewPortView = UseViewPortView,
            };
            renderViewApplyConfig.SetViewModel(viewModel);

            // VideoViewLayer must be non-null here. The item comes from its render pool, with this
            // locator recorded in the config.
            return VideoViewLayer.RenderPool.Apply(newLogTransInfo, renderViewApplyConfig);
        }

        #endregion

        public void SetBoundsHandler(IVideoCellBoundsHandler boundsHandler)
        {
            _videoCellBoundsHandler = boundsHandler;
        }

        protected void SetVideoCellBounds(LogTransInfo logTransInfo, bool isMultiple, BoundsSize size)
        {
            var newLogTransInfo = new LogTransInfo();
            LogInfo("Start", newLogTransInfo);

            _videoCellBoundsHandler?.SetVideoCellBounds(newLogTransInfo, isMultiple, size);

            LogInfo("End", newLogTransInfo);
        }
    }
}

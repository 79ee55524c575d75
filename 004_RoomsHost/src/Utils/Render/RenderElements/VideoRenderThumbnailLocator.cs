/*
 * Positions a SIP thumbnail video tile whose size, position and alignment come from a
 * ThumbnailLocationEntity rather than from the bounds passed in. A change in the entity shows or
 * collapses the element and, when it is shown, requests a bounds update. That update copies the
 * entity's width, height, alignment and margin onto the element and sets the viewport view and
 * view-model style. After rendering, it places the native render control over the element's
 * on-screen rectangle. Visibility changes start or stop rendering on a
 * SipThumbnailViewPortViewModel DataContext.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.ViewPortViewModel;
using System.Windows;

namespace RoomsHost.Utils.Render.RenderElements
{
    public class VideoRenderThumbnailLocator : BaseVideoRenderSingleLocator
    {
        public override VideoTileDisplayType VideoTileDisplayType => VideoTileDisplayType.Normal;

        public override VideoTileType VideoTileType => VideoTileType.Thumbnail;

        public ThumbnailLocationEntity ThumbnailLocationEntity { get; }

        protected override bool IsSupportCC => false;

        public VideoRenderThumbnailLocator()
        {
            // The entity is given the change handler, which is how its size or position updates
            // reach this element.
            ThumbnailLocationEntity = new ThumbnailLocationEntity(OnThumbnailSizeOrLocationChanged);
        }
     
        protected override void OnVisibleChanged(LogTransInfo logTransInfo, bool isViable)
        {
            var transToken = new LogTransInfo(logTransInfo);
           
            // On hide, the render control is hidden before rendering stops; on show, rendering
            // restarts but no bounds are set here.
            if (isViable)
            {
                ControlRender(transToken,true);
            }
            else
            {
                HideRenderControl(transToken);
                ControlRender(transToken,false);
            }
        }

        private void ControlRender(LogTransInfo logTransInfo,bool isPlay)
        {
            var transToken = new LogTransInfo(logTransInfo);

            LogInfo($"Start,isPlay={isPlay}", transToken);
          
            if (DataContext is SipThumbnailViewPortViewModel vm)
            {
                if (isPlay)
                {
                    vm.StartRender(transToken);
                }
                else
                {
                    vm.StopRender(transToken);
                }                
            }
            else
            {
                // Any other DataContext, null included, leaves rendering untouched and returns
                // without logging End.
                LogInfo($"Return,DataContext is not SipViewPortViewModel", transToken);
                return;
            }

            LogInfo($"End", transToken);
        }
        private void OnThumbnailSizeOrLocationChanged(LogTransInfo logTransInfo)
        {
            var transToken = new LogTransInfo(logTransInfo);

            var size = ThumbnailLocationEntity.Size;
            var position = ThumbnailLocationEntity.Position;

            LogInfo($"Start,size={size},position={position}", transToken);

            // None collapses the element with no bounds update; any other position makes it
            // visible and recomputes bounds.
            if (position == ThumbnailPosition.None)
            {
                Visibility = Visibility.Collapsed;
            }
            else
            {
                Visibility = Visibility.Visible;
                TriggerBoundsUpdate(transToken,true);
            }

            LogInfo($"End", transToken);
        }

        protected override void OnBoundsChanged(LogTransInfo logTransInfo, WinformsBounds bounds)
        {
            var transToken = new LogTransInfo(logTransInfo);

            // Skipped only when the element is both hidden and without a DataContext.
            if (Visibility != System.Windows.Visibility.Visible && DataContext == null)
            {
                LogInfo("Not visible and DataContext is null, skip UpdateBounds", transToken);
                return;
            }

            LogInfo("Start", transToken); 

            if (RenderViewItem == null)
            {
                LogInfo("RenderViewItem is null, skip UpdateBounds", transToken);
                return;
            }

            // Tile config and style follow the entity's width and height, while the passed bounds
            // still set the streaming size and the video cell.
            var videoConfig = VideoTileConfigHelper.GetVideoTileConfigByWidth(ThumbnailLocationEntity.Width);
            var tileSize=CreateVideoTileSize(videoConfig, 0, ThumbnailLocationEntity.Width, ThumbnailLocationEntity.Height);

            // The viewport view takes the base ContentBounds rather than a location computed from
            // the bounds.
            var wpfBounds=SetWpfControlBouns(transToken, RenderViewItem.ViewPortView, ContentBounds);
            LogInfo($"Set participantView<{RenderViewItem.ViewPortView.GetHashCode()}>,{wpfBounds}", transToken);

            RenderViewItem.ApplyConfig.ViewModel.SetVideoTileStreamingSize(bounds.Size);
            RenderViewItem.ApplyConfig.ViewModel.UpdateVideoTileStyle(tileSize);

            LogInfo($"{RenderViewItem.ApplyConfig.ViewModel.KeyWord} UpdateBounds({bounds})", transToken);

            // Copying the entity's layout onto the element lets WPF place it; the deferred step
            // below then reads the element's laid-out position.
            HorizontalAlignment = ThumbnailLocationEntity.HorizontalAlignment;
            VerticalAlignment = ThumbnailLocationEntity.VerticalAlignment;
            Width = ThumbnailLocationEntity.Width;
            Height = ThumbnailLocationEntity.Height;
            Margin = ThumbnailLocationEntity.Margin;

            SetVideoCellBounds(transToken, false, bounds.Size);

            RoomsHost.Common.Managers.RoomsDispatcherManager.MainDispatcher.DispatchAfterRendering(() =>
            {
                if (RenderViewItem != null)
                {
                    LogInfo($"Start", transToken);
                    // Native bounds are read from the element as laid out and scaled by DpiValue,
                    // which is why this runs after rendering.
                    var hostedRect = VisualTreeUtil.GetNativeControlBounds(this, DpiValue);

                    // Unlike the single locator, the radius is applied with no Presenter check;
                    // this locator reports Normal.
                    var borderRadius = (int)(tileSize.VideoTileConfig.BorderRadius * DpiValue);
                    VideoViewLayer?.SetRenderControlBounds(transToken, RenderViewItem.RenderControl, hostedRect.ToRectangle(), borderRadius);
                    LogInfo($"End,{RenderViewItem.RenderControl.KeyWord},bounds={bounds}", transToken);
                }
                else
                {
                    LogInfo($"RenderControl is null", transToken);
                }
            });

            LogInfo("End", transToken);
        }
    }
}

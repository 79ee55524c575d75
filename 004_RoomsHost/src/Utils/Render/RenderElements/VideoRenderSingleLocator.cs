/*
 * Positions a single video tile whose size comes from the bounds it is given. When bounds change,
 * it picks a tile config by width and builds a location from the view name and origin. It then
 * sizes the viewport control to that location's viewport rectangle and pushes streaming size and
 * tile style to the view model. After the next render it places the native render control at the
 * location's video rectangle. Hiding the element hides the render control, showing it does nothing
 * here, and subclasses supply the display and tile type.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using System;
using System.Windows;

namespace RoomsHost.Utils.Render.RenderElements
{
    public abstract class VideoRenderSingleLocator : BaseVideoRenderSingleLocator
    {

        protected override bool IsSupportCC => true;

        protected override void OnVisibleChanged(LogTransInfo logTransInfo, bool isVisable)
        {
           
            var transToken = new LogTransInfo(logTransInfo);
            if (!isVisable)
            {
                HideRenderControl(transToken);
            }
        }

        protected override void OnBoundsChanged(LogTransInfo logTransInfo, WinformsBounds bounds)
        {
            var transToken = new LogTransInfo(logTransInfo);

            // The skip needs both conditions: a visible element with no DataContext, or a hidden
            // one that has a DataContext, still goes on.
            if (Visibility != System.Windows.Visibility.Visible && DataContext == null)
            {
                LogInfo("Not visible and DataContext is null, skip UpdateBounds", transToken);
                return;
            }

            LogInfo($"Start", transToken);

            if (RenderViewItem == null)
            {
                LogInfo("RenderViewItem is null, skip UpdateBounds", transToken);
                return;
            }

            bool revise = false;
            // Filmstrip views snap bounds inward to whole units: X and Y round up while width and
            // height round down, so (10.4, 20.6, 100.7, 50.2) becomes (11, 21, 100, 50).
            if (ViewName == ViewType.FilmStripSpeakingView || ViewName == ViewType.FilmStripCCView || ViewName == ViewType.FilmStripMainView)
            {
                bounds = new WinformsBounds(Math.Ceiling(bounds.X), Math.Ceiling(bounds.Y), Math.Floor(bounds.Width), Math.Floor(bounds.Height));
                revise = true;
                LogInfo("FilmstripSpeakingView bounds:" + bounds.ToString(), transToken);
            }

            var tileSize = CalcVideoTileSize(bounds, revise);
            var location = new VideoTileLocation(ViewName.ToString(), bounds.X, bounds.Y, tileSize);
           
            WinformsBounds contentBounds = location.ViewPortRect;
            LogInfo($"Bounds: {contentBounds}", transToken);


            if (UseViewPortView)
            {             
                var wpfBounds=SetWpfControlBouns(transToken, RenderViewItem.ViewPortView, contentBounds);           
                LogInfo($"Set participantView<{RenderViewItem.ViewPortView.GetHashCode()}>,{wpfBounds}", transToken);
            }

            RenderViewItem.ApplyConfig.ViewModel.SetVideoTileStreamingSize(bounds.Size);
            RenderViewItem.ApplyConfig.ViewModel.UpdateVideoTileStyle(location.VideoTileSize);

            LogInfo($"UpdateBounds({bounds})", transToken);

            SetVideoCellBounds(transToken, false, bounds.Size);

            // The native control is placed only after rendering, and RenderViewItem may have been
            // cleared by then, so it is checked again inside the callback.
            RoomsHost.Common.Managers.RoomsDispatcherManager.MainDispatcher.DispatchAfterRendering(() =>
            {
                if (RenderViewItem != null)
                {
                    LogInfo($"Start", transToken);
                    // The radius is scaled by DpiValue and truncated, so 8 at 1.5 gives 12 pixels;
                    // Presenter tiles get square corners.
                    var borderRadius = (int)(tileSize.VideoTileConfig.BorderRadius * DpiValue);
                    var borderRadiusPix = VideoTileDisplayType != VideoTileDisplayType.Presenter ? borderRadius : 0;
                    VideoViewLayer?.SetRenderControlBounds(transToken, RenderViewItem.RenderControl, location.VideoRect.ToRectangle(), borderRadiusPix);
                    LogInfo($"End,{RenderViewItem.RenderControl.KeyWord},bounds={bounds}", transToken);
                }
                else
                {
                    LogInfo($"RenderControl is null", transToken);
                }
            });

            LogInfo($"End", transToken);
        }


        VideoTileSize CalcVideoTileSize(WinformsBounds bounds, bool isFilmstrip)
        {
            var videoConfig = VideoTileConfigHelper.GetVideoTileConfigByWidth(bounds.Width);
            return CreateVideoTileSize(videoConfig, 0, bounds.Width, bounds.Height);
        }
    }
}

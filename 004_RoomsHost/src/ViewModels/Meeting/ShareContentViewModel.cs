/*
 * Backs the screen-share content view: it forwards share viewport and minimize events from its
 * DranoNex controller to subscribers and reports the sharing participant to
 * VisibleParticipantsService. OnInit subscribes to the controller and service events, and OnClean
 * removes the same handlers and cleans the thumbnail. OnStarted raises an initial viewport change
 * when a whiteboard is already being shared. A thumbnail view model is created lazily from the
 * controller and kept until cleanup.
 */
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Models;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.VisibleParticipants;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using System;

namespace RoomsHost.ViewModels.Meeting
{
    public class ShareContentViewModel : ViewModelBase<UIShareContentViewModel>, IActiveContentViewModel, IVideoCellBoundsHandler
    {
        public long ModelId { get; } = -1;
        public ViewType ViewName { get; private set; } = ViewType.ShareView;
        private bool isWhiteboardSharing;
        public event EventHandler<ActiveViewPortTransEntity> OnActiveViewPortChanged;
        public event EventHandler<TransEntity<bool>> OnScreenSharingSharingMinimizeChanged;

        /// <summary>
        /// Created on first access of Thumbnail and released in OnClean.
        /// </summary>
        private ThumbnailViewModel thumbnail;
        public ThumbnailViewModel Thumbnail
        {
            get
            {
                // If the controller has no thumbnail yet, null is returned and creation is retried
                // on the next access.
                if (thumbnail is null)
                {
                    var thumbnailViewModelController = ViewModelController.getThumbnail();
                    if (thumbnailViewModelController != null)
                    {
                        thumbnail = new ThumbnailViewModel(thumbnailViewModelController);
                        thumbnail.ViewName = ViewType.ThumbnailView;
                        thumbnail.Position = thumbnailViewModelController.getPosition().ToString();
                        thumbnail.VisibleSegmentType = VisibleSegmentType.Thumbnail;
                        thumbnail.DisplayViewType = DisplayViewType.ContentOnly;
                        LogInfo("Create ThumbnailViewModel Success!", nameof(Thumbnail));
                    }
                    else LogInfo("Create Fail,getThumbnail is null", nameof(Thumbnail));
                }

                return thumbnail;
            }
        }

        /// <summary>
        /// Subscriptions made here are removed in OnClean. ResetDisplay runs after the
        /// OnNotifyReport handler is attached.
        /// </summary>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            ViewModelController.OnShareViewPort += OnShareViewPortUpdated;
            ViewModelController.OnScreenSharingUpdate += OnScreenSharingUpdate;
            VisibleParticipantsService.Instance.OnNotifyReport += OnNotifyReportParticipants;
            VisibleParticipantsService.Instance.ResetDisplay(logTransInfo, DeviceId);
        }

        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);
            InitWhitebaordShareViewPort(logTransInfo);
            LogInfo($"finish init; isWbSharing:{isWhiteboardSharing}", logTransInfo);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            VisibleParticipantsService.Instance.OnNotifyReport -= OnNotifyReportParticipants;
            ViewModelController.OnShareViewPort -= OnShareViewPortUpdated;
            ViewModelController.OnScreenSharingUpdate -= OnScreenSharingUpdate;
            // Cleans the lazily created thumbnail and drops the reference, so a later access would
            // build a new one.
            if (thumbnail != null)
            {
                thumbnail.Clean(logTransInfo);
                thumbnail = null;
            }
            base.OnClean(logTransInfo);
        }

        private void InitWhitebaordShareViewPort(LogTransInfo logTransInfo)
        {
            var lti = new LogTransInfo(logTransInfo);
            // A direct cast: a controller of another type throws, while a null controller yields
            // false through the null-conditional and the coalesce.
            isWhiteboardSharing = ((DranoNex.ViewModels.ShareContentViewModel)ViewModelController)?.isWhiteboardSharing() ?? false;
            LogInfo($"Start,isWhiteboardSharing={isWhiteboardSharing}", lti);
            if (isWhiteboardSharing)
            {
                // A whiteboard share gets no viewport callback at start, so a COMMON change with
                // no viewport model is raised here instead.
                OnActiveViewPortChanged?.Invoke(this, new ActiveViewPortTransEntity(lti, ViewName, ActiveViewPortType.COMMON, null));
                VisibleParticipantsService.Instance.ReportSharingParticipant(lti, DeviceId, DisplayViewType.ContentOnly);
            }
            LogInfo($"End,update whiteboard shareviewport; isWhiteboardSharing:{isWhiteboardSharing}", lti);
        }

        public void SetVideoCellBounds(LogTransInfo logTransInfo, bool isMultiple, BoundsSize size)
        {
            var lti = new LogTransInfo(logTransInfo);
            if (ViewModelController == null)
            {
                LogInfo($"Return,ViewModelController is null", lti);
                return;
            }
            // Only the width and height reach the controller. isMultiple is only logged.
            ViewModelController.setScreenSharingCellSize(size.Width, size.Height);
            LogInfo($"isMultiple={isMultiple},size={size}", lti);
        }

        private void OnShareViewPortUpdated(IViewPortViewModel viewPortViewModel)
        {
            var sensitiveInfo = $"IViewPortViewModel={viewPortViewModel.GetLogInfo()}";
            // Controller callbacks carry no LogTransInfo, so a fresh one starts the trace for this
            // update.
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,{sensitiveInfo}", logTransInfo);
            OnActiveViewPortChanged?.Invoke(this, new ActiveViewPortTransEntity(logTransInfo, ViewName, ActiveViewPortType.Notify, viewPortViewModel));
            // Reading Thumbnail here can create it. Its position is re-read from the controller,
            // and a change notification is raised so bindings pick up the new position.
            if (Thumbnail != null && !Thumbnail.CheckViewModelSouceIsNull())
            {
                Thumbnail.Position = Thumbnail.ViewModelController.getPosition().ToString();
                OnPropertyChanged(nameof(Thumbnail));
                LogInfo($"Point C,ThumbnailPosition:{Thumbnail.Position}", logTransInfo);
            }
            // Reports the sharing participant after every viewport update.
            VisibleParticipantsService.Instance.ReportSharingParticipant(logTransInfo, DeviceId, DisplayViewType.ContentOnly);
            LogInfo($"End,{sensitiveInfo}", logTransInfo);
        }
        private void OnScreenSharingUpdate(bool isSharingMinimize)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start, isSharingMinimize={isSharingMinimize}", logTransInfo);

            OnScreenSharingSharingMinimizeChanged?.Invoke(this, new TransEntity<bool>(logTransInfo, isSharingMinimize));

            LogInfo($"End", logTransInfo);
        }

        private void OnNotifyReportParticipants(object sender, TransEntity<string> e)
        {
            // Re-reports on each service request. The string payload of the event is not used.
            var lti = new LogTransInfo(e.LogTransInfo);
            VisibleParticipantsService.Instance.ReportSharingParticipant(lti, DeviceId, DisplayViewType.ContentOnly);
        }
    }
}

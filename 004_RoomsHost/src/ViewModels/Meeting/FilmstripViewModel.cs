/*
 * Keeps a filmstrip strip of participant video tiles in step with the meeting controller, passes
 * changes of the main (active, sharing or whiteboard) view on to its listeners, and tells
 * VisibleParticipantsService which participants are on screen. OnInit attaches handlers to the
 * controller and to the service, OnStarted checks for whiteboard sharing, and OnClean detaches the
 * same handlers and empties the tile list. A viewport-list update rebuilds the tiles in place,
 * reports the strip's model ids and re-applies the speaker highlight. The mainModelId field
 * carries the active speaker from active-view updates to later report requests, which also decide
 * between a sharing report and a main-area report.
 */
using System.Linq;
using System.Collections.Generic;
using RoomsHost.Common;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.ViewPortViewModel;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.Event;
using RoomsHost.Utils;
using RoomsHost.Utils.Render;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Utils.MVVM;
using RoomsHost.Service.VisibleParticipants;
using System;

using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Models;
using RoomsHost.Common.UIControllers;

namespace RoomsHost.ViewModels.Meeting
{
    /// <summary>
    /// Acts as the active-content view model for the filmstrip layout and also receives cell bounds
    /// so the controller can size its video cells.
    /// </summary>
    public class FilmstripViewModel : ViewModelBase<UIFilmstripViewModel>, IActiveContentViewModel, IVideoCellBoundsHandler
    {
        #region -------- Fields --------
        /// <summary>
        /// Pagination fields are written only by the controller's show and hide pagination events.
        /// </summary>
        private int _paginationCount;
        private int _paginationIndex;
        private bool _paginationVisibility;
        private BatchObservableCollection<IViewPortViewModelBase> _viewPortItems;
        /// <summary>
        /// Becomes true on the first viewport-list update, so FilmstripDisplayed is published once
        /// per instance, even when that first list is empty.
        /// </summary>
        private bool hasLoadedParticipants;
        /// <summary>
        /// Read from the controller once, in OnStarted, and afterwards used only in log text.
        /// </summary>
        private bool isWhiteboardSharing;

        /// <summary>
        /// Raised with Whiteboard/NoSharing at start, SharedContent/Sharing for a shared viewport,
        /// and Speaker/Active for the active speaker's viewport.
        /// </summary>
        public event EventHandler<ActiveViewPortTransEntity> OnActiveViewPortChanged;
        /// <summary>
        /// Carries only the minimize flag of a screen-sharing update.
        /// </summary>
        public event EventHandler<TransEntity<bool>> OnScreenSharingSharingMinimizeChanged;
        #endregion

        #region -------- Properties --------
        /// <summary>
        /// Creates the collection on first read, so callers and the reconciliation below never see
        /// null.
        /// </summary>
        public BatchObservableCollection<IViewPortViewModelBase> ViewPortItems => _viewPortItems ?? (_viewPortItems = new BatchObservableCollection<IViewPortViewModelBase>());

        private bool watermarkShowInActiveSpeaker;
        /// <summary>
        /// Set after each viewport-list update, true once the strip holds more than six tiles.
        /// </summary>
        public bool WatermarkShowInActiveSpeaker
        {
            get => watermarkShowInActiveSpeaker;
            set => OnPropertyChanged(ref watermarkShowInActiveSpeaker, value);
        }

        /// <summary>
        /// Asks the controller on every read rather than caching, so it reflects the sharing state
        /// at the moment of the call.
        /// </summary>
        public bool IsSharing => ViewModelController.isScreenSharing();

       
        /// <summary>
        /// Hiding the pager leaves PaginationIndex and PaginationCount at their last values.
        /// </summary>
        public bool PaginationVisibility
        {
            get => _paginationVisibility;
            private set => OnPropertyChanged(ref _paginationVisibility, value);
        }

        public int PaginationIndex
        {
            get => _paginationIndex;
            private set => OnPropertyChanged(ref _paginationIndex, value);
        }

        public int PaginationCount
        {
            get => _paginationCount;
            private set => OnPropertyChanged(ref _paginationCount, value);
        }

        #endregion -------- Properties --------

        /// <summary>
        /// Sends the cell size to one of three controller setters. isMultiple is checked first, so
        /// a multi-cell layout always sets the filmstrip size even while sharing; otherwise sharing
        /// picks the screen-sharing size and no sharing picks the active-cell size. For example,
        /// isMultiple=false with sharing on calls setScreenSharingCellSize.
        /// </summary>
        public void SetVideoCellBounds(LogTransInfo logTransInfo, bool isMultiple, BoundsSize size)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            if (ViewModelController == null)
            {
                LogInfo("Return,ViewModelController is null", newLogTransInfo);
                return;
            }

            if (isMultiple)
            {
                // not sharing, all users are visible
                ViewModelController?.setFilmstripCellSize(size.Width, size.Height);
            }
            else if (IsSharing)
            {
                // sharing, user is invisible
                ViewModelController.setScreenSharingCellSize(size.Width, size.Height);
            }
            else
            {
                // not sharing, only speaker is visible
                ViewModelController.setActiveCellSize(size.Width, size.Height);
            }
            LogInfo($"isMultiple={isMultiple},IsSharing={IsSharing},size={size}", newLogTransInfo);
        }

        #region -------- Methods --------
        /// <summary>
        /// OnHighlightSpeakerChanged is attached both to the controller's speaking event and to the
        /// service's highlight event, so either source updates the highlight. ResetDisplay for this
        /// DeviceId runs only after every handler is attached.
        /// </summary>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            ViewModelController.OnViewPortList += OnViewPortListUpdated;
            ViewModelController.OnScreenSharingUpdate += OnScreenSharingUpdate;
            ViewModelController.OnSpeakingParticiant += OnHighlightSpeakerChanged;
            ViewModelController.OnSharingViewPortUpdated += OnSharingViewPortUpdated;
            ViewModelController.OnActiveViewPortUpdated += OnActiveViewPortUpdated;
            ViewModelController.OnShowPagination += OnShowPagination;
            ViewModelController.OnHidePagination += OnHidePagination;

            VisibleParticipantsService.Instance.OnNotifyReport += OnNotifyReportParticipants;
            VisibleParticipantsService.Instance.OnHighlightSpeakerChanged += OnHighlightSpeakerChanged;
            VisibleParticipantsService.Instance.ResetDisplay(logTransInfo, DeviceId);
        }

        /// <summary>
        /// The whiteboard check runs after base start, when listeners of OnActiveViewPortChanged
        /// are expected to be attached.
        /// </summary>
        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);
            InitWhitebaordShareViewPort(logTransInfo);
            LogInfo($"finish init; isWhiteboardSharing:{isWhiteboardSharing}", logTransInfo);
        }

        private void InitWhitebaordShareViewPort(LogTransInfo logTransInfo)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            isWhiteboardSharing = ViewModelController?.isWhiteboardSharing() ?? false;
            LogInfo($"Start,isWhiteboardSharing={isWhiteboardSharing}", newLogTransInfo);
            if (!isWhiteboardSharing)
            {
                LogInfo($"Return,isWhiteboardSharing:{isWhiteboardSharing}", newLogTransInfo);
                return;
            }

            // Without a listener the method returns before ReportSharingParticipant, so the
            // service is not told about the whiteboard share either.
            if (OnActiveViewPortChanged == null)
            {
                LogInfo($"Return,isWhiteboardSharing:{isWhiteboardSharing},OnActiveViewPortChanged is null", newLogTransInfo);
                return;
            }

            // A whiteboard share carries no viewport model, so null is passed as the viewport.
            OnActiveViewPortChanged.Invoke(this, new ActiveViewPortTransEntity(newLogTransInfo, ViewType.Whiteboard, ActiveViewPortType.NoSharing, null));

            VisibleParticipantsService.Instance.ReportSharingParticipant(newLogTransInfo, DeviceId, DisplayViewType.Filmstrip);
            LogInfo($"End,isWhiteboardSharing:{isWhiteboardSharing}", newLogTransInfo);
        }


        /// <summary>
        /// Detaches exactly the handlers attached in OnInit. Tiles are cleared without a
        /// FinishChanged call, and event-manager handlers for this instance are removed before base
        /// cleanup.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            VisibleParticipantsService.Instance.OnNotifyReport -= OnNotifyReportParticipants;
            VisibleParticipantsService.Instance.OnHighlightSpeakerChanged -= OnHighlightSpeakerChanged;

            ViewModelController.OnViewPortList -= OnViewPortListUpdated;
            ViewModelController.OnScreenSharingUpdate -= OnScreenSharingUpdate;
            ViewModelController.OnSpeakingParticiant -= OnHighlightSpeakerChanged;
            ViewModelController.OnSharingViewPortUpdated -= OnSharingViewPortUpdated;
            ViewModelController.OnActiveViewPortUpdated -= OnActiveViewPortUpdated;
            ViewModelController.OnShowPagination -= OnShowPagination;
            ViewModelController.OnHidePagination -= OnHidePagination;

            if (_viewPortItems != null && _viewPortItems.Count > 0)
            {
                _viewPortItems.Clear();
            }

            RoomsEventManager.RemoveHandler(this);
            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// Reconciles the existing tiles with the controller's list instead of replacing them.
        /// Tiles are matched by ModelId, new tiles are appended, matched tiles keep their object,
        /// and tiles with no match are removed. Example: tiles A,B and source list B,C give B at
        /// Index 0, a new C at Index 1, and A removed.
        /// </summary>
        private void OnViewPortListUpdated(List<IViewPortViewModel> viewPortlist)
        {
            var newLogTransInfo = new LogTransInfo();
            var participantslogs = $"participantlist Count:{viewPortlist.Count},List:({string.Join("|", viewPortlist.Select(p => p.GetLogInfo()))})";
            LogInfo($"Start,{participantslogs}", newLogTransInfo);

            // Only the first FilmstripMaxParticipantCount entries are kept.
            viewPortlist = viewPortlist.Take(RoomsApplication.Instance.FilmstripMaxParticipantCount).ToList();

            var isUpdated = false;
            // Every current tile starts as unmatched (false) and is flagged true when a source
            // entry matches it.
            var itemViewPortModels = ViewPortItems.ToDictionary(p => p, p => false);

            bool isItemSame(IViewPortViewModelBase item, IViewPortViewModel source)
            {
                return item.ModelId == source.getViewPortParticiant()?.getModelId();
            }

            for (int i = 0; i < Math.Min(RoomsApplication.Instance.FilmstripMaxParticipantCount, viewPortlist.Count); i++)
            {
                var sourceItem = viewPortlist[i];
                var viewPortModel = ViewPortItems.FirstOrDefault(i => isItemSame(i, sourceItem));

                if (viewPortModel == null)
                {
                    // New tiles go at the end of the collection, so a tile's position is carried
                    // by Index and not by collection order.
                    viewPortModel = new VideoViewPortViewModel(sourceItem, ViewType.VideoParticipant);
                    ViewPortItems.Add(viewPortModel);
                    isUpdated = true;
                }
                else
                {
                    // If two source entries share a ModelId, both match the same tile, and its
                    // Index ends up as the later position.
                    itemViewPortModels[viewPortModel] = true;
                }

                // A matched tile whose position moved also counts as a change.
                if (viewPortModel.Index != i)
                {
                    viewPortModel.Index = i;
                    isUpdated = true;
                }
            }

            // Only tiles that existed before this update and were never matched are removed,
            // because newly added tiles are not in the dictionary.
            foreach (var viewPortItem in itemViewPortModels.Where(d => !d.Value).Select(d => d.Key))
            {
                ViewPortItems.Remove(viewPortItem);
                isUpdated = true;
            }

            if (!hasLoadedParticipants)
            {
                hasLoadedParticipants = true;
                RoomsEventManager.Publish(RoomsEventType.FilmstripDisplayed);
            }

            // FinishChanged is called only when an add, remove or index change happened; an
            // unchanged list triggers nothing.
            if (isUpdated)
            {
                ViewPortItems.FinishChanged();
            }

            // VisibleParticipantsService: Report currently visible participants for FilmstripBar
            var currentModelIds = ViewPortItems.Where(v => v.ModelId != 0).Select(v => v.ModelId).ToList();
            VisibleParticipantsService.Instance.UpdateVisibleParticipants(DeviceId,
                DisplayViewType.Filmstrip,
                VisibleSegmentType.FilmstripBar,
                currentModelIds);
            LogInfo($"[VisibleParticipantsService] Reported {currentModelIds.Count} participants for FilmstripBar", newLogTransInfo);

            // Only show watermark(User_Name) when the number of participants is greater than 6.
            WatermarkShowInActiveSpeaker = ViewPortItems.Count > 6;

            // Re-apply current speaker highlight after ViewPortItems are rebuilt
            // (e.g. when entering hands-up mode which changes the participant list)
            var currentSpeaker = VisibleParticipantsService.Instance.HighlightSpeaker;
            if (currentSpeaker != null)
            {
                LogInfo($"[Highlight] Re-apply highlight after list update, modelId={currentSpeaker.getModelId()}", newLogTransInfo);
                this.UpdateHiglightParticipant(newLogTransInfo, currentSpeaker);
            }

            LogInfo("End," + participantslogs, newLogTransInfo);

        }

        /// <summary>
        /// isSharing is only logged; listeners receive just isSharingMinimize.
        /// </summary>
        private void OnScreenSharingUpdate(bool isSharing, bool isSharingMinimize)
        {
            var newLogTransInfo = new LogTransInfo();

            var logs = $"onScreenSharingUpdate isSharing:{isSharing}, isSharingMinimize:{isSharingMinimize}";
            LogInfo("Start," + logs, newLogTransInfo);
            OnScreenSharingSharingMinimizeChanged?.Invoke(this, new TransEntity<bool>(newLogTransInfo, isSharingMinimize));
            LogInfo("End," + logs, newLogTransInfo);
        }

        /// <summary>
        /// Answers a report request from the service. A screen or whiteboard share reports the
        /// sharing participant; otherwise the main area is reported from the last stored
        /// mainModelId. The strip's non-zero model ids are reported in both cases.
        /// </summary>
        private void OnNotifyReportParticipants(object sender, TransEntity<string> e)
        {
            var logTransInfo = new LogTransInfo(e.LogTransInfo);
            LogInfo($"Start", logTransInfo);

            //if active content view change, it means filmstrip view show, so report filmstrip view display
            var isSharing = false;
            if (ViewModelController != null)
            {
                isSharing = ViewModelController.isScreenSharing() || ViewModelController.isWhiteboardSharing();
            }
            if (isSharing)
            {
                LogInfo($"isSharing={isSharing}, isScreenSharing:{ViewModelController?.isScreenSharing()} isWhiteboardSharing:{ViewModelController?.isWhiteboardSharing()}", logTransInfo);
                VisibleParticipantsService.Instance.ReportSharingParticipant(logTransInfo, DeviceId, DisplayViewType.Filmstrip);
            }
            else
            {
                // mainModelId starts at 0, so a request before any active-view update clears the
                // main segment.
                ReportMainAreaParticipant(logTransInfo, mainModelId);
            }

            // Report all rendering participants in FilmstripBar
            LogInfo($"Report FilmstripBar participants, count:{ViewPortItems?.Count}", logTransInfo);
            var allModelIds = ViewPortItems?.Where(v => v.ModelId != 0).Select(v => v.ModelId).ToList();
            VisibleParticipantsService.Instance.UpdateVisibleParticipants(DeviceId,
                DisplayViewType.Filmstrip,
                VisibleSegmentType.FilmstripBar,
                allModelIds);
            LogInfo($"End", logTransInfo);
        }

        /// <summary>
        /// Shared by the controller's speaking event and the service's highlight event; a null
        /// speaker clears every highlight.
        /// </summary>
        private void OnHighlightSpeakerChanged(IParticipantViewModel speaker)
        {
            var newLogTransInfo = new LogTransInfo();
            LogInfo($"Start,sink={speaker?.GetLogInfo() ?? "Null"}", newLogTransInfo);

            UpdateHiglightParticipant(newLogTransInfo, speaker);

            LogInfo($"End", newLogTransInfo);
        }

        /// <summary>
        /// UpdateHiglightParticipant
        /// </summary>
        private void UpdateHiglightParticipant(LogTransInfo logTransInfo,IParticipantViewModel speaker)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo($"Start", newLogTransInfo);
            
            // Reset the highlight status of other participants to ensure that only one speaker is highlighted.
            foreach (var item in ViewPortItems)
            {
                if (item.ViewPortParticipant != null)
                {
                    item.ViewPortParticipant.IsHighlight = false;
                }
            }

            if (speaker == null)
            {
                 LogInfo($"End,Nobody Speaking,Need Hide HighlightDialog", newLogTransInfo);
                return;
            } 

            var viewPortParticipant = this.ViewPortItems.Where(p => p.ModelId == speaker.getModelId()).FirstOrDefault()?.ViewPortParticipant;

            if (viewPortParticipant == null)
            {
                LogInfo($"End,sink={speaker.GetLogInfo()}," +
                    $"We Can't find the ModelId={speaker?.getModelId()} in ParticipantItems.So Need Hide HighlightDialog", newLogTransInfo);
                
                return;
            }
            viewPortParticipant.IsHighlight = true;

            LogInfo($"End,Sink={speaker.GetLogInfo()}," +
                $"Source={viewPortParticipant.DisplayName4Log},I Need HighlightDialog", newLogTransInfo);
        }

        /// <summary>
        /// Passes the shared viewport to listeners as shared content and reports the sharing
        /// participant for the filmstrip display.
        /// </summary>
        private void OnSharingViewPortUpdated(IViewPortViewModel viewPortViewModel)
        {
            var logs = "viewPortViewModel=" + viewPortViewModel.GetLogInfo();
            var logTransInfo = new LogTransInfo();
            LogInfo("Start," + logs, logTransInfo);

            OnActiveViewPortChanged?.Invoke(this, new ActiveViewPortTransEntity(logTransInfo, ViewType.SharedContent, ActiveViewPortType.Sharing, viewPortViewModel));

            VisibleParticipantsService.Instance.ReportSharingParticipant(logTransInfo, DeviceId, DisplayViewType.Filmstrip);
            LogInfo("End," + logs, logTransInfo);
        }

        /// <summary>
        /// Stores the active speaker's model id before reporting it; a null viewport or participant
        /// stores 0.
        /// </summary>
        private void OnActiveViewPortUpdated(IViewPortViewModel viewPortViewModel)
        {
            var logs = "viewPortViewModel=" + viewPortViewModel.GetLogInfo();
            var logTransInfo = new LogTransInfo();
            LogInfo("Start," + logs, logTransInfo);
            OnActiveViewPortChanged?.Invoke(this, new ActiveViewPortTransEntity(logTransInfo, ViewType.Speaker, ActiveViewPortType.Active, viewPortViewModel));

            mainModelId = viewPortViewModel?.getViewPortParticiant()?.getModelId() ?? 0;
            ReportMainAreaParticipant(logTransInfo, mainModelId);

            LogInfo("End," + logs, logTransInfo);
        }

        /// <summary>
        /// The parameter hides the field of the same name. A non-zero id is sent as a one-item list
        /// for the Main segment, and 0 sends an empty list to clear that segment.
        /// </summary>
        private void ReportMainAreaParticipant(LogTransInfo logTransInfo, long mainModelId)
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", newLogTransInfo);
            if (mainModelId != 0)
            {
                VisibleParticipantsService.Instance.UpdateVisibleParticipants(DeviceId,
                    DisplayViewType.Filmstrip,
                    VisibleSegmentType.Main,
                    [mainModelId]);
                LogInfo($"[VisibleParticipantsService] Reported main participant {mainModelId} for Main", newLogTransInfo);
            }
            else
            {
                LogWarn("No active speaker, clear main participant in VisibleParticipantsService", newLogTransInfo);
                VisibleParticipantsService.Instance.UpdateVisibleParticipants(DeviceId,
                   DisplayViewType.Filmstrip,
                   VisibleSegmentType.Main,
                   []);
            }

            LogInfo("End", newLogTransInfo);
        }

        /// <summary>
        /// Written only by OnActiveViewPortUpdated and read by OnNotifyReportParticipants; 0 means
        /// no active speaker.
        /// </summary>
        private long mainModelId;

        /// <summary>
        /// Index and count are stored as received, with no range check, before the pager is shown.
        /// </summary>
        private void OnShowPagination(int index, int count)
        {
            //通知下一个Page
            this.PaginationIndex = index;
            this.PaginationCount = count;
            this.PaginationVisibility = true;
            LogInfo($"index={index},count={count}");
        }

        private void OnHidePagination()
        {
            //隐藏Page
            this.PaginationVisibility = false;
            // Logs an empty message; only the visibility flag changes.
            LogInfo("");
        }
        #endregion -------- Methods --------

    }
}

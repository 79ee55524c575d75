/*
 * Keeps the gallery's list of video viewport cells in step with participant lists pushed by the
 * controller, reports the on-screen participant ids to VisibleParticipantsService and marks the
 * current speaker's cell. OnInit attaches handlers to the controller, the reaction-feedback event
 * and the service, and OnClean detaches the same set before clearing the list. The first viewport
 * list is applied at once; later ones go through a 250 ms throttle on the main dispatcher.
 * UpdateViewPortList matches cells by ModelId, then re-reports visible ids and re-applies the
 * highlight. Pagination state comes from controller events and is exposed as bindable properties.
 */
using CommunityToolkit.Mvvm.Messaging;
using DranoNex;
using RoomsHost.Common;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.Event;
using RoomsHost.Service.VisibleParticipants;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.MVVM;
using RoomsHost.ViewModels.ViewPortViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace RoomsHost.ViewModels.Meeting;

public class GalleryViewModel : ViewModelBase<RoomsHost.Common.UIControllers.UIGalleryViewModel>, IVideoCellBoundsHandler
{
	/// <summary>
	/// Used only to throttle viewport list updates after the first one.
	/// </summary>
	private readonly RateLimiter _rateLimiter = new RateLimiter(DispatcherPriority.Normal);

	private int _paginationCount;

	private int _paginationIndex;

	private bool _paginationVisibility;

	/// <summary>
	/// False until the first viewport list arrives, so that list skips the throttle and shows
	/// without delay.
	/// </summary>
	private bool _participantListUpdated;

	private BatchObservableCollection<IViewPortViewModelBase> _viewPortItems;

	private NqiStatus nqiStatus = NqiStatus.Unknown;

	/// <summary>
	/// Makes MeetingAllParticipantsLoaded publish once, on the first non-empty list this instance
	/// applies.
	/// </summary>
	private bool hasLoadedParticipants = false;

	public BatchObservableCollection<IViewPortViewModelBase> ViewPortItems
	{
		get
		{
			if (_viewPortItems == null)
			{
				_viewPortItems = new BatchObservableCollection<IViewPortViewModelBase>();
			}
			return _viewPortItems;
		}
	}

	public NqiStatus NqiStatus
	{
		get
		{
			return nqiStatus;
		}
		set
		{
			OnPropertyChanged(ref nqiStatus, value, "NqiStatus");
		}
	}

	public bool PaginationVisibility
	{
		get
		{
			return _paginationVisibility;
		}
		private set
		{
			OnPropertyChanged(ref _paginationVisibility, value, "PaginationVisibility");
		}
	}

	public int PaginationIndex
	{
		get
		{
			return _paginationIndex;
		}
		private set
		{
			OnPropertyChanged(ref _paginationIndex, value, "PaginationIndex");
		}
	}

	public int PaginationCount
	{
		get
		{
			return _paginationCount;
		}
		private set
		{
			OnPropertyChanged(ref _paginationCount, value, "PaginationCount");
		}
	}

	/// <summary>
	/// Adds 50 to each dimension before passing the size to the controller, so a 320x180 cell is
	/// sent as 370x230. isMultiple is only logged.
	/// </summary>
	public void SetVideoCellBounds(LogTransInfo logTransInfo, bool isMultiple, BoundsSize size)
	{
		LogTransInfo logTransInfo2 = new LogTransInfo(logTransInfo);
		if (base.ViewModelController == null)
		{
			LogInfo("Return,ViewModelController is null", logTransInfo2);
			return;
		}
		double num = size.Width + 50.0;
		double num2 = size.Height + 50.0;
		((DranoNex.ViewModels.GalleryViewModel)base.ViewModelController)?.setGalleryCellSize(num, num2);
		LogInfo($"isMultiple={isMultiple},size={size},Set Width={num}, Set Height={num2}", logTransInfo2);
	}

	private void ViewModeHandler(object sender, RoomsEvent e)
	{
		LogTransInfo output = new LogTransInfo();
		LogInfo("Start", output);
		int num = 0;
		// Acts only on UpdateReactionFeebBack with exactly three arguments: cell index, feedback
		// type and feeling text. Any other event or argument count only logs Start and End.
		if (e.EventType == RoomsEventType.UpdateReactionFeebBack && e.Arguments != null && e.Arguments.Count() == 3)
		{
			num = (int)e.Arguments[0];
			EFeedbackType feedbackType = (EFeedbackType)e.Arguments[1];
			string feeling = (string)e.Arguments[2];
			// An index at or past Count is ignored, so feedback for a cell not yet in the list is
			// dropped.
			if (num < ViewPortItems.Count)
			{
				ViewPortItems[num]?.ViewPortParticipant?.ReactionsViewModel.UpdateReactionFeedback(output, feedbackType);
				ViewPortItems[num]?.ViewPortParticipant?.ReactionsViewModel.UpdateReactionFeeling(output, feeling);
			}
		}
		LogInfo("End", output);
	}

	protected override void OnInit(LogTransInfo logTransInfo)
	{
		base.OnInit(logTransInfo);
        // Every handler attached here has a matching detach in OnClean, and both must change
        // together.
        base.ViewModelController.OnViewPortList += OnViewPortListUpdated;
        base.ViewModelController.OnSpeakingParticiantUpdated += OnHighlightSpeakerChanged;
        base.ViewModelController.OnHidePagination += OnHidePagination;
        base.ViewModelController.OnShowPagination += OnShowPagination;
		RoomsEventManager.AddHandler(this, RoomsEventType.UpdateReactionFeebBack, ViewModeHandler);
		VisibleParticipantsService.Instance.OnNotifyReport += OnNotifyReportParticipants;
		VisibleParticipantsService.Instance.OnHighlightSpeakerChanged += OnHighlightSpeakerChanged;
		// Called last, after both service handlers are attached.
		VisibleParticipantsService.Instance.ResetDisplay(logTransInfo, base.DeviceId);
	}

	protected override void OnClean(LogTransInfo logTransInfo)
	{
		VisibleParticipantsService.Instance.OnNotifyReport -= OnNotifyReportParticipants;
		VisibleParticipantsService.Instance.OnHighlightSpeakerChanged -= OnHighlightSpeakerChanged;
        base.ViewModelController.OnViewPortList -= OnViewPortListUpdated;
        base.ViewModelController.OnSpeakingParticiantUpdated -= OnHighlightSpeakerChanged;
        base.ViewModelController.OnHidePagination -= OnHidePagination;
        base.ViewModelController.OnShowPagination -= OnShowPagination;
		_rateLimiter.Clean();
		if (_viewPortItems != null && _viewPortItems.Count > 0)
		{
			_viewPortItems.Clear();
		}
		// Removes the RoomsEventManager handler registered for this instance in OnInit.
		RoomsEventManager.RemoveHandler(this);
		base.OnClean(logTransInfo);
	}

	private void OnViewPortListUpdated(List<IViewPortViewModel> participantlist)
	{
		string participantslogstr = $"participantlist count:{participantlist.Count} List:({string.Join("|", participantlist.Select((IViewPortViewModel p) => p.GetLogInfo()))})";
		LogTransInfo transToken = new LogTransInfo();
		LogInfo("Start," + participantslogstr, transToken);
		// The first list is applied synchronously. Later lists are handed to the rate limiter with
		// a 250 ms throttle on the main dispatcher, and each closure captures the list from its
		// own call.
		if (!_participantListUpdated)
		{
			_participantListUpdated = true;
			UpdateViewPortList(transToken, participantlist);
			return;
		}
		_rateLimiter.Throttle(250, delegate
		{
			UpdateViewPortList(transToken, participantlist);
		}, RoomsDispatcherManager.MainDispatcher.CurrentDispatcher);
		LogInfo("End", transToken);
	}

	private void OnNotifyReportParticipants(object sender, TransEntity<string> e)
	{
		LogTransInfo logTransInfo = new LogTransInfo(e.LogTransInfo);
		LogInfo("Start", logTransInfo);
		// Cells whose ModelId is 0 are left out of the report.
		List<long> list = ViewPortItems.Where((IViewPortViewModelBase v) => v.ModelId != 0L).Select((IViewPortViewModelBase v) => v.ModelId).ToList();
		VisibleParticipantsService.Instance.UpdateVisibleParticipants(base.DeviceId, DisplayViewType.Gallery, VisibleSegmentType.GalleryAll, list);
		LogInfo($"End,[VisibleParticipantsService] Reported {list.Count} participants for GalleryAll");
	}

	private void OnHighlightSpeakerChanged(IParticipantViewModel speaker)
	{
		LogTransInfo logTransInfo = new LogTransInfo();
		string text = "Start,sink=";
		string displayName4Log = speaker?.GetLogInfo();
		LogInfo(text + (displayName4Log ?? "Null"), logTransInfo);
		UpdateHiglightParticipant(logTransInfo, speaker);
		LogInfo("End", logTransInfo);
	}

	private void UpdateHiglightParticipant(LogTransInfo logTransInfo, IParticipantViewModel speaker)
	{
		LogTransInfo logTransInfo2 = new LogTransInfo(logTransInfo);
		LogInfo("Start", logTransInfo2);
		// Clears the highlight on every cell first, so at most one cell is highlighted afterwards,
		// and none when speaker is null.
		foreach (IViewPortViewModelBase viewPortItem in ViewPortItems)
		{
			if (viewPortItem.ViewPortParticipant != null)
			{
				viewPortItem.ViewPortParticipant.IsHighlight = false;
			}
		}
		if (speaker == null)
		{
			LogInfo("End,Nobody Speaking,Need Hide HighlightDialog", logTransInfo2);
			return;
		}
		// Uses the first cell whose ModelId equals the speaker's. A speaker with no cell in the
		// gallery leaves nothing highlighted.
		ParticipantViewModel participant = ViewPortItems.Where((IViewPortViewModelBase p) => p.ModelId == speaker.getModelId()).FirstOrDefault()?.ViewPortParticipant;
		if (participant == null)
		{
			LogInfo($"End,sink={speaker.GetLogInfo()}," + $"We Can't find the ModelId={speaker?.getModelId()} in ParticipantItems.So Need Hide HighlightDialog", logTransInfo2);
			return;
		}
		participant.IsHighlight = true;
		LogInfo($"End,Sink={speaker.GetLogInfo()}," + $"Source={participant.DisplayName4Log},I Need HighlightDialog", logTransInfo2);
	}

	public void OnHidePagination()
	{
		PaginationVisibility = false;
		LogInfo("");
	}

	/// <summary>
	/// Sets index and count before visibility, so both values are current when the pagination
	/// becomes visible.
	/// </summary>
	public void OnShowPagination(int index, int count)
	{
		PaginationIndex = index;
		PaginationCount = count;
		PaginationVisibility = true;
		LogInfo($"index={index},count={count}");
	}

	private void UpdateViewPortList(LogTransInfo logTransInfo, List<IViewPortViewModel> viewportlist)
	{
		string participantslogstr = $"participantlist count:{viewportlist.Count} List:({string.Join("|", viewportlist.Select((IViewPortViewModel p) => p.GetLogInfo()))})";
		LogTransInfo baseTransInfo = new LogTransInfo(logTransInfo);
		LogInfo("Start", baseTransInfo);
		// An empty list reports an empty visible set and returns without changing ViewPortItems,
		// so the existing cells stay. It also does not count as the first load.
		if (viewportlist.Count < 1)
		{
			LogInfo($"Return,participantlist count={viewportlist.Count}", baseTransInfo);
			VisibleParticipantsService.Instance.UpdateVisibleParticipants(base.DeviceId, DisplayViewType.Gallery, VisibleSegmentType.GalleryAll, Array.Empty<long>());
			return;
		}
		// Caps the list at GalleryMaxParticipantCount. With a cap of 9 and 12 entries, only the
		// first 9 are kept.
		viewportlist = viewportlist.Take(RoomsApplication.Instance.GalleryMaxParticipantCount).ToList();
		bool flag = false;
		// Marks every existing cell as unseen. Matched cells are set to true in the loop, and any
		// still false are removed afterwards.
		Dictionary<IViewPortViewModelBase, bool> dictionary = ViewPortItems.ToDictionary((IViewPortViewModelBase p) => p, (IViewPortViewModelBase p) => false);
		for (int i = 0; i < Math.Min(RoomsApplication.Instance.GalleryMaxParticipantCount, viewportlist.Count); i++)
		{
			IViewPortViewModel sourceItem = viewportlist[i];
			// Matches on the source participant's ModelId. A source with no participant gives
			// null, equals no ModelId, and so always gets a new cell.
			IViewPortViewModelBase viewPortViewModelBase = ViewPortItems.FirstOrDefault((IViewPortViewModelBase i) => i.ModelId == sourceItem.getViewPortParticiant()?.getModelId());
			if (viewPortViewModelBase == null)
			{
				viewPortViewModelBase = new VideoViewPortViewModel(sourceItem, RoomsHost.Utils.Render.RenderElements.ViewType.GalleryCellView);
				ViewPortItems.Add(viewPortViewModelBase);
				flag = true;
			}
			else
			{
				dictionary[viewPortViewModelBase] = true;
			}
			// Index follows the position in the incoming list. A changed position counts as a
			// change, the same as an add or a remove.
			if (viewPortViewModelBase.Index != i)
			{
				viewPortViewModelBase.Index = i;
				flag = true;
			}
			if (viewPortViewModelBase != null)
			{
				// Each cell's reactions view model gets the total number of displayed
				// participants, for example 9 after the cap above.
				viewPortViewModelBase.ViewPortParticipant?.ReactionsViewModel.UpdateParticipantCount(baseTransInfo, viewportlist.Count);
			}
		}
		// Cells added in this pass are not in the dictionary, so only pre-existing unseen cells
		// are removed.
		foreach (IViewPortViewModelBase item in from d in dictionary
			where !d.Value
			select d.Key)
		{
			ViewPortItems.Remove(item);
			flag = true;
		}
		if (!hasLoadedParticipants)
		{
			hasLoadedParticipants = true;
			RoomsEventManager.Publish(RoomsEventType.MeetingAllParticipantsLoaded);
		}
		// FinishChanged is called only when a cell was added, removed or reindexed.
		if (flag)
		{
			ViewPortItems.FinishChanged();
		}
		// Reports the ids after reconciliation, leaving out cells whose ModelId is 0.
		List<long> list = ViewPortItems.Where((IViewPortViewModelBase v) => v.ModelId != 0L).Select((IViewPortViewModelBase v) => v.ModelId).ToList();
		VisibleParticipantsService.Instance.UpdateVisibleParticipants(base.DeviceId, DisplayViewType.Gallery, VisibleSegmentType.GalleryAll, list);
		// Re-applies the service's current speaker so that new or reordered cells show the right
		// highlight.
		IParticipantViewModel highlightSpeaker = VisibleParticipantsService.Instance.HighlightSpeaker;
		if (highlightSpeaker != null)
		{
			LogInfo($"[Highlight] Re-apply highlight after list update, modelId={highlightSpeaker.getModelId()}", baseTransInfo);
			UpdateHiglightParticipant(baseTransInfo, highlightSpeaker);
		}
		LogInfo($"End,{participantslogstr},[VisibleParticipantsService] Reported {list.Count} participants for GalleryAll", baseTransInfo);
	}
}

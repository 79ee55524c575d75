/*
 * Wraps a source object of the DranoNex assign-moderator view-model interface and turns its
 * callbacks into .NET events. A private sink registered on the source receives each callback. For
 * search mode and PSTN-only it sets the matching property, which raises PropertyChanged, and then
 * raises the matching event; for every other callback it only raises the event. Every other public
 * method forwards to the source and returns its result unchanged, so the source holds all
 * participant, selection and search state. A constructor attaches the sink, and Dispose detaches
 * it, cleans the source and drops it; every forwarding call needs m_source to be non-null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DranoNex;

namespace DranoNex.ViewModels {
public class TsMeetingAssignModeratorViewModel : INotifyPropertyChanged, ITsMeetingAssignModeratorViewModel, IDisposable
{
	/// <summary>
	/// Receives callbacks from the source and passes them to the owning view model through its
	/// private setters and raise methods; it holds only a reference to that view model.
	/// </summary>
	private class TsMeetingAssignModeratorViewModelSink : ITsMeetingAssignModeratorViewModelSink, IDisposable
	{
		private TsMeetingAssignModeratorViewModel m_viewModel;
		
		/// <summary>
		/// The property is set first, so PropertyChanged handlers run before OnIsSearchModel
		/// handlers see the same value.
		/// </summary>
		public virtual void onIsSearchModelUpdated(bool isSearchModel)
		{
			m_viewModel.IsSearchModel = isSearchModel;
			m_viewModel.raise_OnIsSearchModel(isSearchModel);
		}

		public virtual void onHasPstnOnlyUpdated(bool hasPstnOnly)
		{
			m_viewModel.HasPstnOnly = hasPstnOnly;
			m_viewModel.raise_OnHasPstnOnly(hasPstnOnly);
		}

		/// <summary>
		/// Unlike the two updates above, this callback stores nothing; the success flag only
		/// reaches OnAssignModerator handlers.
		/// </summary>
		public virtual void onAssignModerator(bool success)
		{
			m_viewModel.raise_OnAssignModerator(success);
		}

		/// <summary>
		/// The list object received from the source is handed to OnListUpdate handlers as it is.
		/// </summary>
		public virtual void onListUpdate(System.Collections.Generic.List<DranoNex.IParticipantViewModel> participants)
		{
			m_viewModel.raise_OnListUpdate(participants);
		}

		public virtual void onUpdateSearchBar()
		{
			m_viewModel.raise_OnUpdateSearchBar();
		}

		public virtual void shouldLeaveMeeting()
		{
			m_viewModel.raise_ShouldLeaveMeeting();
		}

		public virtual void onNetworkConnectedStatusUpdated(bool status)
		{
			m_viewModel.raise_OnNetworkConnectedStatusUpdated(status);
		}
		
		public TsMeetingAssignModeratorViewModelSink(TsMeetingAssignModeratorViewModel viewModel)
		{
			m_viewModel = viewModel;
		}

		/// <summary>
		/// Only clears the back reference; it does not remove this sink from the source.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_viewModel = null;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Hold the last value either pushed by the sink or read by a property getter.
	/// </summary>
	private bool m_isSearchModel;
	private bool m_hasPstnOnly;
	/// <summary>
	/// The sink this wrapper registered, kept so Dispose and SetViewModelSource can remove exactly
	/// that sink.
	/// </summary>
	private TsMeetingAssignModeratorViewModelSink m_delegate;
	private DranoNex.ITsMeetingAssignModeratorViewModel m_source;

	/// <summary>
	/// Creates its own source through the factory and attaches the sink; it does not call init, so
	/// Init is a separate step.
	/// </summary>
	public TsMeetingAssignModeratorViewModel()
	{
		DranoNex.ITsMeetingAssignModeratorViewModel source = DranoNex.ITsMeetingAssignModeratorViewModel.createInstance();
		m_source = source;
		TsMeetingAssignModeratorViewModelSink sink = new TsMeetingAssignModeratorViewModelSink(this);
		m_delegate = sink;
		m_source.addSink(sink);
	}

	/// <summary>
	/// m_source is still null here, so SetViewModelSource skips the removal and only attaches a new
	/// sink.
	/// </summary>
	public TsMeetingAssignModeratorViewModel(DranoNex.ITsMeetingAssignModeratorViewModel source)
	{
		SetViewModelSource(source);
	}

	/// <summary>
	/// Order matters: the sink is removed before clean() so that no callback lands on a wrapper
	/// being torn down. Calling Dispose twice does nothing, because m_source is already null.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (disposing && m_source != null)
		{
			m_source.removeSink(m_delegate);
			m_delegate = null;
			m_source.clean();
			m_source = null;
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Init and init below both call the source's init, just as Clean and clean both call clean;
	/// Dispose also calls clean itself.
	/// </summary>
	public virtual void Init()
	{
		m_source.init();
	}

	public virtual void Clean()
	{
		m_source.clean();
	}

	// Notifications of properties changed

	public virtual event PropertyChangedEventHandler PropertyChanged;

	// protected members

	protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs value)
	{
		// With no subscribers the call does nothing; every raise method below repeats this null
		// check.
		if (PropertyChanged != null)
		    PropertyChanged(sender, value);
	}

	/// <summary>
	/// Calling this again removes the first sink from the first source before adding a second
	/// one.
	/// </summary>
	public virtual void SetViewModelSource(DranoNex.ITsMeetingAssignModeratorViewModel source)
	{
		if (m_source != null && m_delegate != null)
			m_source.removeSink(m_delegate);
		// A null source makes the addSink call below throw NullReferenceException.
		m_source = source;
		TsMeetingAssignModeratorViewModelSink sink = new TsMeetingAssignModeratorViewModelSink(this);
		m_delegate = sink;
		m_source.addSink(sink);
	}

	// properties
	public virtual bool IsSearchModel
	{
		// Each read asks the source through getIsSearchModel instead of returning the value the
		// sink pushed, and overwrites the cached field with the answer.
		get
		{
			var value = getIsSearchModel() ? true : false;
			m_isSearchModel = value;
			return value ? true : false;
		}
		// Only the sink sets this, and each set raises PropertyChanged even when the value is
		// unchanged.
		private set
		{
			m_isSearchModel = value;
			raise_PropertyChanged(this, new PropertyChangedEventArgs("IsSearchModel"));
		}
	}

	// Notifications of OnIsSearchModel

	public virtual event DranoNex.ITsMeetingAssignModeratorViewModel.OnIsSearchModelDelegate OnIsSearchModel;
	protected virtual void raise_OnIsSearchModel(bool isSearchModel)
	{
		if (OnIsSearchModel != null)
		    OnIsSearchModel(isSearchModel);
	}

	public virtual bool HasPstnOnly
	{
		get
		{
			var value = getHasPstnOnly() ? true : false;
			m_hasPstnOnly = value;
			return value ? true : false;
		}
		private set
		{
			m_hasPstnOnly = value;
			raise_PropertyChanged(this, new PropertyChangedEventArgs("HasPstnOnly"));
		}
	}

	// Notifications of OnHasPstnOnly

	public virtual event DranoNex.ITsMeetingAssignModeratorViewModel.OnHasPstnOnlyDelegate OnHasPstnOnly;
	protected virtual void raise_OnHasPstnOnly(bool hasPstnOnly)
	{
		if (OnHasPstnOnly != null)
		    OnHasPstnOnly(hasPstnOnly);
	}

	// Notifications of OnAssignModerator

	public virtual event DranoNex.ITsMeetingAssignModeratorViewModel.OnAssignModeratorDelegate OnAssignModerator;
	protected virtual void raise_OnAssignModerator(bool success)
	{
		if (OnAssignModerator != null)
		    OnAssignModerator(success);
	}

	// Notifications of OnListUpdate

	public virtual event DranoNex.ITsMeetingAssignModeratorViewModel.OnListUpdateDelegate OnListUpdate;
	protected virtual void raise_OnListUpdate(System.Collections.Generic.List<DranoNex.IParticipantViewModel> participants)
	{
		if (OnListUpdate != null)
		    OnListUpdate(participants);
	}

	// Notifications of OnUpdateSearchBar

	public virtual event DranoNex.ITsMeetingAssignModeratorViewModel.OnUpdateSearchBarDelegate OnUpdateSearchBar;
	protected virtual void raise_OnUpdateSearchBar()
	{
		if (OnUpdateSearchBar != null)
		    OnUpdateSearchBar();
	}

	/// <summary>
	/// Raised when the source calls shouldLeaveMeeting; the wrapper does not call leaveMeeting by
	/// itself.
	/// </summary>
	public virtual event DranoNex.ITsMeetingAssignModeratorViewModel.ShouldLeaveMeetingDelegate ShouldLeaveMeeting;
	protected virtual void raise_ShouldLeaveMeeting()
	{
		if (ShouldLeaveMeeting != null)
		    ShouldLeaveMeeting();
	}

	// Notifications of OnNetworkConnectedStatusUpdated

	public virtual event DranoNex.ITsMeetingAssignModeratorViewModel.OnNetworkConnectedStatusUpdatedDelegate OnNetworkConnectedStatusUpdated;
	protected virtual void raise_OnNetworkConnectedStatusUpdated(bool status)
	{
		if (OnNetworkConnectedStatusUpdated != null)
		    OnNetworkConnectedStatusUpdated(status);
	}

	/// <summary>
	/// These lower-case members implement the same interface the source implements, so this wrapper
	/// can stand in wherever a source is expected.
	/// </summary>
	public virtual void init()
	{
		m_source.init();
	}

	public virtual void clean()
	{
		m_source.clean();
	}

	/// <summary>
	/// Sinks added here go straight to the source and are not tracked, so Dispose removes only
	/// m_delegate.
	/// </summary>
	public virtual void addSink(DranoNex.ITsMeetingAssignModeratorViewModelSink sink)
	{
		m_source.addSink(sink);
	}

	public virtual void removeSink(DranoNex.ITsMeetingAssignModeratorViewModelSink sink)
	{
		m_source.removeSink(sink);
	}

	public virtual bool getIsSearchModel()
	{
		// The ternary yields the same bool the source returned.
		return m_source.getIsSearchModel() ? true : false;
	}

	public virtual bool getHasPstnOnly()
	{
		return m_source.getHasPstnOnly() ? true : false;
	}

	/// <summary>
	/// The section and row lookups pass section and index to the source unchanged, with no bounds
	/// check in this class.
	/// </summary>
	public virtual int numberOfSection()
	{
		return m_source.numberOfSection();
	}

	public virtual DranoNex.EAssignModeratorSectionType sectionType(int section)
	{
		return m_source.sectionType(section);
	}

	public virtual int numberOfRowsInSection(int section)
	{
		return m_source.numberOfRowsInSection(section);
	}

	public virtual DranoNex.IParticipantViewModel cellForRowAtIndex(int section, int index)
	{
		return m_source.cellForRowAtIndex(section, index);
	}

	public virtual int count()
	{
		return m_source.count();
	}

	/// <summary>
	/// Returns nothing; the only success flag this class receives arrives through the sink's
	/// onAssignModerator.
	/// </summary>
	public virtual void assignModerators()
	{
		m_source.assignModerators();
	}

	public virtual void assignNoModerator()
	{
		m_source.assignNoModerator();
	}

	public virtual bool isParticipantSelectedAsModerator(string pid)
	{
		return m_source.isParticipantSelectedAsModerator(pid) ? true : false;
	}

	public virtual long getCheckedCount()
	{
		return m_source.getCheckedCount();
	}

	public virtual System.Collections.Generic.List<DranoNex.IParticipantViewModel> getCheckedParticipantList()
	{
		return m_source.getCheckedParticipantList();
	}

	public virtual void leaveMeeting()
	{
		m_source.leaveMeeting();
	}

	public virtual void loadParticipants()
	{
		m_source.loadParticipants();
	}

	/// <summary>
	/// This class keeps no selection of its own; the pid goes to the source as given.
	/// </summary>
	public virtual void checkParticipant(string pid)
	{
		m_source.checkParticipant(pid);
	}

	public virtual void uncheckParticipant(string pid)
	{
		m_source.uncheckParticipant(pid);
	}

	public virtual bool isCurrentUserHostOrModerator()
	{
		return m_source.isCurrentUserHostOrModerator() ? true : false;
	}

	/// <summary>
	/// The filter is forwarded unchanged and the method returns nothing.
	/// </summary>
	public virtual void search(string filter)
	{
		m_source.search(filter);
	}

	/// <summary>
	/// Returns a fresh source from the same factory the parameterless constructor uses, without
	/// storing it or attaching a sink.
	/// </summary>
	private DranoNex.ITsMeetingAssignModeratorViewModel CreateTargetInstance()
	{
	    return DranoNex.ITsMeetingAssignModeratorViewModel.createInstance();
	}
}

}

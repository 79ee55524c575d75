/*
 * Wraps a source object of the DranoNex participants-operation view-model interface and passes its
 * two callbacks on as .NET events. A private sink registered on the source stores a new
 * participant count through the ParticipantsCount setter, which raises PropertyChanged, and then
 * raises OnParticipantsCount; a list update only raises OnParticipantsListUpdate. Mute, share,
 * lock, stats and paging calls forward to the source unchanged. A constructor attaches the sink,
 * and Dispose detaches it, cleans the source and clears m_source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DranoNex;

namespace DranoNex.ViewModels {
public class TsMeetingParticipantsOperationViewModel : INotifyPropertyChanged, ITsMeetingParticipantsOperationViewModel, IDisposable
{
	/// <summary>
	/// Holds only a back reference to the owning view model and calls its private setter and raise
	/// methods.
	/// </summary>
	private class TsMeetingParticipantsOperationViewModelSink : ITsMeetingParticipantsOperationViewModelSink, IDisposable
	{
		private TsMeetingParticipantsOperationViewModel m_viewModel;
		
		/// <summary>
		/// Setting the property first means PropertyChanged handlers run before OnParticipantsCount
		/// handlers.
		/// </summary>
		public virtual void onParticipantsCountUpdated(int participantsCount)
		{
			m_viewModel.ParticipantsCount = participantsCount;
			m_viewModel.raise_OnParticipantsCount(participantsCount);
		}

		public virtual void onParticipantsListUpdate()
		{
			m_viewModel.raise_OnParticipantsListUpdate();
		}
		
		public TsMeetingParticipantsOperationViewModelSink(TsMeetingParticipantsOperationViewModel viewModel)
		{
			m_viewModel = viewModel;
		}

		/// <summary>
		/// Clears the back reference without removing the sink from the source.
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
	/// Last count pushed by the sink or read by the getter.
	/// </summary>
	private int m_participantsCount;
	/// <summary>
	/// The registered sink, kept so that Dispose and SetViewModelSource can remove it.
	/// </summary>
	private TsMeetingParticipantsOperationViewModelSink m_delegate;
	private DranoNex.ITsMeetingParticipantsOperationViewModel m_source;

	/// <summary>
	/// Builds its own source through the factory and registers the sink; init is left to Init.
	/// </summary>
	public TsMeetingParticipantsOperationViewModel()
	{
		DranoNex.ITsMeetingParticipantsOperationViewModel source = DranoNex.ITsMeetingParticipantsOperationViewModel.createInstance();
		m_source = source;
		TsMeetingParticipantsOperationViewModelSink sink = new TsMeetingParticipantsOperationViewModelSink(this);
		m_delegate = sink;
		m_source.addSink(sink);
	}

	/// <summary>
	/// m_source starts null, so only the attach part of SetViewModelSource runs; a null source
	/// throws at addSink.
	/// </summary>
	public TsMeetingParticipantsOperationViewModel(DranoNex.ITsMeetingParticipantsOperationViewModel source)
	{
		SetViewModelSource(source);
	}

	/// <summary>
	/// The sink is removed before clean(), so teardown cannot call back into this object; a second
	/// Dispose does nothing because m_source is null.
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
	/// Init and init both reach the source's init, just as Clean and clean both reach clean.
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
		// Raises nothing when no handler is attached.
		if (PropertyChanged != null)
		    PropertyChanged(sender, value);
	}

	/// <summary>
	/// Each call removes the earlier sink, then registers a new one and keeps it for removal.
	/// </summary>
	public virtual void SetViewModelSource(DranoNex.ITsMeetingParticipantsOperationViewModel source)
	{
		if (m_source != null && m_delegate != null)
			m_source.removeSink(m_delegate);
		m_source = source;
		TsMeetingParticipantsOperationViewModelSink sink = new TsMeetingParticipantsOperationViewModelSink(this);
		m_delegate = sink;
		m_source.addSink(sink);
	}

	// properties
	public virtual int ParticipantsCount
	{
		// Reads the count from the source each time rather than returning the value the sink
		// stored, and refreshes the field on the way.
		get
		{
			var value = getParticipantsCount();
			m_participantsCount = value;
			return value;
		}
		// Only the sink sets this; every set raises PropertyChanged, whether the value changed or
		// not.
		private set
		{
			m_participantsCount = value;
			raise_PropertyChanged(this, new PropertyChangedEventArgs("ParticipantsCount"));
		}
	}

	// Notifications of OnParticipantsCount

	public virtual event DranoNex.ITsMeetingParticipantsOperationViewModel.OnParticipantsCountDelegate OnParticipantsCount;
	protected virtual void raise_OnParticipantsCount(int participantsCount)
	{
		if (OnParticipantsCount != null)
		    OnParticipantsCount(participantsCount);
	}

	public virtual event DranoNex.ITsMeetingParticipantsOperationViewModel.OnParticipantsListUpdateDelegate OnParticipantsListUpdate;
	protected virtual void raise_OnParticipantsListUpdate()
	{
		if (OnParticipantsListUpdate != null)
		    OnParticipantsListUpdate();
	}

	public virtual void init()
	{
		m_source.init();
	}

	public virtual void clean()
	{
		m_source.clean();
	}

	/// <summary>
	/// Sinks added this way are not tracked, so Dispose removes only m_delegate.
	/// </summary>
	public virtual void addSink(DranoNex.ITsMeetingParticipantsOperationViewModelSink sink)
	{
		m_source.addSink(sink);
	}

	public virtual void removeSink(DranoNex.ITsMeetingParticipantsOperationViewModelSink sink)
	{
		m_source.removeSink(sink);
	}

	/// <summary>
	/// Both flags go to the source as given; this class adds no logic to the mute, share or lock
	/// calls.
	/// </summary>
	public virtual void audioMuteAll(bool muteAll, bool disable)
	{
		m_source.audioMuteAll(muteAll, disable);
	}

	public virtual void videoMuteAll(bool muteAll, bool disable)
	{
		m_source.videoMuteAll(muteAll, disable);
	}

	public virtual void showAllParticipants()
	{
		m_source.showAllParticipants();
	}

	public virtual void allowEveryoneShare(bool allow)
	{
		m_source.allowEveryoneShare(allow);
	}

	public virtual void lockOrUnlockMeeting(bool allowJoin)
	{
		m_source.lockOrUnlockMeeting(allowJoin);
	}

	public virtual void updateParticipantAudioStats(DranoNex.IParticipantViewModel participant)
	{
		m_source.updateParticipantAudioStats(participant);
	}

	public virtual void updateParticipantVideoStats(DranoNex.IParticipantViewModel participant)
	{
		m_source.updateParticipantVideoStats(participant);
	}

	public virtual void loadParticipantsList()
	{
		m_source.loadParticipantsList();
	}

	/// <summary>
	/// The page start and page count pass through unchanged, with no range check in this class.
	/// </summary>
	public virtual System.Collections.Generic.List<DranoNex.IParticipantOperationViewModel> getParticipantsByPageIndex(int beginPageIndex, int pageCount)
	{
		return m_source.getParticipantsByPageIndex(beginPageIndex, pageCount);
	}

	public virtual int getParticipantsCount()
	{
		return m_source.getParticipantsCount();
	}

	/// <summary>
	/// Makes a new source from the factory without storing it or attaching a sink.
	/// </summary>
	private DranoNex.ITsMeetingParticipantsOperationViewModel CreateTargetInstance()
	{
	    return DranoNex.ITsMeetingParticipantsOperationViewModel.createInstance();
	}
}

}

/*
 * Wraps an ISipMeetingViewModel source, forwarding every query and command to it and exposing its
 * callbacks as .NET events. A nested SipMeetingViewModelSink is registered with the source, and
 * each of its callbacks raises one event here: join, in-meeting, leave, connect, layout mode and
 * multi-display action. Unlike a property-backed wrapper, nothing in this class calls
 * raise_PropertyChanged, so subscribers get data only through the typed events. Either constructor
 * attaches a source and sink, SetViewModelSource swaps them, and Dispose detaches the sink and
 * cleans the source, after which forwarding calls throw NullReferenceException.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DranoNex.ViewModels
{
	/// <summary>
	/// Each forwarding member ends with GC.KeepAlive(this), so the wrapper stays reachable until
	/// its call into m_source returns.
	/// </summary>
	public class SipMeetingViewModel : INotifyPropertyChanged, ISipMeetingViewModel, IDisposable
	{
		/// <summary>
		/// A null source fails at the addSink call inside SetViewModelSource. Because that method
		/// is virtual, a subclass override runs before the subclass constructor body.
		/// </summary>
		public SipMeetingViewModel( ISipMeetingViewModel source )
		{
			this.SetViewModelSource( source );
		}
		public SipMeetingViewModel()
		{
			// Gets a fresh source from the interface's static createInstance. Nothing is
			// registered yet, so no earlier sink needs removing.
			ISipMeetingViewModel source = ISipMeetingViewModel.createInstance();
			GC.KeepAlive(this);
			this.m_source = source;
			SipMeetingViewModelSink sink = new SipMeetingViewModelSink(this);
			this.m_delegate = sink;
			// Without this registration the source has no route back into this object, and no
			// On... event would ever fire.
			this.m_source.addSink(sink);
			GC.KeepAlive(this);
		}
		private void DisposeCommon()
		{
			// Returning when m_source is null makes repeated Dispose calls harmless.
			if (this.m_source == null)
			{
				return;
			}
			// The sink is detached before clean() runs on the source, and both references are
			// cleared last.
			this.m_source.removeSink(this.m_delegate);
			this.m_delegate = null;
			this.m_source.clean();
			this.m_source = null;
		}
		/// <summary>
		/// Init and Clean forward to the same source methods as init and clean. Clean keeps the
		/// source attached, whereas Dispose releases it.
		/// </summary>
		public virtual void Init()
		{
			this.m_source.init();
			GC.KeepAlive(this);
		}
		public virtual void Clean()
		{
			this.m_source.clean();
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Removes the sink from a source set earlier, so repeated calls leave only the latest
		/// source raising into this object.
		/// </summary>
		public virtual void SetViewModelSource( ISipMeetingViewModel source )
		{
			if (this.m_source != null && this.m_delegate != null)
			{
				this.m_source.removeSink(this.m_delegate);
			}
			this.m_source = source;
			SipMeetingViewModelSink sink = new SipMeetingViewModelSink(this);
			this.m_delegate = sink;
			this.m_source.addSink(sink);
			GC.KeepAlive(this);
		}
		private PropertyChangedEventHandler m_propertyChanged = null;
		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			// Synchronized takes a lock on this instance, so concurrent subscribe and unsubscribe
			// calls cannot overwrite each other's combined delegate.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_propertyChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				// Removing a handler that was never added leaves the list as it was; if it was
				// added twice, one copy is removed.
				m_propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_propertyChanged, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected virtual void raise_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			// The local copy guards against the field becoming null on another thread between the
			// check and the invocation.
			PropertyChangedEventHandler handler = m_propertyChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}
		private ISipMeetingViewModel.OnJoinSipMeetingDelegate m_onJoinSipMeeting = null;
		public virtual event ISipMeetingViewModel.OnJoinSipMeetingDelegate OnJoinSipMeeting
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onJoinSipMeeting = (ISipMeetingViewModel.OnJoinSipMeetingDelegate)Delegate.Combine(m_onJoinSipMeeting, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onJoinSipMeeting = (ISipMeetingViewModel.OnJoinSipMeetingDelegate)Delegate.Remove(m_onJoinSipMeeting, value);
				GC.KeepAlive(this);
			}
		}
		/// <summary>
		/// meetId is handed to subscribers unchanged, whatever the sink received.
		/// </summary>
		[SpecialName]
		protected virtual void raise_OnJoinSipMeeting( string meetId )
		{
			ISipMeetingViewModel.OnJoinSipMeetingDelegate handler = m_onJoinSipMeeting;
			if (handler != null)
			{
				handler(meetId);
			}
		}
		private ISipMeetingViewModel.OnInSipMeetingDelegate m_onInSipMeeting = null;
		public virtual event ISipMeetingViewModel.OnInSipMeetingDelegate OnInSipMeeting
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onInSipMeeting = (ISipMeetingViewModel.OnInSipMeetingDelegate)Delegate.Combine(m_onInSipMeeting, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onInSipMeeting = (ISipMeetingViewModel.OnInSipMeetingDelegate)Delegate.Remove(m_onInSipMeeting, value);
				GC.KeepAlive(this);
			}
		}
		/// <summary>
		/// This event and the leave and connect events carry no arguments, so a handler learns only
		/// that the callback happened.
		/// </summary>
		[SpecialName]
		protected virtual void raise_OnInSipMeeting()
		{
			ISipMeetingViewModel.OnInSipMeetingDelegate handler = m_onInSipMeeting;
			if (handler != null)
			{
				handler();
			}
		}
		private ISipMeetingViewModel.OnLeaveSipMeetingDelegate m_onLeaveSipMeeting = null;
		public virtual event ISipMeetingViewModel.OnLeaveSipMeetingDelegate OnLeaveSipMeeting
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onLeaveSipMeeting = (ISipMeetingViewModel.OnLeaveSipMeetingDelegate)Delegate.Combine(m_onLeaveSipMeeting, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onLeaveSipMeeting = (ISipMeetingViewModel.OnLeaveSipMeetingDelegate)Delegate.Remove(m_onLeaveSipMeeting, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected virtual void raise_OnLeaveSipMeeting()
		{
			ISipMeetingViewModel.OnLeaveSipMeetingDelegate handler = m_onLeaveSipMeeting;
			if (handler != null)
			{
				handler();
			}
		}
		private ISipMeetingViewModel.OnConnectSipMeetingDelegate m_onConnectSipMeeting = null;
		public virtual event ISipMeetingViewModel.OnConnectSipMeetingDelegate OnConnectSipMeeting
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onConnectSipMeeting = (ISipMeetingViewModel.OnConnectSipMeetingDelegate)Delegate.Combine(m_onConnectSipMeeting, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onConnectSipMeeting = (ISipMeetingViewModel.OnConnectSipMeetingDelegate)Delegate.Remove(m_onConnectSipMeeting, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected virtual void raise_OnConnectSipMeeting()
		{
			ISipMeetingViewModel.OnConnectSipMeetingDelegate handler = m_onConnectSipMeeting;
			if (handler != null)
			{
				handler();
			}
		}
		private ISipMeetingViewModel.OnUpdateLayoutUiModeDelegate m_onUpdateLayoutUiMode = null;
		public virtual event ISipMeetingViewModel.OnUpdateLayoutUiModeDelegate OnUpdateLayoutUiMode
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onUpdateLayoutUiMode = (ISipMeetingViewModel.OnUpdateLayoutUiModeDelegate)Delegate.Combine(m_onUpdateLayoutUiMode, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onUpdateLayoutUiMode = (ISipMeetingViewModel.OnUpdateLayoutUiModeDelegate)Delegate.Remove(m_onUpdateLayoutUiMode, value);
				GC.KeepAlive(this);
			}
		}
		/// <summary>
		/// Both arguments are passed to subscribers exactly as the sink received them.
		/// </summary>
		[SpecialName]
		protected virtual void raise_OnUpdateLayoutUiMode( string displayId, ESipLayoutUiMode mode )
		{
			ISipMeetingViewModel.OnUpdateLayoutUiModeDelegate handler = m_onUpdateLayoutUiMode;
			if (handler != null)
			{
				handler(displayId, mode);
			}
		}
		private ISipMeetingViewModel.OnUpdateMultiDisplayActionDelegate m_onUpdateMultiDisplayAction = null;
		public virtual event ISipMeetingViewModel.OnUpdateMultiDisplayActionDelegate OnUpdateMultiDisplayAction
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onUpdateMultiDisplayAction = (ISipMeetingViewModel.OnUpdateMultiDisplayActionDelegate)Delegate.Combine(m_onUpdateMultiDisplayAction, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onUpdateMultiDisplayAction = (ISipMeetingViewModel.OnUpdateMultiDisplayActionDelegate)Delegate.Remove(m_onUpdateMultiDisplayAction, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected virtual void raise_OnUpdateMultiDisplayAction( EMultiDisplayAction action )
		{
			ISipMeetingViewModel.OnUpdateMultiDisplayActionDelegate handler = m_onUpdateMultiDisplayAction;
			if (handler != null)
			{
				handler(action);
			}
		}
		public virtual void init()
		{
			this.m_source.init();
			GC.KeepAlive(this);
		}
		public virtual void clean()
		{
			this.m_source.clean();
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Sinks added here are registered on the source itself and bypass this wrapper's events.
		/// </summary>
		public virtual void addSink( ISipMeetingViewModelSink sink )
		{
			this.m_source.addSink(sink);
			GC.KeepAlive(this);
		}
		public virtual void removeSink( ISipMeetingViewModelSink sink )
		{
			this.m_source.removeSink(sink);
			GC.KeepAlive(this);
		}
		public virtual string getCurrentSipMeetingType()
		{
			string result = this.m_source.getCurrentSipMeetingType();
			GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// Takes a display id, so the source answers layout mode, and thumbnail visibility below,
		/// separately for each display.
		/// </summary>
		public virtual ESipLayoutUiMode getDisplayUiLayoutMode( string displayId )
		{
			ESipLayoutUiMode result = this.m_source.getDisplayUiLayoutMode(displayId);
			GC.KeepAlive(this);
			return result;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getSelfViewThumbnailVisibleByDisplay( string displayId )
		{
			bool result = this.m_source.getSelfViewThumbnailVisibleByDisplay(displayId);
			GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// The viewport is created by the source. cleanSipViewPort takes a view type together with
		/// a viewport, so a caller needs to keep the type a viewport was created with.
		/// </summary>
		public virtual IViewPortViewModel createSipViewPort( ESipVideoViewType sipVideoViewType, [MarshalAs(UnmanagedType.U1)] bool isRoom, string displayName )
		{
			IViewPortViewModel result = this.m_source.createSipViewPort(sipVideoViewType, isRoom, displayName);
			GC.KeepAlive(this);
			return result;
		}
		public virtual void cleanSipViewPort( ESipVideoViewType sipVideoViewType, IViewPortViewModel sipViewPort )
		{
			this.m_source.cleanSipViewPort(sipVideoViewType, sipViewPort);
			GC.KeepAlive(this);
		}
		public virtual IThumbnailViewModel createSipThumbnail()
		{
			IThumbnailViewModel result = this.m_source.createSipThumbnail();
			GC.KeepAlive(this);
			return result;
		}
		private ISipMeetingViewModel CreateTargetInstance()
		{
			ISipMeetingViewModel result = ISipMeetingViewModel.createInstance();
			GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// Only disposing == true releases the source; false does nothing.
		/// </summary>
		protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			if (disposing)
			{
				this.DisposeCommon();
			}
		}
		public void Dispose()
		{
			Dispose(true);
			// Once disposed, the instance no longer needs finalization, and SuppressFinalize tells
			// the runtime so.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Bridges source callbacks into the owning view model's protected raise_ methods, which it
		/// can reach because it is nested in that class.
		/// </summary>
		private class SipMeetingViewModelSink : ISipMeetingViewModelSink, IDisposable
		{
			private SipMeetingViewModel m_viewModel;
			public SipMeetingViewModelSink( SipMeetingViewModel viewModel )
			{
				this.m_viewModel = viewModel;
			}
			private void DisposeCommon()
			{
				// Once cleared, any later callback through this sink throws
				// NullReferenceException.
				this.m_viewModel = null;
			}
			public virtual void onJoinSipMeeting( string meetId )
			{
				// Every callback maps to exactly one raise_ call and changes no state on the view
				// model.
				this.m_viewModel.raise_OnJoinSipMeeting(meetId);
				GC.KeepAlive(this);
			}
			public virtual void onInSipMeeting()
			{
				this.m_viewModel.raise_OnInSipMeeting();
				GC.KeepAlive(this);
			}
			public virtual void onLeaveSipMeeting()
			{
				this.m_viewModel.raise_OnLeaveSipMeeting();
				GC.KeepAlive(this);
			}
			public virtual void onConnectSipMeeting()
			{
				this.m_viewModel.raise_OnConnectSipMeeting();
				GC.KeepAlive(this);
			}
			public virtual void onUpdateLayoutUiMode( string displayId, ESipLayoutUiMode mode )
			{
				this.m_viewModel.raise_OnUpdateLayoutUiMode(displayId, mode);
				GC.KeepAlive(this);
			}
			public virtual void onUpdateMultiDisplayAction( EMultiDisplayAction action )
			{
				this.m_viewModel.raise_OnUpdateMultiDisplayAction(action);
				GC.KeepAlive(this);
			}
			protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
			{
				if (disposing)
				{
					this.DisposeCommon();
				}
			}
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
				GC.KeepAlive(this);
			}
		}
		/// <summary>
		/// The sink this wrapper registered with m_source, stored so that SetViewModelSource and
		/// Dispose can remove it.
		/// </summary>
		private SipMeetingViewModelSink m_delegate;
		/// <summary>
		/// The object every call is forwarded to; null only after Dispose.
		/// </summary>
		private ISipMeetingViewModel m_source;
	} //end of class SipMeetingViewModel
} //end of namespace DranoNex.ViewModels

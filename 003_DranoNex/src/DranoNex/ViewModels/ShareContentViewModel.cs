/*
 * Wraps an IShareContentViewModel source so its share-content state can be bound through
 * INotifyPropertyChanged and ordinary .NET events. Query and command methods pass straight through
 * to m_source. Notifications travel the other way: the source calls the nested
 * ShareContentViewModelSink, which sets ShareViewPort or TextualSpeakingIndicator (raising
 * PropertyChanged) and then raises the matching typed event. m_source and m_delegate are the
 * shared state: either constructor attaches a source and sink, SetViewModelSource swaps them, and
 * Dispose detaches the sink and cleans the source, after which any forwarding call throws
 * NullReferenceException.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DranoNex.ViewModels
{
	/// <summary>
	/// Every forwarding member ends with GC.KeepAlive(this), which keeps this wrapper reachable
	/// until its call into m_source has returned.
	/// </summary>
	public class ShareContentViewModel : INotifyPropertyChanged, IShareContentViewModel, IDisposable
	{
		/// <summary>
		/// source must not be null, because SetViewModelSource calls addSink on it.
		/// SetViewModelSource is virtual, so a subclass override runs here, before that subclass's
		/// own constructor body.
		/// </summary>
		public ShareContentViewModel( IShareContentViewModel source )
		{
			this.SetViewModelSource( source );
		}
		public ShareContentViewModel()
		{
			// Builds its own source through the interface's static createInstance. Both fields
			// start null here, so unlike SetViewModelSource there is no earlier sink to remove
			// first.
			IShareContentViewModel source = IShareContentViewModel.createInstance();
			GC.KeepAlive(this);
			this.m_source = source;
			ShareContentViewModelSink sink = new ShareContentViewModelSink(this);
			this.m_delegate = sink;
			// This registration is what links source notifications to this object's properties and
			// events; without it none of the On... events would fire.
			this.m_source.addSink(sink);
			GC.KeepAlive(this);
		}
		private void DisposeCommon()
		{
			// An early return when m_source is already null makes a second Dispose do nothing.
			if (this.m_source == null)
			{
				return;
			}
			// The sink is removed before clean() is called, so the source no longer lists it while
			// it cleans up; both fields are nulled only afterwards.
			this.m_source.removeSink(this.m_delegate);
			this.m_delegate = null;
			this.m_source.clean();
			this.m_source = null;
		}
		/// <summary>
		/// Init and Clean make the same source calls as init and clean below. Clean leaves the
		/// source and sink attached, unlike Dispose.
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
		/// Removes the sink from any earlier source before replacing m_source, so calling this
		/// twice leaves only the new source able to raise events here.
		/// </summary>
		public virtual void SetViewModelSource( IShareContentViewModel source )
		{
			if (this.m_source != null && this.m_delegate != null)
			{
				this.m_source.removeSink(this.m_delegate);
			}
			this.m_source = source;
			ShareContentViewModelSink sink = new ShareContentViewModelSink(this);
			this.m_delegate = sink;
			this.m_source.addSink(sink);
			GC.KeepAlive(this);
		}
		private PropertyChangedEventHandler m_propertyChanged = null;
		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			// Synchronized locks on this instance, so concurrent add and remove calls cannot lose
			// a handler while the combined delegate is rebuilt. Combine with a null list yields
			// just the new handler, and adding the same handler twice makes it run twice.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_propertyChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				// Delegate.Remove drops the last matching occurrence and leaves the list unchanged
				// if value was never added.
				m_propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_propertyChanged, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected virtual void raise_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			// Reading the field into a local first means a remove on another thread between the
			// null check and the call cannot turn it into a null invocation.
			PropertyChangedEventHandler handler = m_propertyChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}
		private IViewPortViewModel m_shareViewPort = null;
		/// <summary>
		/// Each read asks the source again through the virtual getShareViewPort and stores the
		/// answer in m_shareViewPort without raising PropertyChanged. Only the private setter,
		/// which the sink calls, raises it.
		/// </summary>
		public virtual IViewPortViewModel ShareViewPort
		{
			get
			{
				IViewPortViewModel result = this.getShareViewPort();
				this.m_shareViewPort = result;
				return result;
			}
			private set
			{
				this.m_shareViewPort = value;
				raise_PropertyChanged(this, new PropertyChangedEventArgs("ShareViewPort"));
			}
		}
		/// <summary>
		/// Holds the OnShareViewPort subscribers; add and remove use the same locked Combine/Remove
		/// pattern as PropertyChanged.
		/// </summary>
		private IShareContentViewModel.OnShareViewPortDelegate m_onShareViewPort = null;
		public virtual event IShareContentViewModel.OnShareViewPortDelegate OnShareViewPort
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onShareViewPort = (IShareContentViewModel.OnShareViewPortDelegate)Delegate.Combine(m_onShareViewPort, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onShareViewPort = (IShareContentViewModel.OnShareViewPortDelegate)Delegate.Remove(m_onShareViewPort, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected virtual void raise_OnShareViewPort( IViewPortViewModel shareViewPort )
		{
			IShareContentViewModel.OnShareViewPortDelegate handler = m_onShareViewPort;
			if (handler != null)
			{
				handler(shareViewPort);
			}
		}
		private IParticipantViewModel m_textualSpeakingIndicator = null;
		/// <summary>
		/// Behaves like ShareViewPort: every read queries getTextualSpeakingIndicator, and only a
		/// sink-driven set notifies.
		/// </summary>
		public virtual IParticipantViewModel TextualSpeakingIndicator
		{
			get
			{
				IParticipantViewModel result = this.getTextualSpeakingIndicator();
				this.m_textualSpeakingIndicator = result;
				return result;
			}
			private set
			{
				this.m_textualSpeakingIndicator = value;
				raise_PropertyChanged(this, new PropertyChangedEventArgs("TextualSpeakingIndicator"));
			}
		}
		private IShareContentViewModel.OnTextualSpeakingIndicatorDelegate m_onTextualSpeakingIndicator = null;
		public virtual event IShareContentViewModel.OnTextualSpeakingIndicatorDelegate OnTextualSpeakingIndicator
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onTextualSpeakingIndicator = (IShareContentViewModel.OnTextualSpeakingIndicatorDelegate)Delegate.Combine(m_onTextualSpeakingIndicator, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onTextualSpeakingIndicator = (IShareContentViewModel.OnTextualSpeakingIndicatorDelegate)Delegate.Remove(m_onTextualSpeakingIndicator, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected virtual void raise_OnTextualSpeakingIndicator( IParticipantViewModel textualSpeakingIndicator )
		{
			IShareContentViewModel.OnTextualSpeakingIndicatorDelegate handler = m_onTextualSpeakingIndicator;
			if (handler != null)
			{
				handler(textualSpeakingIndicator);
			}
		}
		private IShareContentViewModel.OnIsContentOnlyChangedDelegate m_onIsContentOnlyChanged = null;
		public virtual event IShareContentViewModel.OnIsContentOnlyChangedDelegate OnIsContentOnlyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onIsContentOnlyChanged = (IShareContentViewModel.OnIsContentOnlyChangedDelegate)Delegate.Combine(m_onIsContentOnlyChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onIsContentOnlyChanged = (IShareContentViewModel.OnIsContentOnlyChangedDelegate)Delegate.Remove(m_onIsContentOnlyChanged, value);
				GC.KeepAlive(this);
			}
		}
		/// <summary>
		/// MarshalAs U1 marshals the bool as a single byte when it crosses into unmanaged code; the
		/// same attribute appears on the other bool members.
		/// </summary>
		[SpecialName]
		protected virtual void raise_OnIsContentOnlyChanged( [MarshalAs(UnmanagedType.U1)] bool isContentOnly )
		{
			IShareContentViewModel.OnIsContentOnlyChangedDelegate handler = m_onIsContentOnlyChanged;
			if (handler != null)
			{
				handler(isContentOnly);
			}
		}
		private IShareContentViewModel.OnScreenSharingUpdateDelegate m_onScreenSharingUpdate = null;
		public virtual event IShareContentViewModel.OnScreenSharingUpdateDelegate OnScreenSharingUpdate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onScreenSharingUpdate = (IShareContentViewModel.OnScreenSharingUpdateDelegate)Delegate.Combine(m_onScreenSharingUpdate, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onScreenSharingUpdate = (IShareContentViewModel.OnScreenSharingUpdateDelegate)Delegate.Remove(m_onScreenSharingUpdate, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected virtual void raise_OnScreenSharingUpdate( [MarshalAs(UnmanagedType.U1)] bool isSharingMinimize )
		{
			IShareContentViewModel.OnScreenSharingUpdateDelegate handler = m_onScreenSharingUpdate;
			if (handler != null)
			{
				handler(isSharingMinimize);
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
		/// Sinks added here go directly to the source, so they receive its callbacks themselves
		/// rather than through this wrapper's events.
		/// </summary>
		public virtual void addSink( IShareContentViewModelSink sink )
		{
			this.m_source.addSink(sink);
			GC.KeepAlive(this);
		}
		public virtual void removeSink( IShareContentViewModelSink sink )
		{
			this.m_source.removeSink(sink);
			GC.KeepAlive(this);
		}
		public virtual IViewPortViewModel getShareViewPort()
		{
			IViewPortViewModel result = this.m_source.getShareViewPort();
			GC.KeepAlive(this);
			return result;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool getIsContentOnly()
		{
			bool result = this.m_source.getIsContentOnly();
			GC.KeepAlive(this);
			return result;
		}
		public virtual IParticipantViewModel getTextualSpeakingIndicator()
		{
			IParticipantViewModel result = this.m_source.getTextualSpeakingIndicator();
			GC.KeepAlive(this);
			return result;
		}
		public virtual IThumbnailViewModel getThumbnail()
		{
			IThumbnailViewModel result = this.m_source.getThumbnail();
			GC.KeepAlive(this);
			return result;
		}
		public virtual void bindDisplayInfo( string id )
		{
			this.m_source.bindDisplayInfo(id);
			GC.KeepAlive(this);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool isWhiteboardSharing()
		{
			bool result = this.m_source.isWhiteboardSharing();
			GC.KeepAlive(this);
			return result;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool isPresentationMode()
		{
			bool result = this.m_source.isPresentationMode();
			GC.KeepAlive(this);
			return result;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool isHDMISharing()
		{
			bool result = this.m_source.isHDMISharing();
			GC.KeepAlive(this);
			return result;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool isAirplaySharing()
		{
			bool result = this.m_source.isAirplaySharing();
			GC.KeepAlive(this);
			return result;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool isCameraSharingOrPreview()
		{
			bool result = this.m_source.isCameraSharingOrPreview();
			GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// Both sizes reach the source exactly as given; this wrapper does no range check.
		/// </summary>
		public virtual void setScreenSharingCellSize( double width, double height )
		{
			this.m_source.setScreenSharingCellSize(width, height);
			GC.KeepAlive(this);
		}
		private IShareContentViewModel CreateTargetInstance()
		{
			IShareContentViewModel result = IShareContentViewModel.createInstance();
			GC.KeepAlive(this);
			return result;
		}
		/// <summary>
		/// Only the disposing path releases anything; a call with false does nothing.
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
			// Stops the runtime from finalizing this instance once Dispose has run.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Receives the source's callbacks and turns them into property updates and events on the
		/// owning view model. Being nested lets it call that class's protected raise_ methods and
		/// private property setters.
		/// </summary>
		private class ShareContentViewModelSink : IShareContentViewModelSink, IDisposable
		{
			private ShareContentViewModel m_viewModel;
			public ShareContentViewModelSink( ShareContentViewModel viewModel )
			{
				this.m_viewModel = viewModel;
			}
			private void DisposeCommon()
			{
				// After this, any further callback through this sink throws
				// NullReferenceException, because m_viewModel is null.
				this.m_viewModel = null;
			}
			public virtual void onShareViewPortUpdated( IViewPortViewModel shareViewPort )
			{
				// The property is set first, so PropertyChanged subscribers see the new value
				// before OnShareViewPort handlers are called with it.
				this.m_viewModel.ShareViewPort = shareViewPort;
				this.m_viewModel.raise_OnShareViewPort(shareViewPort);
				GC.KeepAlive(this);
			}
			public virtual void onTextualSpeakingIndicatorUpdated( IParticipantViewModel textualSpeakingIndicator )
			{
				this.m_viewModel.TextualSpeakingIndicator = textualSpeakingIndicator;
				this.m_viewModel.raise_OnTextualSpeakingIndicator(textualSpeakingIndicator);
				GC.KeepAlive(this);
			}
			public virtual void onIsContentOnlyChanged( [MarshalAs(UnmanagedType.U1)] bool isContentOnly )
			{
				// No property stores this value, so only the typed event fires and PropertyChanged
				// does not; the current value has to be read through getIsContentOnly.
				this.m_viewModel.raise_OnIsContentOnlyChanged(isContentOnly);
				GC.KeepAlive(this);
			}
			public virtual void onScreenSharingUpdate( [MarshalAs(UnmanagedType.U1)] bool isSharingMinimize )
			{
				this.m_viewModel.raise_OnScreenSharingUpdate(isSharingMinimize);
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
		/// The one sink this wrapper registered with m_source, kept so that exactly that sink can
		/// be removed again.
		/// </summary>
		private ShareContentViewModelSink m_delegate;
		/// <summary>
		/// Target of every forwarding call; null only after Dispose.
		/// </summary>
		private IShareContentViewModel m_source;
	} //end of class ShareContentViewModel
} //end of namespace DranoNex.ViewModels

/*
 * Wraps an IParticipantOperationViewModel source and answers every query by forwarding it to
 * m_source without caching, so each call reflects the source's current state. A nested
 * ParticipantOperationViewModelSink is registered on the source and relays headshot and
 * participant updates into this object's OnHeadShotUrlUpdated and OnParticipantUpdate events. A
 * source is attached by the one-argument constructor or by SetViewModelSource, and Dispose
 * detaches and cleans it. GC.KeepAlive(this) follows each forwarded call so the wrapper stays
 * reachable until the call returns.
 */
using System;
using DranoNex;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex.ViewModels
{
	public class ParticipantOperationViewModel : INotifyPropertyChanged, IParticipantOperationViewModel, IDisposable
	{
		#region IParticipantOperationViewModel members
		public virtual event PropertyChangedEventHandler PropertyChanged;
		protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The handler is copied to a local before the null check, so a concurrent unsubscribe
			// cannot turn it null between the check and the call.
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		/// Raised from the sink with the URL string exactly as the source delivered it; this
		/// wrapper makes no null or empty check on it.
		/// </summary>
		public virtual event IParticipantOperationViewModel.OnHeadShotUrlUpdatedDelegate OnHeadShotUrlUpdated;
		protected virtual void raise_OnHeadShotUrlUpdated(string headurl)
		{
			IParticipantOperationViewModel.OnHeadShotUrlUpdatedDelegate handler = this.OnHeadShotUrlUpdated;
			if (handler != null)
			{
				handler(headurl);
			}
		}

		public virtual event IParticipantOperationViewModel.OnParticipantUpdateDelegate OnParticipantUpdate;
		/// <summary>
		/// This event carries no arguments, so a subscriber that needs the changed values must read
		/// them back through the query methods, such as getName or isAudioMute.
		/// </summary>
		protected virtual void raise_OnParticipantUpdate()
		{
			IParticipantOperationViewModel.OnParticipantUpdateDelegate handler = this.OnParticipantUpdate;
			if (handler != null)
			{
				handler();
			}
		}

		/// <summary>
		/// This forwards exactly as Init does: both lower-case init and Init reach m_source.init().
		/// </summary>
		public virtual void init()
		{
			m_source.init();
			GC.KeepAlive(this);
		}

		public virtual void clean()
		{
			m_source.clean();
			GC.KeepAlive(this);
		}

		public virtual void addSink(IParticipantOperationViewModelSink sink)
		{
			m_source.addSink(sink);
			GC.KeepAlive(this);
		}

		public virtual void removeSink(IParticipantOperationViewModelSink sink)
		{
			m_source.removeSink(sink);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Every query from here on reads straight from m_source. After Dispose sets m_source to
		/// null, each of them throws NullReferenceException.
		/// </summary>
		public virtual bool isMe()
		{
			bool result = m_source.isMe();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isHost()
		{
			bool result = m_source.isHost();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isModerator()
		{
			bool result = m_source.isModerator();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isGuest()
		{
			bool result = m_source.isGuest();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isOnHold()
		{
			bool result = m_source.isOnHold();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isScreenSharing()
		{
			bool result = m_source.isScreenSharing();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isWhiteBoardSharing()
		{
			bool result = m_source.isWhiteBoardSharing();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isAudioLocked()
		{
			bool result = m_source.isAudioLocked();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isVideoLocked()
		{
			bool result = m_source.isVideoLocked();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isVideoMute()
		{
			bool result = m_source.isVideoMute();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isAudioMute()
		{
			bool result = m_source.isAudioMute();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isVideoDeviceDisconnected()
		{
			bool result = m_source.isVideoDeviceDisconnected();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isAudioDeviceDisconnected()
		{
			bool result = m_source.isAudioDeviceDisconnected();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isDailIn()
		{
			bool result = m_source.isDailIn();
			GC.KeepAlive(this);
			return result;
		}

		public virtual bool isRoomExtension()
		{
			bool result = m_source.isRoomExtension();
			GC.KeepAlive(this);
			return result;
		}

		public virtual string getPid()
		{
			string result = m_source.getPid();
			GC.KeepAlive(this);
			return result;
		}

		public virtual string getName()
		{
			string result = m_source.getName();
			GC.KeepAlive(this);
			return result;
		}

		public virtual string getHeadshotUrl()
		{
			string result = m_source.getHeadshotUrl();
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// size is passed to the source unchanged; this wrapper does no range check on it.
		/// </summary>
		public virtual string getHeadshotUrlWithSize(int size)
		{
			string result = m_source.getHeadshotUrlWithSize(size);
			GC.KeepAlive(this);
			return result;
		}

		public virtual string getInitialsAvatarName()
		{
			string result = m_source.getInitialsAvatarName();
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// The value is returned as the source's long with no conversion in this wrapper.
		/// </summary>
		public virtual long getHeadshotColor()
		{
			long result = m_source.getHeadshotColor();
			GC.KeepAlive(this);
			return result;
		}

		public virtual ENqiStatus getNqiStatus()
		{
			ENqiStatus result = m_source.getNqiStatus();
			GC.KeepAlive(this);
			return result;
		}

		#endregion

		#region Construction and disposal

		/// <summary>
		/// Relays source callbacks to the owning wrapper. CleanUp nulls m_viewModel, so a callback
		/// that reaches this sink after it is disposed would throw NullReferenceException.
		/// </summary>
		private class ParticipantOperationViewModelSink : IParticipantOperationViewModelSink, IDisposable
		{
			private ParticipantOperationViewModel m_viewModel;

			public ParticipantOperationViewModelSink(ParticipantOperationViewModel viewModel)
			{
				m_viewModel = viewModel;
			}

			// Release references
			private void CleanUp()
			{
				m_viewModel = null;
			}

			#region IParticipantOperationViewModelSink members
			public virtual void onHeadShotUrlUpdated(string headurl)
			{
				m_viewModel.raise_OnHeadShotUrlUpdated(headurl);
				GC.KeepAlive(this);
			}

			public virtual void onParticipantUpdate()
			{
				m_viewModel.raise_OnParticipantUpdate();
				GC.KeepAlive(this);
			}
			#endregion

			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
			    if (disposing)
			    {
					this.CleanUp();
			    }
			}

			public void Dispose()
			{
				Dispose(disposing: true);
				GC.SuppressFinalize(this);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// source must not be null, because SetViewModelSource calls addSink on it and a null
		/// reference there throws NullReferenceException.
		/// </summary>
		public ParticipantOperationViewModel(IParticipantOperationViewModel source)
		{
			SetViewModelSource(source);
		}

		/// <summary>
		/// Leaves m_source null, so every member throws until SetViewModelSource is called. Dispose
		/// does nothing in this state.
		/// </summary>
		public ParticipantOperationViewModel()
		{
		}

		public virtual void Init()
		{
			m_source.init();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Unlike Dispose, Clean leaves the sink registered and m_source set, so queries and events
		/// keep going through this wrapper afterwards.
		/// </summary>
		public virtual void Clean()
		{
			m_source.clean();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A repeated call removes the previous sink from the old source before overwriting
		/// m_delegate, so the old source no longer calls into this object.
		/// </summary>
		public virtual void SetViewModelSource(IParticipantOperationViewModel source)
		{
			// If the same source is passed twice, its first sink is removed and a new one is
			// added, so the wrapper does not leave its own earlier sink on that source. After
			// Dispose, m_source is null, so removal is skipped and the new source is attached as
			// on first use.
			if (m_source != null && m_delegate != null)
			{
				m_source.removeSink(m_delegate);
			}
			m_source = source;
			ParticipantOperationViewModelSink sink = new ParticipantOperationViewModelSink(this);
			m_delegate = sink;
			m_source.addSink(sink);
			GC.KeepAlive(this);
		}

		// Release references
		private void CleanUp()
		{
			if (m_source == null)
			{
				return;
			}
			m_source.removeSink(m_delegate);
			m_delegate = null;
			// Cleans the source after unsubscribing so no update is delivered during teardown. A
			// second Dispose does nothing, because m_source has been set to null.
			m_source.clean();
			m_source = null;
		}

		/// <summary>
		/// m_delegate is the only reference this wrapper keeps to its sink; CleanUp and
		/// SetViewModelSource need it to hand that same instance to removeSink.
		/// </summary>
		private ParticipantOperationViewModelSink m_delegate = null;
		private IParticipantOperationViewModel m_source = null;

		/// <summary>
		/// Only the disposing path releases anything; with disposing false the source stays
		/// attached.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		    if (disposing)
		    {
				this.CleanUp();
		    }
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		#endregion
	}
}

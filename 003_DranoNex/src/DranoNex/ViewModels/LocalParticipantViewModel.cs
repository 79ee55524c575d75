/*
 * Wraps an ILocalParticipantViewModel source, forwarding each interface call to it and turning the
 * source's sink callbacks into this object's events. Both constructors store the source in
 * m_source and register a nested LocalParticipantViewModelSink with it. That sink keeps a back
 * reference and calls the protected raise_ methods. Dispose unregisters the sink, calls clean() on
 * the source and drops it, after which any forwarded call hits a null m_source. GC.KeepAlive(this)
 * follows each forwarded call so the wrapper stays reachable until that call has returned.
 */
using System;
using DranoNex;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex.ViewModels
{
	public class LocalParticipantViewModel : INotifyPropertyChanged, ILocalParticipantViewModel, IDisposable
	{
		#region ILocalParticipantViewModel members
		public virtual event PropertyChangedEventHandler PropertyChanged;
		protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Copying the delegate into a local first means an unsubscribe on another thread
			// between the null check and the call cannot leave handler null.
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		/// The pointer and stride values arrive from the source through the sink and are passed on
		/// unchanged; this class neither reads nor copies the memory they address.
		/// </summary>
		public virtual event ILocalParticipantViewModel.OnLocalVideoframeUpdatedDelegate OnLocalVideoframeUpdated;
		protected virtual void raise_OnLocalVideoframeUpdated(long yptr, int yStride, long uptr, int uStride, long v, int vStride, int width, int height)
		{
			ILocalParticipantViewModel.OnLocalVideoframeUpdatedDelegate handler = this.OnLocalVideoframeUpdated;
			if (handler != null)
			{
				handler(yptr, yStride, uptr, uStride, v, vStride, width, height);
			}
		}

		public virtual event ILocalParticipantViewModel.OnCameraStateDelegate OnCameraState;
		protected virtual void raise_OnCameraState(CameraState state)
		{
			ILocalParticipantViewModel.OnCameraStateDelegate handler = this.OnCameraState;
			if (handler != null)
			{
				handler(state);
			}
		}

		/// <summary>
		/// Both init and Init forward to m_source.init(); neither registers a sink, because the
		/// constructors have already done that.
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

		public virtual void addSink(ILocalParticipantViewModelSink sink)
		{
			m_source.addSink(sink);
			GC.KeepAlive(this);
		}

		public virtual void removeSink(ILocalParticipantViewModelSink sink)
		{
			m_source.removeSink(sink);
			GC.KeepAlive(this);
		}

		public virtual void startLocalCameraPreview()
		{
			m_source.startLocalCameraPreview();
			GC.KeepAlive(this);
		}

		public virtual void stopLocalCameraPreview()
		{
			m_source.stopLocalCameraPreview();
			GC.KeepAlive(this);
		}

		public virtual void stopLocalCameraRendering()
		{
			m_source.stopLocalCameraRendering();
			GC.KeepAlive(this);
		}

		public virtual IViewPortViewModel getLocalPreviewViewPort()
		{
			IViewPortViewModel result = m_source.getLocalPreviewViewPort();
			GC.KeepAlive(this);
			return result;
		}

		#endregion

		#region Construction and disposal

		/// <summary>
		/// Relays source callbacks to the owning wrapper. CleanUp nulls m_viewModel, so a callback
		/// that arrives after this sink is disposed would throw NullReferenceException.
		/// </summary>
		private class LocalParticipantViewModelSink : ILocalParticipantViewModelSink, IDisposable
		{
			private LocalParticipantViewModel m_viewModel;

			public LocalParticipantViewModelSink(LocalParticipantViewModel viewModel)
			{
				m_viewModel = viewModel;
			}

			// Release references
			private void CleanUp()
			{
				m_viewModel = null;
			}

			#region ILocalParticipantViewModelSink members
			public virtual void onLocalVideoframeUpdated(long yptr, int yStride, long uptr, int uStride, long v, int vStride, int width, int height)
			{
				m_viewModel.raise_OnLocalVideoframeUpdated(yptr, yStride, uptr, uStride, v, vStride, width, height);
				GC.KeepAlive(this);
			}

			public virtual void onCameraState(CameraState state)
			{
				m_viewModel.raise_OnCameraState(state);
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
		public LocalParticipantViewModel(ILocalParticipantViewModel source)
		{
			SetViewModelSource(source);
		}

		/// <summary>
		/// Creates its own source through createInstance and registers a sink the way
		/// SetViewModelSource does, but skips the removal step because m_source starts null.
		/// </summary>
		public LocalParticipantViewModel()
		{
			ILocalParticipantViewModel source = ILocalParticipantViewModel.createInstance();
			GC.KeepAlive(this);
			m_source = source;
			LocalParticipantViewModelSink sink = new LocalParticipantViewModelSink(this);
			m_delegate = sink;
			m_source.addSink(sink);
			GC.KeepAlive(this);
		}

		public virtual void Init()
		{
			m_source.init();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Unlike Dispose, Clean leaves the sink registered and m_source set, so the wrapper still
		/// forwards calls afterwards.
		/// </summary>
		public virtual void Clean()
		{
			m_source.clean();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Calling this again removes the earlier sink from the earlier source before replacing
		/// m_delegate.
		/// </summary>
		public virtual void SetViewModelSource(ILocalParticipantViewModel source)
		{
			// Passing the same source again still swaps the sink: the old one is removed before a
			// fresh one is added. After Dispose, m_source is null, so removal is skipped and the
			// object is re-armed with the new source.
			if (m_source != null && m_delegate != null)
			{
				m_source.removeSink(m_delegate);
			}
			m_source = source;
			LocalParticipantViewModelSink sink = new LocalParticipantViewModelSink(this);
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
			// The sink is removed before clean() so that no callback reaches a half-torn-down
			// wrapper. Calling this a second time does nothing, because m_source is null by then.
			m_source.removeSink(m_delegate);
			m_delegate = null;
			m_source.clean();
			m_source = null;
		}

		private LocalParticipantViewModelSink m_delegate = null;
		private ILocalParticipantViewModel m_source = null;

		private ILocalParticipantViewModel CreateTargetInstance()
		{
			ILocalParticipantViewModel result = ILocalParticipantViewModel.createInstance();
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Only the disposing path does any work; with disposing false nothing is released.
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

/*
 * Wraps an Ixvalin.ICommonProviderController, either supplied by the caller or obtained from
 * IControllerFactory, and forwards each interface call to it. Construction registers a private
 * delegate object with the wrapped controller. Dispose drops that delegate, calls clean on the
 * wrapped controller and releases it. After that, m_source is null, so every forwarding method
 * does nothing and the getters return null.
 */
using System;
using System.Runtime.InteropServices;
using Ixvalin;

namespace Ixvalin.Controllers {

public class CommonProviderController : ICommonProviderController, IDisposable {

	/// <summary>
	/// Handed to the wrapped controller through setDelegate as its callback object; it holds a back
	/// reference to the owning wrapper, which Dispose clears.
	/// </summary>
	private class CommonProviderControllerDelegate : ICommonProviderControllerDelegate, IDisposable {

		private CommonProviderController m_controller;

		public CommonProviderControllerDelegate(CommonProviderController controller) {
			m_controller = controller;
		}

		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				m_controller = null;
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

	}

	/// <summary>
	/// Holds the delegate for as long as the wrapper holds its source; ReleaseSource sets it to
	/// null.
	/// </summary>
	private CommonProviderControllerDelegate m_delegate;
	private Ixvalin.ICommonProviderController m_source;

	/// <summary>
	/// A null source is accepted: no delegate is registered and every later call becomes a no-op.
	/// </summary>
	public CommonProviderController(Ixvalin.ICommonProviderController source) {
		m_source = source;
		CommonProviderControllerDelegate @delegate = new CommonProviderControllerDelegate(this);
		m_delegate = @delegate;
		Ixvalin.ICommonProviderController commonProviderController = m_source;
		if (commonProviderController != null) {
			commonProviderController.setDelegate(@delegate);
		}
		// GC.KeepAlive keeps this wrapper reachable until its work here has finished; the same
		// call ends each forwarding method.
		GC.KeepAlive(this);
	}

	public CommonProviderController() {
		// Obtains the wrapped controller from the IControllerFactory singleton before the delegate
		// is created, so the registration below has a target.
		m_source = CreateTargetInstance();
		CommonProviderControllerDelegate @delegate = new CommonProviderControllerDelegate(this);
		m_delegate = @delegate;
		Ixvalin.ICommonProviderController commonProviderController = m_source;
		if (commonProviderController != null) {
			commonProviderController.setDelegate(@delegate);
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Calls clean on the source before dropping the reference; a second call finds m_source null
	/// and only clears the delegate field again.
	/// </summary>
	private void ReleaseSource() {
		m_delegate = null;
		Ixvalin.ICommonProviderController source = m_source;
		if (source != null) {
			source.clean();
			m_source = null;
		}
	}

	public virtual void initialize() {
		Ixvalin.ICommonProviderController source = m_source;
		if (source != null) {
			source.initialize();
		}
		GC.KeepAlive(this);
	}

	public virtual void clean() {
		Ixvalin.ICommonProviderController source = m_source;
		if (source != null) {
			source.clean();
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Passes the caller's delegate straight to the wrapped controller, which already received this
	/// wrapper's own delegate through the same call in the constructor.
	/// </summary>
	public virtual void setDelegate(ICommonProviderControllerDelegate @delegate) {
		Ixvalin.ICommonProviderController source = m_source;
		if (source != null) {
			source.setDelegate(@delegate);
		}
		GC.KeepAlive(this);
	}

	public virtual void setUpcomingProvider(IUpcomingLocalizationProvider provider) {
		Ixvalin.ICommonProviderController source = m_source;
		if (source != null) {
			source.setUpcomingProvider(provider);
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Returns the wrapped controller's provider, or null when no source is held, for example after
	/// Dispose.
	/// </summary>
	public virtual IUpcomingLocalizationProvider getUpcomingProvider() {
		Ixvalin.ICommonProviderController source = m_source;
		if (source != null) {
			IUpcomingLocalizationProvider result = source.getUpcomingProvider();
			GC.KeepAlive(this);
			return result;
		}
		GC.KeepAlive(this);
		return default(IUpcomingLocalizationProvider);
	}

	public virtual void setPlatformCommunicationProvider(IPlatformCommunicationProvider provider) {
		Ixvalin.ICommonProviderController source = m_source;
		if (source != null) {
			source.setPlatformCommunicationProvider(provider);
		}
		GC.KeepAlive(this);
	}

	public virtual IPlatformCommunicationProvider getPlatformCommunicationProvider() {
		Ixvalin.ICommonProviderController source = m_source;
		if (source != null) {
			IPlatformCommunicationProvider result = source.getPlatformCommunicationProvider();
			GC.KeepAlive(this);
			return result;
		}
		GC.KeepAlive(this);
		return default(IPlatformCommunicationProvider);
	}

	public virtual void setAnalyticsProvider(IAnalyticsProvider provider) {
		Ixvalin.ICommonProviderController source = m_source;
		if (source != null) {
			source.setAnalyticsProvider(provider);
		}
		GC.KeepAlive(this);
	}

	public virtual void setAnalyticsDataProvider(IAnalyticsDataProvider provider) {
		Ixvalin.ICommonProviderController source = m_source;
		if (source != null) {
			source.setAnalyticsDataProvider(provider);
		}
		GC.KeepAlive(this);
	}

	private Ixvalin.ICommonProviderController CreateTargetInstance() {
		Ixvalin.ICommonProviderController result = IControllerFactory.getInstance().getCommonProviderController();
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Only the disposing path releases the source; the bool crosses the interop boundary as a
	/// single byte.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
		if (disposing) {
			ReleaseSource();
		}
	}

	/// <summary>
	/// SuppressFinalize follows the release so no finalization runs for an already released
	/// wrapper.
	/// </summary>
	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

}

}

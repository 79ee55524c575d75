/*
 * Bridges an Ixvalin.IVoiceInputController to .NET in both directions. Outward, calls such as
 * notifyRecordingState, notifyTranscriptionUpdate and notifyError are forwarded to the wrapped
 * controller. Inward, its callbacks arrive through a private delegate object and are re-raised as
 * the OnVoiceRecordingRequested and OnVoiceRecordingStopRequested events. The wrapped controller
 * comes from the caller or from IControllerFactory, and construction registers the delegate with
 * it. Dispose drops the delegate, calls clean on the wrapped controller and releases it, after
 * which the forwarding methods do nothing and getApiKey returns null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Ixvalin;

namespace Ixvalin.Controllers {

public class VoiceInputController : IVoiceInputController, IDisposable {

	/// <summary>
	/// Receives callbacks from the wrapped controller and turns each into an event on the owning
	/// wrapper; once disposed, its back reference is null and incoming callbacks are dropped.
	/// </summary>
	private class VoiceInputControllerDelegate : IVoiceInputControllerDelegate, IDisposable {

		private VoiceInputController m_controller;

		public VoiceInputControllerDelegate(VoiceInputController controller) {
			m_controller = controller;
		}

		public virtual void onVoiceRecordingRequested(int maxDurationSeconds, String primaryLanguageCode) {
			// Reads the field once into a local, so a Dispose that clears it between the null
			// check and the call cannot cause a null dereference.
			VoiceInputController eventOwner = m_controller;
			if (eventOwner != null) {
				// The recording limit in seconds and the language code reach the event's handlers
				// unchanged.
				eventOwner.raise_OnVoiceRecordingRequested(maxDurationSeconds, primaryLanguageCode);
			}
			GC.KeepAlive(this);
		}

		public virtual void onVoiceRecordingStopRequested() {
			VoiceInputController eventOwner = m_controller;
			if (eventOwner != null) {
				eventOwner.raise_OnVoiceRecordingStopRequested();
			}
			GC.KeepAlive(this);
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
	/// Handler lists backing the two public events; null means no subscribers.
	/// </summary>
	private IVoiceInputController.OnVoiceRecordingRequestedDelegate m_onVoiceRecordingRequested;
	private IVoiceInputController.OnVoiceRecordingStopRequestedDelegate m_onVoiceRecordingStopRequested;
	private VoiceInputControllerDelegate m_delegate;
	private Ixvalin.IVoiceInputController m_source;

	/// <summary>
	/// Accepts a null source, in which case no delegate is registered and the events can never
	/// fire.
	/// </summary>
	public VoiceInputController(Ixvalin.IVoiceInputController source) {
		m_source = source;
		VoiceInputControllerDelegate @delegate = new VoiceInputControllerDelegate(this);
		m_delegate = @delegate;
		Ixvalin.IVoiceInputController voiceInputController = m_source;
		if (voiceInputController != null) {
			voiceInputController.setDelegate(@delegate);
		}
		GC.KeepAlive(this);
	}

	public VoiceInputController() {
		// The factory-created source gets the delegate right away, so callbacks from it reach this
		// wrapper from the start.
		m_source = CreateTargetInstance();
		VoiceInputControllerDelegate @delegate = new VoiceInputControllerDelegate(this);
		m_delegate = @delegate;
		Ixvalin.IVoiceInputController voiceInputController = m_source;
		if (voiceInputController != null) {
			voiceInputController.setDelegate(@delegate);
		}
		GC.KeepAlive(this);
	}

	private void ReleaseSource() {
		m_delegate = null;
		Ixvalin.IVoiceInputController source = m_source;
		if (source != null) {
			source.clean();
			m_source = null;
		}
	}

	public virtual event IVoiceInputController.OnVoiceRecordingRequestedDelegate OnVoiceRecordingRequested {
		// Synchronized locks on this instance, so concurrent add and remove calls cannot lose a
		// handler while the list is being combined.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			m_onVoiceRecordingRequested =  (IVoiceInputController.OnVoiceRecordingRequestedDelegate)Delegate.Combine(m_onVoiceRecordingRequested, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			m_onVoiceRecordingRequested =  (IVoiceInputController.OnVoiceRecordingRequestedDelegate)Delegate.Remove(m_onVoiceRecordingRequested, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnVoiceRecordingRequested(int maxDurationSeconds, String primaryLanguageCode) {
		// Copies the handler list first, so an unsubscribe on another thread between the check and
		// the call cannot leave a null to invoke; with no subscribers the callback is ignored.
		IVoiceInputController.OnVoiceRecordingRequestedDelegate handler = m_onVoiceRecordingRequested;
		if (handler != null) {
			handler.Invoke(maxDurationSeconds, primaryLanguageCode);
		}
	}

	public virtual event IVoiceInputController.OnVoiceRecordingStopRequestedDelegate OnVoiceRecordingStopRequested {
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			m_onVoiceRecordingStopRequested =  (IVoiceInputController.OnVoiceRecordingStopRequestedDelegate)Delegate.Combine(m_onVoiceRecordingStopRequested, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			m_onVoiceRecordingStopRequested =  (IVoiceInputController.OnVoiceRecordingStopRequestedDelegate)Delegate.Remove(m_onVoiceRecordingStopRequested, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnVoiceRecordingStopRequested() {
		IVoiceInputController.OnVoiceRecordingStopRequestedDelegate handler = m_onVoiceRecordingStopRequested;
		if (handler != null) {
			handler.Invoke();
		}
	}

	public virtual void initialize() {
		Ixvalin.IVoiceInputController source = m_source;
		if (source != null) {
			source.initialize();
		}
		GC.KeepAlive(this);
	}

	public virtual void clean() {
		Ixvalin.IVoiceInputController source = m_source;
		if (source != null) {
			source.clean();
		}
		GC.KeepAlive(this);
	}

	public virtual void setDelegate(IVoiceInputControllerDelegate @delegate) {
		Ixvalin.IVoiceInputController source = m_source;
		if (source != null) {
			source.setDelegate(@delegate);
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// The recording flag crosses the interop boundary as one byte.
	/// </summary>
	public virtual void notifyRecordingState([MarshalAs(UnmanagedType.U1)] bool recording) {
		Ixvalin.IVoiceInputController source = m_source;
		if (source != null) {
			source.notifyRecordingState(recording);
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Text, the final flag and the confidence value pass through unchanged; with no source the
	/// update is discarded.
	/// </summary>
	public virtual void notifyTranscriptionUpdate(String text, [MarshalAs(UnmanagedType.U1)] bool isFinal, float confidence) {
		Ixvalin.IVoiceInputController source = m_source;
		if (source != null) {
			source.notifyTranscriptionUpdate(text, isFinal, confidence);
		}
		GC.KeepAlive(this);
	}

	public virtual void notifyError(EVoiceInputError error, String message) {
		Ixvalin.IVoiceInputController source = m_source;
		if (source != null) {
			source.notifyError(error, message);
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Returns the wrapped controller's string, or null when no source is held.
	/// </summary>
	public virtual String getApiKey() {
		Ixvalin.IVoiceInputController source = m_source;
		if (source != null) {
			String result = source.getApiKey();
			GC.KeepAlive(this);
			return result;
		}
		GC.KeepAlive(this);
		return default(String);
	}

	private Ixvalin.IVoiceInputController CreateTargetInstance() {
		Ixvalin.IVoiceInputController result = IControllerFactory.getInstance().createVoiceInputController();
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Only the disposing path releases the source and clears the delegate field.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
		if (disposing) {
			ReleaseSource();
		}
	}

	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

}

}

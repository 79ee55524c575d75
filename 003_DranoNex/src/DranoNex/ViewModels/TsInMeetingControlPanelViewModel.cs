/*
 * Wraps a DranoNex.ITsInMeetingControlPanelViewModel source so a UI can bind to its state through
 * INotifyPropertyChanged and ordinary .NET events. Commands and queries go straight through to the
 * source held in m_source. Notifications travel the other way: the source calls a nested sink,
 * which writes the matching property (raising PropertyChanged) and then raises the matching event.
 * A constructor or SetViewModelSource creates and registers the sink, and Dispose detaches it,
 * cleans the source and drops it, after which any forwarding member dereferences a null source.
 * Each forwarding call ends with GC.KeepAlive(this), so this instance stays reachable until the
 * call into the source has returned.
 */
using DranoNex.ViewModels;

namespace DranoNex.ViewModels
{
	/// <summary>
	/// Its lowercase methods mirror the source's members one to one and forward each call. The
	/// capitalised properties add a cached copy of each value and change notification on top. Its
	/// m_ value fields are overwritten on every getter call and on every sink notification, so each
	/// holds whichever value was seen last from either direction.
	/// </summary>
	public class TsInMeetingControlPanelViewModel : System.ComponentModel.INotifyPropertyChanged, ITsInMeetingControlPanelViewModel, System.IDisposable
	{
		/// <summary>
		/// Attaches to a caller-supplied source. Because m_source and m_delegate both start out
		/// null, SetViewModelSource skips its removal branch here and only creates and registers
		/// the first sink. A null source throws NullReferenceException at addSink, after m_source
		/// has already been set to null.
		/// </summary>
		public TsInMeetingControlPanelViewModel(DranoNex.ITsInMeetingControlPanelViewModel source)
		{
			SetViewModelSource(source);
		}
		/// <summary>
		/// Builds its own source through the static createInstance factory. It then takes the same
		/// steps as SetViewModelSource, except for removing an earlier sink, since none can exist
		/// yet during construction.
		/// </summary>
		public TsInMeetingControlPanelViewModel()
		{
			DranoNex.ITsInMeetingControlPanelViewModel source = DranoNex.ITsInMeetingControlPanelViewModel.createInstance();
			System.GC.KeepAlive(this);
			m_source = source;
			// The sink keeps a back reference to this view model. Storing it in m_delegate is what
			// lets cleanupEventProxyObject and SetViewModelSource later remove exactly this sink
			// from the source.
			TsInMeetingControlPanelViewModelSink cachedSink = new TsInMeetingControlPanelViewModelSink(this);
			m_delegate = cachedSink;
			m_source.addSink(cachedSink);
			System.GC.KeepAlive(this);
		}
		/// <summary>
		/// Tears down in a fixed order: the sink is removed while m_source is still set, then the
		/// source is cleaned and dropped. After m_source is cleared, Init, getMeetingId and every
		/// other forwarding member throw NullReferenceException. The sink object is only
		/// unreferenced here, not disposed, so it keeps its back reference to this view model.
		/// </summary>
		void cleanupEventProxyObject()
		{
			if (m_source == null)
			{
				return;
			}
			// removeSink needs the same sink instance that addSink received, which is why
			// m_delegate keeps it rather than a new sink being built for removal.
			m_source.removeSink(m_delegate);
			m_delegate = null;
			// clean runs after removeSink, so this view model is already detached from the source
			// by the time the source is cleaned.
			m_source.clean();
			// Clearing m_source last is what turns a repeated call into a no-op at the null check
			// above.
			m_source = null;
		}
		/// <summary>
		/// Forwards to the source's init in the same way as the lowercase init further down;
		/// neither one adds any state of its own.
		/// </summary>
		public virtual void Init()
		{
			m_source.init();
			System.GC.KeepAlive(this);
		}
		/// <summary>
		/// Unlike Dispose, this leaves the sink registered and m_source set, so the view model
		/// keeps receiving notifications and Init can still be called on the same source
		/// afterwards.
		/// </summary>
		public virtual void Clean()
		{
			m_source.clean();
			System.GC.KeepAlive(this);
		}
		/// <summary>
		/// Subscribes a new sink to the given source. The earlier sink is removed from the previous
		/// source first.
		/// </summary>
		public virtual void SetViewModelSource(DranoNex.ITsInMeetingControlPanelViewModel source)
		{
			// After cleanupEventProxyObject both fields are null, so a call made after Dispose
			// skips removal and simply attaches to the new source. The replaced sink is not
			// disposed and keeps its back reference.
			if (m_source != null && m_delegate != null)
			{
				m_source.removeSink(m_delegate);
			}
			// Passing the same source again still removes the old sink and registers a brand-new
			// one, so each call produces exactly one new sink object.
			m_source = source;
			TsInMeetingControlPanelViewModelSink cachedSink = new TsInMeetingControlPanelViewModelSink(this);
			m_delegate = cachedSink;
			// A null source throws here, after m_source and m_delegate already point at the new
			// values.
			m_source.addSink(cachedSink);
			System.GC.KeepAlive(this);
		}
		/// <summary>
		/// Every read asks the source again instead of returning m_audioMuteStatus, and the fresh
		/// value overwrites the field. MarshalAs U1 describes the bool as a one-byte value at a
		/// native boundary.
		/// </summary>
		public virtual System.Boolean AudioMuteStatus
		{
			[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				System.Boolean result = getAudioMuteStatus();
				m_audioMuteStatus = result;
				return (result);
			}
			
			[param: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			private set
			{
				// The setter is private, and in this class only the nested sink calls it, from
				// onAudioMuteStatusUpdated. It raises PropertyChanged every time, even when the
				// value equals the previous one, because no comparison is made.
				m_audioMuteStatus = value;
				raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AudioMuteStatus"));
			}
			
		}
		/// <summary>
		/// Follows the same read-through pattern as AudioMuteStatus: getVideoMuteStatus queries the
		/// source, and the result is stored in m_videoMuteStatus before it is returned.
		/// </summary>
		public virtual System.Boolean VideoMuteStatus
		{
			[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				System.Boolean result = getVideoMuteStatus();
				m_videoMuteStatus = result;
				return (result);
			}
			
			[param: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			private set
			{
				m_videoMuteStatus = value;
				// The name string must match the property name exactly, because binding listeners
				// look the property up by that string; renaming the property without changing it
				// breaks those bindings silently.
				raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VideoMuteStatus"));
			}
			
		}
		/// <summary>
		/// Callers cannot change this value: the setter is private and this class has no set method
		/// for it, so it changes only when the source reports a new value to the sink.
		/// </summary>
		public virtual System.Boolean SpeakerDeviceConnectStatus
		{
			[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				System.Boolean result = getSpeakerDeviceConnectStatus();
				m_speakerDeviceConnectStatus = result;
				return (result);
			}
			
			[param: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			private set
			{
				m_speakerDeviceConnectStatus = value;
				// Reached from onSpeakerDeviceConnectStatusUpdated before
				// OnSpeakerDeviceConnectStatus is raised, so PropertyChanged listeners always hear
				// of the change first.
				raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SpeakerDeviceConnectStatus"));
			}
			
		}
		/// <summary>
		/// The value comes from getVideoDeviceConnectStatus on every read. Writes arrive only
		/// through onVideoDeviceConnectStatusUpdated on the sink.
		/// </summary>
		public virtual System.Boolean VideoDeviceConnectStatus
		{
			[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				System.Boolean result = getVideoDeviceConnectStatus();
				m_videoDeviceConnectStatus = result;
				return (result);
			}
			
			[param: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			private set
			{
				m_videoDeviceConnectStatus = value;
				raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VideoDeviceConnectStatus"));
			}
			
		}
		/// <summary>
		/// This is separate from AudioMuteStatus. It has its own getter on the source, its own
		/// cached field and its own sink callback, and neither property updates the other.
		/// </summary>
		public virtual System.Boolean AudioDisableMuteStatus
		{
			[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				System.Boolean result = getAudioDisableMuteStatus();
				m_audioDisableMuteStatus = result;
				return (result);
			}
			
			[param: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			private set
			{
				m_audioDisableMuteStatus = value;
				raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AudioDisableMuteStatus"));
			}
			
		}
		/// <summary>
		/// Paired with VideoMuteStatus in the same way AudioDisableMuteStatus is paired with
		/// AudioMuteStatus, and likewise kept entirely independent of it.
		/// </summary>
		public virtual System.Boolean VideoDisableMuteStatus
		{
			[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				System.Boolean result = getVideoDisableMuteStatus();
				m_videoDisableMuteStatus = result;
				return (result);
			}
			
			[param: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			private set
			{
				m_videoDisableMuteStatus = value;
				raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VideoDisableMuteStatus"));
			}
			
		}
		/// <summary>
		/// Follows the same read-through pattern as the other connect statuses. It is updated
		/// through onMicDeviceConnectStatusUpdated, which also raises OnMicDeviceConnectStatus.
		/// </summary>
		public virtual System.Boolean MicDeviceConnectStatus
		{
			[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				System.Boolean result = getMicDeviceConnectStatus();
				m_micDeviceConnectStatus = result;
				return (result);
			}
			
			[param: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			private set
			{
				m_micDeviceConnectStatus = value;
				raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MicDeviceConnectStatus"));
			}
			
		}
		/// <summary>
		/// This is the only double-valued property, and the volume passes through unchanged in both
		/// directions with no range check or rounding. For example, a notification of 0.75 stores
		/// 0.75, raises PropertyChanged for SpeakerVolume, then raises OnSpeakerVolume with 0.75.
		/// </summary>
		public virtual System.Double SpeakerVolume
		{
			get
			{
				System.Double result = getSpeakerVolume();
				m_speakerVolume = result;
				return (result);
			}
			
			private set
			{
				m_speakerVolume = value;
				raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SpeakerVolume"));
			}
			
		}
		/// <summary>
		/// The Int32 count passes through as is, so a source value of 0, or even a negative one, is
		/// neither clamped nor rejected here.
		/// </summary>
		public virtual System.Int32 ParticipantCount
		{
			get
			{
				System.Int32 result = getParticipantCount();
				m_participantCount = result;
				return (result);
			}
			
			private set
			{
				m_participantCount = value;
				raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ParticipantCount"));
			}
			
		}
		/// <summary>
		/// Whatever string the source returns, including null or an empty string, is cached and
		/// returned unchanged, with no trimming or validation.
		/// </summary>
		public virtual System.String MeetingId
		{
			get
			{
				System.String result = getMeetingId();
				m_meetingId = result;
				return (result);
			}
			
			private set
			{
				m_meetingId = value;
				raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MeetingId"));
			}
			
		}
		/// <summary>
		/// Read through getIsBreakoutRoom on every access. It changes only through
		/// onIsBreakoutRoomUpdated, which also raises OnIsBreakoutRoom.
		/// </summary>
		public virtual System.Boolean IsBreakoutRoom
		{
			[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				System.Boolean result = getIsBreakoutRoom();
				m_isBreakoutRoom = result;
				return (result);
			}
			
			[param: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			private set
			{
				m_isBreakoutRoom = value;
				raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsBreakoutRoom"));
			}
			
		}
		/// <summary>
		/// Updated only by onIsHostOrModeratorUpdated. The separate onParticipantRoleUpdated
		/// callback raises OnParticipantRoleUpdated but touches neither this property nor
		/// m_isHostOrModerator.
		/// </summary>
		public virtual System.Boolean IsHostOrModerator
		{
			[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				System.Boolean result = getIsHostOrModerator();
				m_isHostOrModerator = result;
				return (result);
			}
			
			[param: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			private set
			{
				m_isHostOrModerator = value;
				raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsHostOrModerator"));
			}
			
		}
		/// <summary>
		/// There is no public way to set this value. The sink's onIsShowInviteUpdated sets it, and
		/// the getter re-reads it from getIsShowInvite.
		/// </summary>
		public virtual System.Boolean IsShowInvite
		{
			[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				System.Boolean result = getIsShowInvite();
				m_isShowInvite = result;
				return (result);
			}
			
			[param: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
			private set
			{
				m_isShowInvite = value;
				raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsShowInvite"));
			}
			
		}
		/// <summary>
		/// The custom accessors keep handlers in m_onAudioMuteStatus.
		/// MethodImplOptions.Synchronized makes each accessor lock on this instance, so concurrent
		/// subscribe and unsubscribe calls cannot overwrite each other's changes to the field.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnAudioMuteStatusDelegate OnAudioMuteStatus
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				// Delegate.Combine builds a new invocation list. Combining with a null field
				// simply yields value, and subscribing the same handler twice makes it run twice.
				m_onAudioMuteStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnAudioMuteStatusDelegate)System.Delegate.Combine(m_onAudioMuteStatus, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				// Delegate.Remove takes out the last matching occurrence. Removing a handler that
				// was never added leaves the list unchanged, and removing the only handler sets
				// the field back to null.
				m_onAudioMuteStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnAudioMuteStatusDelegate)System.Delegate.Remove(m_onAudioMuteStatus, value);
				System.GC.KeepAlive(this);
			}
			
		}
		/// <summary>
		/// Called by the sink right after the AudioMuteStatus setter. The field is read once into a
		/// local, so a handler removed on another thread between the null check and the call cannot
		/// cause a null invocation; raising takes no lock.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnAudioMuteStatus([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean audioMuteStatus)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnAudioMuteStatusDelegate eventHandler;
			
			eventHandler = m_onAudioMuteStatus;
			if(eventHandler != null) {
				// Handlers run synchronously on the thread that invoked the sink callback. An
				// exception from one handler stops the ones after it and propagates back out
				// through the sink.
				eventHandler(audioMuteStatus);
			}
			
		}
		/// <summary>
		/// Fed by onVideoMuteStatusUpdated after VideoMuteStatus has been set. The locked Combine
		/// and Remove accessors follow the same pattern as OnAudioMuteStatus.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnVideoMuteStatusDelegate OnVideoMuteStatus
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onVideoMuteStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnVideoMuteStatusDelegate)System.Delegate.Combine(m_onVideoMuteStatus, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onVideoMuteStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnVideoMuteStatusDelegate)System.Delegate.Remove(m_onVideoMuteStatus, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnVideoMuteStatus([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean videoMuteStatus)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnVideoMuteStatusDelegate eventHandler;
			
			// The local copy makes this raise robust against handlers being removed concurrently;
			// it does not stop a handler from being called just after it was unsubscribed.
			eventHandler = m_onVideoMuteStatus;
			if(eventHandler != null) {
				eventHandler(videoMuteStatus);
			}
			
		}
		/// <summary>
		/// Carries the same bool that was just stored through SpeakerDeviceConnectStatus. A handler
		/// that reads that property during the event gets whatever the source reports now, because
		/// the getter queries the source rather than the cached field.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnSpeakerDeviceConnectStatusDelegate OnSpeakerDeviceConnectStatus
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onSpeakerDeviceConnectStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnSpeakerDeviceConnectStatusDelegate)System.Delegate.Combine(m_onSpeakerDeviceConnectStatus, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onSpeakerDeviceConnectStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnSpeakerDeviceConnectStatusDelegate)System.Delegate.Remove(m_onSpeakerDeviceConnectStatus, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnSpeakerDeviceConnectStatus([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean speakerDeviceConnectStatus)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnSpeakerDeviceConnectStatusDelegate eventHandler;
			
			eventHandler = m_onSpeakerDeviceConnectStatus;
			if(eventHandler != null) {
				eventHandler(speakerDeviceConnectStatus);
			}
			
		}
		/// <summary>
		/// Raised from onVideoDeviceConnectStatusUpdated with the value the source passed in, after
		/// VideoDeviceConnectStatus has already announced it through PropertyChanged.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnVideoDeviceConnectStatusDelegate OnVideoDeviceConnectStatus
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onVideoDeviceConnectStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnVideoDeviceConnectStatusDelegate)System.Delegate.Combine(m_onVideoDeviceConnectStatus, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onVideoDeviceConnectStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnVideoDeviceConnectStatusDelegate)System.Delegate.Remove(m_onVideoDeviceConnectStatus, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnVideoDeviceConnectStatus([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean videoDeviceConnectStatus)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnVideoDeviceConnectStatusDelegate eventHandler;
			
			eventHandler = m_onVideoDeviceConnectStatus;
			if(eventHandler != null) {
				eventHandler(videoDeviceConnectStatus);
			}
			
		}
		/// <summary>
		/// Has its own handler list, separate from OnAudioMuteStatus, so subscribers to one are not
		/// called when the other fires.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnAudioDisableMuteStatusDelegate OnAudioDisableMuteStatus
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onAudioDisableMuteStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnAudioDisableMuteStatusDelegate)System.Delegate.Combine(m_onAudioDisableMuteStatus, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onAudioDisableMuteStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnAudioDisableMuteStatusDelegate)System.Delegate.Remove(m_onAudioDisableMuteStatus, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnAudioDisableMuteStatus([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean audioDisableMuteStatus)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnAudioDisableMuteStatusDelegate eventHandler;
			
			eventHandler = m_onAudioDisableMuteStatus;
			if(eventHandler != null) {
				eventHandler(audioDisableMuteStatus);
			}
			
		}
		/// <summary>
		/// Paired with VideoDisableMuteStatus. The sink sets that property first and then raises
		/// this event with the same value.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnVideoDisableMuteStatusDelegate OnVideoDisableMuteStatus
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onVideoDisableMuteStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnVideoDisableMuteStatusDelegate)System.Delegate.Combine(m_onVideoDisableMuteStatus, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onVideoDisableMuteStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnVideoDisableMuteStatusDelegate)System.Delegate.Remove(m_onVideoDisableMuteStatus, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnVideoDisableMuteStatus([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean videoDisableMuteStatus)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnVideoDisableMuteStatusDelegate eventHandler;
			
			eventHandler = m_onVideoDisableMuteStatus;
			if(eventHandler != null) {
				eventHandler(videoDisableMuteStatus);
			}
			
		}
		/// <summary>
		/// Raised from onMicDeviceConnectStatusUpdated. The value handlers receive is the one the
		/// source sent, not a fresh read.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnMicDeviceConnectStatusDelegate OnMicDeviceConnectStatus
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onMicDeviceConnectStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnMicDeviceConnectStatusDelegate)System.Delegate.Combine(m_onMicDeviceConnectStatus, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onMicDeviceConnectStatus = (DranoNex.ITsInMeetingControlPanelViewModel.OnMicDeviceConnectStatusDelegate)System.Delegate.Remove(m_onMicDeviceConnectStatus, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnMicDeviceConnectStatus([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean micDeviceConnectStatus)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnMicDeviceConnectStatusDelegate eventHandler;
			
			eventHandler = m_onMicDeviceConnectStatus;
			if(eventHandler != null) {
				eventHandler(micDeviceConnectStatus);
			}
			
		}
		/// <summary>
		/// The double handed to handlers is exactly the one the sink received. setSpeakerVolume is
		/// the separate write path toward the source.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnSpeakerVolumeDelegate OnSpeakerVolume
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onSpeakerVolume = (DranoNex.ITsInMeetingControlPanelViewModel.OnSpeakerVolumeDelegate)System.Delegate.Combine(m_onSpeakerVolume, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onSpeakerVolume = (DranoNex.ITsInMeetingControlPanelViewModel.OnSpeakerVolumeDelegate)System.Delegate.Remove(m_onSpeakerVolume, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnSpeakerVolume(System.Double speakerVolume)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnSpeakerVolumeDelegate eventHandler;
			
			eventHandler = m_onSpeakerVolume;
			if(eventHandler != null) {
				eventHandler(speakerVolume);
			}
			
		}
		/// <summary>
		/// Handlers receive the raw Int32 from the source, so any range checks belong in the
		/// handler.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnParticipantCountDelegate OnParticipantCount
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onParticipantCount = (DranoNex.ITsInMeetingControlPanelViewModel.OnParticipantCountDelegate)System.Delegate.Combine(m_onParticipantCount, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onParticipantCount = (DranoNex.ITsInMeetingControlPanelViewModel.OnParticipantCountDelegate)System.Delegate.Remove(m_onParticipantCount, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnParticipantCount(System.Int32 participantCount)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnParticipantCountDelegate eventHandler;
			
			eventHandler = m_onParticipantCount;
			if(eventHandler != null) {
				eventHandler(participantCount);
			}
			
		}
		/// <summary>
		/// The meetingId argument is handed on unchanged, so it is null whenever the source passes
		/// null.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnMeetingIdDelegate OnMeetingId
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onMeetingId = (DranoNex.ITsInMeetingControlPanelViewModel.OnMeetingIdDelegate)System.Delegate.Combine(m_onMeetingId, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onMeetingId = (DranoNex.ITsInMeetingControlPanelViewModel.OnMeetingIdDelegate)System.Delegate.Remove(m_onMeetingId, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnMeetingId(System.String meetingId)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnMeetingIdDelegate eventHandler;
			
			eventHandler = m_onMeetingId;
			if(eventHandler != null) {
				eventHandler(meetingId);
			}
			
		}
		/// <summary>
		/// Raised after IsBreakoutRoom is set from onIsBreakoutRoomUpdated, with the same bool.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnIsBreakoutRoomDelegate OnIsBreakoutRoom
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onIsBreakoutRoom = (DranoNex.ITsInMeetingControlPanelViewModel.OnIsBreakoutRoomDelegate)System.Delegate.Combine(m_onIsBreakoutRoom, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onIsBreakoutRoom = (DranoNex.ITsInMeetingControlPanelViewModel.OnIsBreakoutRoomDelegate)System.Delegate.Remove(m_onIsBreakoutRoom, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnIsBreakoutRoom([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isBreakoutRoom)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnIsBreakoutRoomDelegate eventHandler;
			
			eventHandler = m_onIsBreakoutRoom;
			if(eventHandler != null) {
				eventHandler(isBreakoutRoom);
			}
			
		}
		/// <summary>
		/// Fires only for onIsHostOrModeratorUpdated. A role change reported through
		/// onParticipantRoleUpdated arrives on OnParticipantRoleUpdated instead.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnIsHostOrModeratorDelegate OnIsHostOrModerator
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onIsHostOrModerator = (DranoNex.ITsInMeetingControlPanelViewModel.OnIsHostOrModeratorDelegate)System.Delegate.Combine(m_onIsHostOrModerator, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onIsHostOrModerator = (DranoNex.ITsInMeetingControlPanelViewModel.OnIsHostOrModeratorDelegate)System.Delegate.Remove(m_onIsHostOrModerator, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnIsHostOrModerator([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isHostOrModerator)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnIsHostOrModeratorDelegate eventHandler;
			
			eventHandler = m_onIsHostOrModerator;
			if(eventHandler != null) {
				eventHandler(isHostOrModerator);
			}
			
		}
		/// <summary>
		/// Raised after the IsShowInvite property update with the same bool that getIsShowInvite
		/// would be expected to report.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnIsShowInviteDelegate OnIsShowInvite
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onIsShowInvite = (DranoNex.ITsInMeetingControlPanelViewModel.OnIsShowInviteDelegate)System.Delegate.Combine(m_onIsShowInvite, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onIsShowInvite = (DranoNex.ITsInMeetingControlPanelViewModel.OnIsShowInviteDelegate)System.Delegate.Remove(m_onIsShowInvite, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnIsShowInvite([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isShowInvite)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnIsShowInviteDelegate eventHandler;
			
			eventHandler = m_onIsShowInvite;
			if(eventHandler != null) {
				eventHandler(isShowInvite);
			}
			
		}
		/// <summary>
		/// This is the first of the events that have no backing property: onMeetingEnd raises it
		/// directly, with no argument and no PropertyChanged, and nothing in this class detaches or
		/// disposes anything in response.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnMeetingEndDelegate OnMeetingEnd
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onMeetingEnd = (DranoNex.ITsInMeetingControlPanelViewModel.OnMeetingEndDelegate)System.Delegate.Combine(m_onMeetingEnd, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onMeetingEnd = (DranoNex.ITsInMeetingControlPanelViewModel.OnMeetingEndDelegate)System.Delegate.Remove(m_onMeetingEnd, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnMeetingEnd()
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnMeetingEndDelegate eventHandler;
			
			eventHandler = m_onMeetingEnd;
			if(eventHandler != null) {
				eventHandler();
			}
			
		}
		/// <summary>
		/// The connection status is neither cached nor exposed as a property. A subscriber that
		/// attaches late cannot read the current value from this class and only learns of later
		/// changes.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnNetworkConnectedStatusUpdatedDelegate OnNetworkConnectedStatusUpdated
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onNetworkConnectedStatusUpdated = (DranoNex.ITsInMeetingControlPanelViewModel.OnNetworkConnectedStatusUpdatedDelegate)System.Delegate.Combine(m_onNetworkConnectedStatusUpdated, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onNetworkConnectedStatusUpdated = (DranoNex.ITsInMeetingControlPanelViewModel.OnNetworkConnectedStatusUpdatedDelegate)System.Delegate.Remove(m_onNetworkConnectedStatusUpdated, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnNetworkConnectedStatusUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean status)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnNetworkConnectedStatusUpdatedDelegate eventHandler;
			
			eventHandler = m_onNetworkConnectedStatusUpdated;
			if(eventHandler != null) {
				eventHandler(status);
			}
			
		}
		/// <summary>
		/// An argumentless notification from the source. tryToLeaveMeeting is the forwarding call
		/// with the related name, but nothing in this class links the two.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnShowLeaveMeetingDialogDelegate OnShowLeaveMeetingDialog
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onShowLeaveMeetingDialog = (DranoNex.ITsInMeetingControlPanelViewModel.OnShowLeaveMeetingDialogDelegate)System.Delegate.Combine(m_onShowLeaveMeetingDialog, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onShowLeaveMeetingDialog = (DranoNex.ITsInMeetingControlPanelViewModel.OnShowLeaveMeetingDialogDelegate)System.Delegate.Remove(m_onShowLeaveMeetingDialog, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnShowLeaveMeetingDialog()
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnShowLeaveMeetingDialogDelegate eventHandler;
			
			eventHandler = m_onShowLeaveMeetingDialog;
			if(eventHandler != null) {
				eventHandler();
			}
			
		}
		/// <summary>
		/// An argumentless notification forwarded from onShowAssignModeratorView. No state in this
		/// class changes when it fires.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnShowAssignModeratorViewDelegate OnShowAssignModeratorView
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onShowAssignModeratorView = (DranoNex.ITsInMeetingControlPanelViewModel.OnShowAssignModeratorViewDelegate)System.Delegate.Combine(m_onShowAssignModeratorView, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onShowAssignModeratorView = (DranoNex.ITsInMeetingControlPanelViewModel.OnShowAssignModeratorViewDelegate)System.Delegate.Remove(m_onShowAssignModeratorView, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnShowAssignModeratorView()
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnShowAssignModeratorViewDelegate eventHandler;
			
			eventHandler = m_onShowAssignModeratorView;
			if(eventHandler != null) {
				eventHandler();
			}
			
		}
		/// <summary>
		/// The pushed enable flag complements isShowViewLayoutButton, which polls the source. This
		/// class keeps no copy, so the two agree only as far as the source keeps them in step.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnViewLayoutShowStatusUpdatedDelegate OnViewLayoutShowStatusUpdated
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onViewLayoutShowStatusUpdated = (DranoNex.ITsInMeetingControlPanelViewModel.OnViewLayoutShowStatusUpdatedDelegate)System.Delegate.Combine(m_onViewLayoutShowStatusUpdated, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onViewLayoutShowStatusUpdated = (DranoNex.ITsInMeetingControlPanelViewModel.OnViewLayoutShowStatusUpdatedDelegate)System.Delegate.Remove(m_onViewLayoutShowStatusUpdated, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnViewLayoutShowStatusUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean enable)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnViewLayoutShowStatusUpdatedDelegate eventHandler;
			
			eventHandler = m_onViewLayoutShowStatusUpdated;
			if(eventHandler != null) {
				eventHandler(enable);
			}
			
		}
		/// <summary>
		/// The isHostOrModerator argument is not written to the IsHostOrModerator property, so
		/// after this event that property still reflects whatever the source reports on the next
		/// read.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnParticipantRoleUpdatedDelegate OnParticipantRoleUpdated
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onParticipantRoleUpdated = (DranoNex.ITsInMeetingControlPanelViewModel.OnParticipantRoleUpdatedDelegate)System.Delegate.Combine(m_onParticipantRoleUpdated, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onParticipantRoleUpdated = (DranoNex.ITsInMeetingControlPanelViewModel.OnParticipantRoleUpdatedDelegate)System.Delegate.Remove(m_onParticipantRoleUpdated, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnParticipantRoleUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isHostOrModerator)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnParticipantRoleUpdatedDelegate eventHandler;
			
			eventHandler = m_onParticipantRoleUpdated;
			if(eventHandler != null) {
				eventHandler(isHostOrModerator);
			}
			
		}
		/// <summary>
		/// Pushed counterpart of isShowShareScreenButton. The isShow flag is passed through without
		/// being stored.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnShareScreenButtonShowStatusUpdateDelegate OnShareScreenButtonShowStatusUpdate
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onShareScreenButtonShowStatusUpdate = (DranoNex.ITsInMeetingControlPanelViewModel.OnShareScreenButtonShowStatusUpdateDelegate)System.Delegate.Combine(m_onShareScreenButtonShowStatusUpdate, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onShareScreenButtonShowStatusUpdate = (DranoNex.ITsInMeetingControlPanelViewModel.OnShareScreenButtonShowStatusUpdateDelegate)System.Delegate.Remove(m_onShareScreenButtonShowStatusUpdate, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnShareScreenButtonShowStatusUpdate([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isShow)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnShareScreenButtonShowStatusUpdateDelegate eventHandler;
			
			eventHandler = m_onShareScreenButtonShowStatusUpdate;
			if(eventHandler != null) {
				eventHandler(isShow);
			}
			
		}
		/// <summary>
		/// Pushed counterpart of isShowStopShareText. The isStop flag reaches handlers unchanged,
		/// and no text is produced in this class.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnShareScreenButtonTextUpdateDelegate OnShareScreenButtonTextUpdate
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onShareScreenButtonTextUpdate = (DranoNex.ITsInMeetingControlPanelViewModel.OnShareScreenButtonTextUpdateDelegate)System.Delegate.Combine(m_onShareScreenButtonTextUpdate, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onShareScreenButtonTextUpdate = (DranoNex.ITsInMeetingControlPanelViewModel.OnShareScreenButtonTextUpdateDelegate)System.Delegate.Remove(m_onShareScreenButtonTextUpdate, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnShareScreenButtonTextUpdate([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isStop)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnShareScreenButtonTextUpdateDelegate eventHandler;
			
			eventHandler = m_onShareScreenButtonTextUpdate;
			if(eventHandler != null) {
				eventHandler(isStop);
			}
			
		}
		/// <summary>
		/// An argumentless notification. stopShare returns nothing, so this event is one channel
		/// through which a failure reported by the source can reach the UI.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnShowStopScreenSharingErrorDelegate OnShowStopScreenSharingError
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onShowStopScreenSharingError = (DranoNex.ITsInMeetingControlPanelViewModel.OnShowStopScreenSharingErrorDelegate)System.Delegate.Combine(m_onShowStopScreenSharingError, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onShowStopScreenSharingError = (DranoNex.ITsInMeetingControlPanelViewModel.OnShowStopScreenSharingErrorDelegate)System.Delegate.Remove(m_onShowStopScreenSharingError, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnShowStopScreenSharingError()
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnShowStopScreenSharingErrorDelegate eventHandler;
			
			eventHandler = m_onShowStopScreenSharingError;
			if(eventHandler != null) {
				eventHandler();
			}
			
		}
		/// <summary>
		/// Passes the EInvitationResultType value through unchanged. retrySendInviteEmail is the
		/// forwarding call that asks the source to send again.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnInviteEmailResultDelegate OnInviteEmailResult
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onInviteEmailResult = (DranoNex.ITsInMeetingControlPanelViewModel.OnInviteEmailResultDelegate)System.Delegate.Combine(m_onInviteEmailResult, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onInviteEmailResult = (DranoNex.ITsInMeetingControlPanelViewModel.OnInviteEmailResultDelegate)System.Delegate.Remove(m_onInviteEmailResult, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnInviteEmailResult(DranoNex.EInvitationResultType errorType)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnInviteEmailResultDelegate eventHandler;
			
			eventHandler = m_onInviteEmailResult;
			if(eventHandler != null) {
				eventHandler(errorType);
			}
			
		}
		/// <summary>
		/// Shares EInvitationResultType with OnInviteEmailResult but has its own handler list, so
		/// subscribers to one never receive the other's results.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnInviteCompanyResultDelegate OnInviteCompanyResult
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onInviteCompanyResult = (DranoNex.ITsInMeetingControlPanelViewModel.OnInviteCompanyResultDelegate)System.Delegate.Combine(m_onInviteCompanyResult, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onInviteCompanyResult = (DranoNex.ITsInMeetingControlPanelViewModel.OnInviteCompanyResultDelegate)System.Delegate.Remove(m_onInviteCompanyResult, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnInviteCompanyResult(DranoNex.EInvitationResultType errorType)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnInviteCompanyResultDelegate eventHandler;
			
			eventHandler = m_onInviteCompanyResult;
			if(eventHandler != null) {
				eventHandler(errorType);
			}
			
		}
		/// <summary>
		/// Pushed counterpart of getWhiteboardSharingResutl. The EWhiteboardSharingResult value is
		/// forwarded without being cached.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnWhiteboardSharingResultDelegate OnWhiteboardSharingResult
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onWhiteboardSharingResult = (DranoNex.ITsInMeetingControlPanelViewModel.OnWhiteboardSharingResultDelegate)System.Delegate.Combine(m_onWhiteboardSharingResult, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onWhiteboardSharingResult = (DranoNex.ITsInMeetingControlPanelViewModel.OnWhiteboardSharingResultDelegate)System.Delegate.Remove(m_onWhiteboardSharingResult, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnWhiteboardSharingResult(DranoNex.EWhiteboardSharingResult result)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnWhiteboardSharingResultDelegate eventHandler;
			
			eventHandler = m_onWhiteboardSharingResult;
			if(eventHandler != null) {
				eventHandler(result);
			}
			
		}
		/// <summary>
		/// Pushed counterpart of isLDOfWhiteboardEnabled. The isEnable flag is not stored, so
		/// polling that method queries the source again.
		/// </summary>
		public virtual event DranoNex.ITsInMeetingControlPanelViewModel.OnLDOfWhiteboardChangedDelegate OnLDOfWhiteboardChanged
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_onLDOfWhiteboardChanged = (DranoNex.ITsInMeetingControlPanelViewModel.OnLDOfWhiteboardChangedDelegate)System.Delegate.Combine(m_onLDOfWhiteboardChanged, value);
				System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_onLDOfWhiteboardChanged = (DranoNex.ITsInMeetingControlPanelViewModel.OnLDOfWhiteboardChangedDelegate)System.Delegate.Remove(m_onLDOfWhiteboardChanged, value);
				System.GC.KeepAlive(this);
			}
			
		}
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_OnLDOfWhiteboardChanged([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isEnable)
		{
			DranoNex.ITsInMeetingControlPanelViewModel.OnLDOfWhiteboardChangedDelegate eventHandler;
			
			eventHandler = m_onLDOfWhiteboardChanged;
			if(eventHandler != null) {
				eventHandler(isEnable);
			}
			
		}
		/// <summary>
		/// This is the INotifyPropertyChanged member that bindings subscribe to. It is backed by
		/// m_propertyChanged and uses the same locked accessors as the other events.
		/// </summary>
		public virtual event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_propertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Combine(m_propertyChanged, value);
				global::System.GC.KeepAlive(this);
			}
			
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_propertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Remove(m_propertyChanged, value);
				global::System.GC.KeepAlive(this);
			}
			
		}
		/// <summary>
		/// Every private property setter calls this with this as the sender and a new
		/// PropertyChangedEventArgs. Because it is protected and virtual, a subclass can intercept
		/// every property notification in one place.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected virtual void raise_PropertyChanged(global::System.Object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
		{
			global::System.ComponentModel.PropertyChangedEventHandler eventHandler;
			
			eventHandler = m_propertyChanged;
			if(eventHandler != null) {
				eventHandler(sender, e);
			}
			
		}
		/// <summary>
		/// Lowercase twin of Init; both make the same call on the source.
		/// </summary>
		public virtual void init()
		{
			m_source.init();
			global::System.GC.KeepAlive(this);
		}
		/// <summary>
		/// Lowercase twin of Clean; like Clean, it keeps the sink attached and m_source set.
		/// </summary>
		public virtual void clean()
		{
			m_source.clean();
			global::System.GC.KeepAlive(this);
		}
		/// <summary>
		/// Registers an outside sink directly with the source. That sink receives callbacks
		/// straight from the source, and none of this class's properties or events lie on its path.
		/// </summary>
		public virtual void addSink(ITsInMeetingControlPanelViewModelSink sink)
		{
			m_source.addSink(sink);
			global::System.GC.KeepAlive(this);
		}
		/// <summary>
		/// Meant for sinks added through addSink. If m_delegate were removed this way, the field
		/// would still hold it, and a later SetViewModelSource or Dispose would ask the source to
		/// remove it again.
		/// </summary>
		public virtual void removeSink(ITsInMeetingControlPanelViewModelSink sink)
		{
			m_source.removeSink(sink);
			global::System.GC.KeepAlive(this);
		}
		/// <summary>
		/// A plain pass-through that the AudioMuteStatus getter uses. Calling it directly returns
		/// the same value without updating m_audioMuteStatus.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean getAudioMuteStatus()
		{
			System.Boolean result = m_source.getAudioMuteStatus();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		/// <summary>
		/// Writes only to the source. AudioMuteStatus and PropertyChanged change only if the source
		/// later calls onAudioMuteStatusUpdated on the sink.
		/// </summary>
		public virtual void setAudioMuteStatus([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean status)
		{
			m_source.setAudioMuteStatus(status);
			global::System.GC.KeepAlive(this);
		}
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean getVideoMuteStatus()
		{
			System.Boolean result = m_source.getVideoMuteStatus();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		/// <summary>
		/// Like setAudioMuteStatus, this does not touch VideoMuteStatus locally; the UI sees the
		/// change only when the source reports it back.
		/// </summary>
		public virtual void setVideoMuteStatus([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean status)
		{
			m_source.setVideoMuteStatus(status);
			global::System.GC.KeepAlive(this);
		}
		/// <summary>
		/// Backs the SpeakerDeviceConnectStatus getter, and can be called on its own without
		/// touching the cache.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean getSpeakerDeviceConnectStatus()
		{
			System.Boolean result = m_source.getSpeakerDeviceConnectStatus();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean getVideoDeviceConnectStatus()
		{
			System.Boolean result = m_source.getVideoDeviceConnectStatus();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		/// <summary>
		/// Backs AudioDisableMuteStatus. This class has no setter counterpart for the value.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean getAudioDisableMuteStatus()
		{
			System.Boolean result = m_source.getAudioDisableMuteStatus();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean getVideoDisableMuteStatus()
		{
			System.Boolean result = m_source.getVideoDisableMuteStatus();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean getMicDeviceConnectStatus()
		{
			System.Boolean result = m_source.getMicDeviceConnectStatus();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		/// <summary>
		/// Returns the source's value as is; a result outside any expected range is not corrected
		/// here.
		/// </summary>
		public virtual System.Double getSpeakerVolume()
		{
			System.Double result = m_source.getSpeakerVolume();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		/// <summary>
		/// There is no range check, so values such as 1.5 or -0.2 go to the source exactly as
		/// given.
		/// </summary>
		public virtual void setSpeakerVolume(System.Double volume)
		{
			m_source.setSpeakerVolume(volume);
			global::System.GC.KeepAlive(this);
		}
		/// <summary>
		/// Backs ParticipantCount; the count is whatever the source reports at the time of the
		/// call.
		/// </summary>
		public virtual System.Int32 getParticipantCount()
		{
			System.Int32 result = m_source.getParticipantCount();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		/// <summary>
		/// Backs MeetingId; the string, null included, comes straight from the source.
		/// </summary>
		public virtual System.String getMeetingId()
		{
			System.String result = m_source.getMeetingId();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean getIsBreakoutRoom()
		{
			System.Boolean result = m_source.getIsBreakoutRoom();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean getIsHostOrModerator()
		{
			System.Boolean result = m_source.getIsHostOrModerator();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		/// <summary>
		/// Returns nothing. Any outcome, such as a request to show the leave dialog, can only
		/// arrive later through sink callbacks.
		/// </summary>
		public virtual void tryToLeaveMeeting()
		{
			m_source.tryToLeaveMeeting();
			global::System.GC.KeepAlive(this);
		}
		/// <summary>
		/// Forwarded as is; this class changes none of its own state, and any OnMeetingEnd
		/// notification depends on the source calling the sink.
		/// </summary>
		public virtual void leaveMeeting()
		{
			m_source.leaveMeeting();
			global::System.GC.KeepAlive(this);
		}
		/// <summary>
		/// Separate from leaveMeeting on the source side. Here it is just another one-line forward.
		/// </summary>
		public virtual void endMeeting()
		{
			m_source.endMeeting();
			global::System.GC.KeepAlive(this);
		}
		/// <summary>
		/// The share calls return nothing. Their effects come back through
		/// OnShareScreenButtonShowStatusUpdate, OnShareScreenButtonTextUpdate or
		/// OnShowStopScreenSharingError if the source reports them.
		/// </summary>
		public virtual void startShare()
		{
			m_source.startShare();
			global::System.GC.KeepAlive(this);
		}
		public virtual void cancelShare()
		{
			m_source.cancelShare();
			global::System.GC.KeepAlive(this);
		}
		public virtual void stopShare()
		{
			m_source.stopShare();
			global::System.GC.KeepAlive(this);
		}
		/// <summary>
		/// Polls the source each time. The pushed counterpart is OnViewLayoutShowStatusUpdated.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean isShowViewLayoutButton()
		{
			System.Boolean result = m_source.isShowViewLayoutButton();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean isShowShareScreenButton()
		{
			System.Boolean result = m_source.isShowShareScreenButton();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		/// <summary>
		/// Polls the source. OnShareScreenButtonTextUpdate delivers changes to the same state as
		/// they happen.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean isShowStopShareText()
		{
			System.Boolean result = m_source.isShowStopShareText();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		/// <summary>
		/// Takes no argument, so any state about which invitation to resend is kept by the source.
		/// </summary>
		public virtual void retrySendInviteEmail()
		{
			m_source.retrySendInviteEmail();
			global::System.GC.KeepAlive(this);
		}
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean getIsShowInvite()
		{
			System.Boolean result = m_source.getIsShowInvite();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		/// <summary>
		/// The bool result comes straight from the source. Any later OnWhiteboardSharingResult
		/// notification is a separate path, decided by the source.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean startWhiteBoard()
		{
			System.Boolean result = m_source.startWhiteBoard();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean stopWhiteBoard()
		{
			System.Boolean result = m_source.stopWhiteBoard();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		[return: global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual System.Boolean isLDOfWhiteboardEnabled()
		{
			System.Boolean result = m_source.isLDOfWhiteboardEnabled();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		/// <summary>
		/// The method that is called on the source carries the same spelling, so the two names must
		/// stay in step.
		/// </summary>
		public virtual DranoNex.EWhiteboardSharingResult getWhiteboardSharingResutl()
		{
			DranoNex.EWhiteboardSharingResult result = m_source.getWhiteboardSharingResutl();
			global::System.GC.KeepAlive(this);
			return (result);
		}
		/// <summary>
		/// Returns a fresh instance from createInstance without attaching a sink or storing it in
		/// m_source, so the caller owns and must wire up the result.
		/// </summary>
		DranoNex.ITsInMeetingControlPanelViewModel CreateTargetInstance()
		{
			DranoNex.ITsInMeetingControlPanelViewModel _instance = DranoNex.ITsInMeetingControlPanelViewModel.createInstance();
			System.GC.KeepAlive(this);
			return (_instance);
		}
		/// <summary>
		/// Only the disposing path does any work. With false, nothing happens, because everything
		/// released here is managed state reached through m_source.
		/// </summary>
		protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
		{
			if (disposing) {
				cleanupEventProxyObject(); }
			
			
		}
		/// <summary>
		/// A second Dispose call reaches cleanupEventProxyObject with m_source already null and
		/// does nothing.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			// Tells the runtime not to run a finalizer for this instance, since teardown has
			// already happened.
			System.GC.SuppressFinalize(this);
			System.GC.KeepAlive(this);
		}
		/// <summary>
		/// The sink currently registered with m_source. It is null before the first attach and
		/// after cleanup, and SetViewModelSource replaces it on every call.
		/// </summary>
		DranoNex.ViewModels.TsInMeetingControlPanelViewModel.TsInMeetingControlPanelViewModelSink m_delegate;
		/// <summary>
		/// The wrapped source that every forwarding member dereferences. It is set by a constructor
		/// or by SetViewModelSource and cleared only by cleanupEventProxyObject.
		/// </summary>
		DranoNex.ITsInMeetingControlPanelViewModel m_source;
		/// <summary>
		/// Handler list for PropertyChanged. It is changed only under the accessor lock and read
		/// once per raise.
		/// </summary>
		System.ComponentModel.PropertyChangedEventHandler m_propertyChanged;
		/// <summary>
		/// The last audio mute value seen, written both by the getter and by the sink-driven
		/// setter. MarshalAs U1 marks it as a one-byte bool.
		/// </summary>
		[global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		System.Boolean m_audioMuteStatus;
		/// <summary>
		/// Handler list for OnAudioMuteStatus. Like the other event fields, it is null while there
		/// are no subscribers.
		/// </summary>
		DranoNex.ITsInMeetingControlPanelViewModel.OnAudioMuteStatusDelegate m_onAudioMuteStatus;
		[global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		System.Boolean m_videoMuteStatus;
		DranoNex.ITsInMeetingControlPanelViewModel.OnVideoMuteStatusDelegate m_onVideoMuteStatus;
		[global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		System.Boolean m_speakerDeviceConnectStatus;
		DranoNex.ITsInMeetingControlPanelViewModel.OnSpeakerDeviceConnectStatusDelegate m_onSpeakerDeviceConnectStatus;
		[global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		System.Boolean m_videoDeviceConnectStatus;
		DranoNex.ITsInMeetingControlPanelViewModel.OnVideoDeviceConnectStatusDelegate m_onVideoDeviceConnectStatus;
		[global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		System.Boolean m_audioDisableMuteStatus;
		DranoNex.ITsInMeetingControlPanelViewModel.OnAudioDisableMuteStatusDelegate m_onAudioDisableMuteStatus;
		[global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		System.Boolean m_videoDisableMuteStatus;
		DranoNex.ITsInMeetingControlPanelViewModel.OnVideoDisableMuteStatusDelegate m_onVideoDisableMuteStatus;
		[global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		System.Boolean m_micDeviceConnectStatus;
		DranoNex.ITsInMeetingControlPanelViewModel.OnMicDeviceConnectStatusDelegate m_onMicDeviceConnectStatus;
		/// <summary>
		/// Not marked with MarshalAs, unlike the bool fields, since a double has a single layout.
		/// </summary>
		System.Double m_speakerVolume;
		DranoNex.ITsInMeetingControlPanelViewModel.OnSpeakerVolumeDelegate m_onSpeakerVolume;
		/// <summary>
		/// Holds the latest count from either the getter or onParticipantCountUpdated.
		/// </summary>
		System.Int32 m_participantCount;
		DranoNex.ITsInMeetingControlPanelViewModel.OnParticipantCountDelegate m_onParticipantCount;
		/// <summary>
		/// Can hold null if the source reported null.
		/// </summary>
		System.String m_meetingId;
		DranoNex.ITsInMeetingControlPanelViewModel.OnMeetingIdDelegate m_onMeetingId;
		[global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		System.Boolean m_isBreakoutRoom;
		DranoNex.ITsInMeetingControlPanelViewModel.OnIsBreakoutRoomDelegate m_onIsBreakoutRoom;
		[global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		System.Boolean m_isHostOrModerator;
		DranoNex.ITsInMeetingControlPanelViewModel.OnIsHostOrModeratorDelegate m_onIsHostOrModerator;
		[global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		System.Boolean m_isShowInvite;
		DranoNex.ITsInMeetingControlPanelViewModel.OnIsShowInviteDelegate m_onIsShowInvite;
		/// <summary>
		/// From here on, the delegate fields have no cached value beside them, matching the events
		/// that have no property.
		/// </summary>
		DranoNex.ITsInMeetingControlPanelViewModel.OnMeetingEndDelegate m_onMeetingEnd;
		DranoNex.ITsInMeetingControlPanelViewModel.OnNetworkConnectedStatusUpdatedDelegate m_onNetworkConnectedStatusUpdated;
		DranoNex.ITsInMeetingControlPanelViewModel.OnShowLeaveMeetingDialogDelegate m_onShowLeaveMeetingDialog;
		DranoNex.ITsInMeetingControlPanelViewModel.OnShowAssignModeratorViewDelegate m_onShowAssignModeratorView;
		DranoNex.ITsInMeetingControlPanelViewModel.OnViewLayoutShowStatusUpdatedDelegate m_onViewLayoutShowStatusUpdated;
		DranoNex.ITsInMeetingControlPanelViewModel.OnParticipantRoleUpdatedDelegate m_onParticipantRoleUpdated;
		DranoNex.ITsInMeetingControlPanelViewModel.OnShareScreenButtonShowStatusUpdateDelegate m_onShareScreenButtonShowStatusUpdate;
		DranoNex.ITsInMeetingControlPanelViewModel.OnShareScreenButtonTextUpdateDelegate m_onShareScreenButtonTextUpdate;
		DranoNex.ITsInMeetingControlPanelViewModel.OnShowStopScreenSharingErrorDelegate m_onShowStopScreenSharingError;
		DranoNex.ITsInMeetingControlPanelViewModel.OnInviteEmailResultDelegate m_onInviteEmailResult;
		DranoNex.ITsInMeetingControlPanelViewModel.OnInviteCompanyResultDelegate m_onInviteCompanyResult;
		DranoNex.ITsInMeetingControlPanelViewModel.OnWhiteboardSharingResultDelegate m_onWhiteboardSharingResult;
		DranoNex.ITsInMeetingControlPanelViewModel.OnLDOfWhiteboardChangedDelegate m_onLDOfWhiteboardChanged;
		/// <summary>
		/// Receives the source's callbacks and turns each one into view-model updates: callbacks
		/// that have a matching property set it first and then raise the matching event, while the
		/// rest only raise an event. Being nested gives it access to the private setters and
		/// protected raise_ methods.
		/// </summary>
		class TsInMeetingControlPanelViewModelSink : ITsInMeetingControlPanelViewModelSink, System.IDisposable
		{
			/// <summary>
			/// Nothing here checks for null, and every callback dereferences m_viewModel.
			/// </summary>
			public TsInMeetingControlPanelViewModelSink(DranoNex.ViewModels.TsInMeetingControlPanelViewModel viewModel)
			{
				m_viewModel = viewModel;
			}
			/// <summary>
			/// Drops only the back reference and does not remove this sink from any source; that
			/// removal happens in the view model's cleanupEventProxyObject or SetViewModelSource.
			/// </summary>
			void cleanupEventProxyObject()
			{
				m_viewModel = null;
			}
			/// <summary>
			/// Order matters for listeners. For example, a callback with true sets
			/// m_audioMuteStatus to true, raises PropertyChanged for AudioMuteStatus, and then
			/// calls every OnAudioMuteStatus handler with true.
			/// </summary>
			public virtual void onAudioMuteStatusUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean audioMuteStatus)
			{
				m_viewModel.AudioMuteStatus = audioMuteStatus;
				m_viewModel.raise_OnAudioMuteStatus(audioMuteStatus);
				// Keeps the sink reachable until both notifications have finished.
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Video mute follows the same order: the property change is announced first, then
			/// OnVideoMuteStatus fires with the same bool.
			/// </summary>
			public virtual void onVideoMuteStatusUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean videoMuteStatus)
			{
				m_viewModel.VideoMuteStatus = videoMuteStatus;
				m_viewModel.raise_OnVideoMuteStatus(videoMuteStatus);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Sets SpeakerDeviceConnectStatus, then raises OnSpeakerDeviceConnectStatus. An
			/// exception from a PropertyChanged handler would stop the second step from running.
			/// </summary>
			public virtual void onSpeakerDeviceConnectStatusUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean speakerDeviceConnectStatus)
			{
				m_viewModel.SpeakerDeviceConnectStatus = speakerDeviceConnectStatus;
				m_viewModel.raise_OnSpeakerDeviceConnectStatus(speakerDeviceConnectStatus);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Same two steps for the video device: update the property, then raise the event.
			/// </summary>
			public virtual void onVideoDeviceConnectStatusUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean videoDeviceConnectStatus)
			{
				m_viewModel.VideoDeviceConnectStatus = videoDeviceConnectStatus;
				m_viewModel.raise_OnVideoDeviceConnectStatus(videoDeviceConnectStatus);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Updates only the disable-mute state; the plain AudioMuteStatus is untouched.
			/// </summary>
			public virtual void onAudioDisableMuteStatusUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean audioDisableMuteStatus)
			{
				m_viewModel.AudioDisableMuteStatus = audioDisableMuteStatus;
				m_viewModel.raise_OnAudioDisableMuteStatus(audioDisableMuteStatus);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Updates only VideoDisableMuteStatus and raises its event; VideoMuteStatus is left as
			/// it was.
			/// </summary>
			public virtual void onVideoDisableMuteStatusUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean videoDisableMuteStatus)
			{
				m_viewModel.VideoDisableMuteStatus = videoDisableMuteStatus;
				m_viewModel.raise_OnVideoDisableMuteStatus(videoDisableMuteStatus);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Mic connect status: the property update, then the event, both with the value the
			/// source passed in.
			/// </summary>
			public virtual void onMicDeviceConnectStatusUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean micDeviceConnectStatus)
			{
				m_viewModel.MicDeviceConnectStatus = micDeviceConnectStatus;
				m_viewModel.raise_OnMicDeviceConnectStatus(micDeviceConnectStatus);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Stores the double as given. For example, 0.3 becomes m_speakerVolume, then
			/// PropertyChanged for SpeakerVolume fires, then OnSpeakerVolume receives 0.3.
			/// </summary>
			public virtual void onSpeakerVolumeUpdated(System.Double speakerVolume)
			{
				m_viewModel.SpeakerVolume = speakerVolume;
				m_viewModel.raise_OnSpeakerVolume(speakerVolume);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// The count goes to the property and then to the event unchanged, whatever its sign.
			/// </summary>
			public virtual void onParticipantCountUpdated(System.Int32 participantCount)
			{
				m_viewModel.ParticipantCount = participantCount;
				m_viewModel.raise_OnParticipantCount(participantCount);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// The meetingId, including null, is stored and forwarded without checks.
			/// </summary>
			public virtual void onMeetingIdUpdated(System.String meetingId)
			{
				m_viewModel.MeetingId = meetingId;
				m_viewModel.raise_OnMeetingId(meetingId);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Updates IsBreakoutRoom, then raises OnIsBreakoutRoom with the same flag.
			/// </summary>
			public virtual void onIsBreakoutRoomUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isBreakoutRoom)
			{
				m_viewModel.IsBreakoutRoom = isBreakoutRoom;
				m_viewModel.raise_OnIsBreakoutRoom(isBreakoutRoom);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// This is the only callback that writes IsHostOrModerator.
			/// </summary>
			public virtual void onIsHostOrModeratorUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isHostOrModerator)
			{
				m_viewModel.IsHostOrModerator = isHostOrModerator;
				m_viewModel.raise_OnIsHostOrModerator(isHostOrModerator);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Updates IsShowInvite, then raises OnIsShowInvite.
			/// </summary>
			public virtual void onIsShowInviteUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isShowInvite)
			{
				m_viewModel.IsShowInvite = isShowInvite;
				m_viewModel.raise_OnIsShowInvite(isShowInvite);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// This and the callbacks that follow have no property to update, so no PropertyChanged
			/// is raised; each only forwards to its event.
			/// </summary>
			public virtual void onMeetingEnd()
			{
				m_viewModel.raise_OnMeetingEnd();
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// The network status is forwarded but not stored anywhere in the view model.
			/// </summary>
			public virtual void onNetworkConnectedStatusUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean status)
			{
				m_viewModel.raise_OnNetworkConnectedStatusUpdated(status);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Forwards the request with no argument and changes no state.
			/// </summary>
			public virtual void onShowLeaveMeetingDialog()
			{
				m_viewModel.raise_OnShowLeaveMeetingDialog();
				System.GC.KeepAlive(this);
			}
			public virtual void onShowAssignModeratorView()
			{
				m_viewModel.raise_OnShowAssignModeratorView();
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// The enable flag is forwarded without caching; isShowViewLayoutButton is the way to
			/// poll the value.
			/// </summary>
			public virtual void onViewLayoutShowStatusUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean enable)
			{
				m_viewModel.raise_OnViewLayoutShowStatusUpdated(enable);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Goes to OnParticipantRoleUpdated only; IsHostOrModerator stays as it was.
			/// </summary>
			public virtual void onParticipantRoleUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isHostOrModerator)
			{
				m_viewModel.raise_OnParticipantRoleUpdated(isHostOrModerator);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Forwards isShow unchanged to OnShareScreenButtonShowStatusUpdate.
			/// </summary>
			public virtual void onShareScreenButtonShowStatusUpdate([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isShow)
			{
				m_viewModel.raise_OnShareScreenButtonShowStatusUpdate(isShow);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Forwards isStop unchanged to OnShareScreenButtonTextUpdate.
			/// </summary>
			public virtual void onShareScreenButtonTextUpdate([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isStop)
			{
				m_viewModel.raise_OnShareScreenButtonTextUpdate(isStop);
				System.GC.KeepAlive(this);
			}
			public virtual void onShowStopScreenSharingError()
			{
				m_viewModel.raise_OnShowStopScreenSharingError();
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Email and company invitation results take separate paths even though they share the
			/// EInvitationResultType enum.
			/// </summary>
			public virtual void onInviteEmailResult(DranoNex.EInvitationResultType errorType)
			{
				m_viewModel.raise_OnInviteEmailResult(errorType);
				System.GC.KeepAlive(this);
			}
			public virtual void onInviteCompanyResult(DranoNex.EInvitationResultType errorType)
			{
				m_viewModel.raise_OnInviteCompanyResult(errorType);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Forwards the whiteboard result enum as is; nothing is cached for
			/// getWhiteboardSharingResutl.
			/// </summary>
			public virtual void onWhiteboardSharingResult(DranoNex.EWhiteboardSharingResult result)
			{
				m_viewModel.raise_OnWhiteboardSharingResult(result);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// Forwards isEnable to OnLDOfWhiteboardChanged without storing it.
			/// </summary>
			public virtual void onLDOfWhiteboardChanged([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean isEnable)
			{
				m_viewModel.raise_OnLDOfWhiteboardChanged(isEnable);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// As in the outer class, only the disposing path clears the back reference; with
			/// false, nothing happens.
			/// </summary>
			protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
			{
				if (disposing) {
					cleanupEventProxyObject(); }
				
				
			}
			/// <summary>
			/// After this, m_viewModel is null, so any later callback on this sink throws
			/// NullReferenceException.
			/// </summary>
			public void Dispose()
			{
				this.Dispose(true);
				System.GC.SuppressFinalize(this);
				System.GC.KeepAlive(this);
			}
			/// <summary>
			/// The owning view model. It is set once in the constructor and cleared only by
			/// Dispose.
			/// </summary>
			DranoNex.ViewModels.TsInMeetingControlPanelViewModel m_viewModel;
		}
	}
	
}

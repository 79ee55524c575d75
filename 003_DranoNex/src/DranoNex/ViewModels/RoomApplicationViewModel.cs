/*
 * Wraps an IRoomApplicationViewModel source so that calls flow out to it and its callbacks flow
 * back in as .NET events. Outbound, each public forwarder passes its arguments unchanged to
 * m_source and returns the source's result as is. Inbound, a nested sink registered on the source
 * receives the source's on... callbacks and calls the matching raise_ method here, which invokes
 * the handlers attached through the public event accessors. The source and its sink are always set
 * up as a pair, either from a fresh createInstance result or through SetViewModelSource, and
 * Dispose removes the sink from the source, calls clean on the source and drops both references.
 * The state kept here is the source, the current sink, the handler lists and the last display name
 * read or pushed.
 */
namespace DranoNex.ViewModels;

/// <summary>
/// Implements the same IRoomApplicationViewModel interface as the object it wraps, so a wrapper can
/// itself be handed to the other constructor as the source of another wrapper.
/// INotifyPropertyChanged is raised for a single property, UserDisplayName, and only when the sink
/// pushes a new display name; every other change reaches listeners through the dedicated events
/// declared further down.
/// </summary>
public class RoomApplicationViewModel : global::System.ComponentModel.INotifyPropertyChanged, global::DranoNex.IRoomApplicationViewModel, global::System.IDisposable
{
    /// <summary>
    /// Callback receiver handed to the source with addSink; each on... method relays one source
    /// callback to the owning view model's raise_ method with the same arguments in the same order.
    /// It holds a strong reference to the view model, so whatever keeps the sink reachable also
    /// keeps the view model reachable.
    /// </summary>
    private class RoomApplicationViewModelSink : global::DranoNex.IRoomApplicationViewModelSink, global::System.IDisposable
    {
        /// <summary>
        /// Back reference to the view model that created this sink. It is set once by the
        /// constructor and cleared by ReleaseViewModel or Dispose(true). The relay methods
        /// dereference it without a null check, so they require it to still be set when the source
        /// calls them.
        /// </summary>
        private global::DranoNex.ViewModels.RoomApplicationViewModel m_viewModel;

        /// <summary>
        /// The view model passes itself here; SetViewModelSource and the parameterless constructor
        /// each build a new sink this way right before registering it with the source.
        /// </summary>
        public RoomApplicationViewModelSink(global::DranoNex.ViewModels.RoomApplicationViewModel viewModel)
        {
            m_viewModel = viewModel;
        }

        /// <summary>
        /// Clears only the back reference; unlike Dispose it does not touch finalization and does
        /// not remove the sink from the source.
        /// </summary>
        private void ReleaseViewModel()
        {
            m_viewModel = default;
        }

        /// <summary>
        /// The one relay that does more than forward: it first stores the name through the view
        /// model's private setter, which raises PropertyChanged, and only then raises
        /// OnUserDisplayName. For a pushed name "Lobby", bound listeners see
        /// PropertyChanged("UserDisplayName") first and OnUserDisplayName("Lobby") second.
        /// </summary>
        public virtual void onUserDisplayNameUpdated(string userDisplayName)
        {
            // The field is read once into a local so both following steps act on the same view
            // model even if the field is cleared between them.
            var viewModel = m_viewModel;
            // Goes through the private setter, so m_userDisplayName takes the pushed value and
            // PropertyChanged fires; the property getter still fetches a fresh value from the
            // source on each read rather than returning this stored one.
            viewModel.UserDisplayName = userDisplayName;
            // Raised after the property notification, so an OnUserDisplayName handler runs after
            // any PropertyChanged handler has already seen the new name.
            viewModel.raise_OnUserDisplayName(userDisplayName);
            // Keeps the sink reachable until the relay has finished, even though nothing after
            // this line uses it.
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        /// The U1 marshaling attribute makes the bool cross a native boundary as a single byte,
        /// zero for false and nonzero for true, rather than the default four-byte form; the same
        /// attribute appears on every bool parameter and bool return below.
        /// </summary>
        public virtual void onLoggedOut([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isForce)
        {
            // isForce reaches OnLoggedOut handlers exactly as the source supplied it; no state
            // here changes on logout.
            m_viewModel.raise_OnLoggedOut(isForce);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onAudioProcessingUpdate([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isEnabled)
        {
            // Forwards the flag unchanged; the view model keeps no copy of it, so handlers are the
            // only place it is seen.
            m_viewModel.raise_OnAudioProcessingUpdate(isEnabled);
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        /// The list is passed by reference, so every OnChangeDisplayInfo handler receives the same
        /// List instance the source supplied and a change made by one handler is visible to the
        /// handlers after it.
        /// </summary>
        public virtual void onChangeDisplayInfo(global::System.Collections.Generic.List<global::DranoNex.RoomsMonitorInfo> items)
        {
            m_viewModel.raise_OnChangeDisplayInfo(items);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onBgImageChanged(string imageLocation)
        {
            // imageLocation is relayed as a plain string with no check; getCurrentBgImage can be
            // used to read the source's current value later.
            m_viewModel.raise_OnBgImageChanged(imageLocation);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onAwake()
        {
            // Parameterless relays such as this one carry no data; handlers learn only that the
            // callback happened.
            m_viewModel.raise_OnAwake();
            global::System.GC.KeepAlive(this);
        }

        public virtual void onDim()
        {
            // Same relay shape as onAwake, forwarding to raise_OnDim.
            m_viewModel.raise_OnDim();
            global::System.GC.KeepAlive(this);
        }

        public virtual void onDS()
        {
            m_viewModel.raise_OnDS();
            global::System.GC.KeepAlive(this);
        }

        public virtual void onEnterDigtialsignageMode(string url)
        {
            // The url string is relayed unchanged to OnEnterDigtialsignageMode handlers.
            m_viewModel.raise_OnEnterDigtialsignageMode(url);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onLeaveDigtialsignageMode()
        {
            m_viewModel.raise_OnLeaveDigtialsignageMode();
            global::System.GC.KeepAlive(this);
        }

        public virtual void onShowDigitalSignageError()
        {
            // No payload is carried; getDigitalSignageMediaUrl and the other getters on the view
            // model are the way to read related state.
            m_viewModel.raise_OnShowDigitalSignageError();
            global::System.GC.KeepAlive(this);
        }

        public virtual void onUpdateDsModelEnableStateBySw([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isDsEnabledBySw)
        {
            // The flag is relayed as received; isDsModeEnabledBySw on the view model reads the
            // source's value directly instead.
            m_viewModel.raise_OnUpdateDsModelEnableStateBySw(isDsEnabledBySw);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onDigtialSignageModeUpdate(string url)
        {
            m_viewModel.raise_OnDigtialSignageModeUpdate(url);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onRegionalInfoChanged(global::DranoNex.RegionalInfo info)
        {
            // The RegionalInfo value is passed through as the source supplied it.
            m_viewModel.raise_OnRegionalInfoChanged(info);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onShowFeedBackAlert([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isLocalShare)
        {
            // isLocalShare is relayed unchanged to OnShowFeedBackAlert handlers.
            m_viewModel.raise_OnShowFeedBackAlert(isLocalShare);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onLdFeatureUpdate(string key, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isEnable)
        {
            // key and isEnable are relayed together and in the same order;
            // isTargetLdFeatureEnabled is the matching pull-style query on the view model.
            m_viewModel.raise_OnLdFeatureUpdate(key, isEnable);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onRoomsModelUpdate([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isTouchModel)
        {
            // The flag goes to OnRoomsModelUpdate handlers; isTouchRoomsModel reads the source's
            // value on demand.
            m_viewModel.raise_OnRoomsModelUpdate(isTouchModel);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onRoomsUserTraitUpdate(string identify, global::System.Collections.Generic.Dictionary<string, string> userTraits)
        {
            // Both arguments are passed by reference as received, so handlers share the same
            // Dictionary instance, as with the display-info list above.
            m_viewModel.raise_OnRoomsUserTraitUpdate(identify, userTraits);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onNetworkUpdate([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isAvaiable)
        {
            // isAvaiable is relayed unchanged; getNetworkStatus asks the source directly.
            m_viewModel.raise_OnNetworkUpdate(isAvaiable);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onApplicationEventLog(global::DranoNex.ApplicationEventLogType eventType, string eventMessage)
        {
            // Both the enum value and the message go through untouched, in the order the source
            // gave them.
            m_viewModel.raise_OnApplicationEventLog(eventType, eventMessage);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onUpdateDsWindowInfo(string windowInfo)
        {
            // The windowInfo string is relayed as is; getDsWindowInfo returns the source's current
            // value on request.
            m_viewModel.raise_OnUpdateDsWindowInfo(windowInfo);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onDsAudioChanged([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool on)
        {
            // The on flag is forwarded unchanged to OnDsAudioChanged handlers.
            m_viewModel.raise_OnDsAudioChanged(on);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onExitBeforeReboot()
        {
            // Carries no data; handlers are told only that the callback fired.
            m_viewModel.raise_OnExitBeforeReboot();
            global::System.GC.KeepAlive(this);
        }

        public virtual void onBeforeSendFeedback(global::DranoNex.EFeedbackSendSourceType type)
        {
            // The enum value is relayed to OnBeforeSendFeedback handlers without mapping.
            m_viewModel.raise_OnBeforeSendFeedback(type);
            global::System.GC.KeepAlive(this);
        }

        public virtual void onExchangedFeatureList()
        {
            // No payload; isFeatureCompatible on the view model can be queried once this arrives.
            m_viewModel.raise_OnExchangedFeatureList();
            global::System.GC.KeepAlive(this);
        }

        public virtual void onEnterPowerSavingMode()
        {
            // Relayed without data, as is the matching leave callback below.
            m_viewModel.raise_OnEnterPowerSavingMode();
            global::System.GC.KeepAlive(this);
        }

        public virtual void onLeavePowerSavingMode()
        {
            m_viewModel.raise_OnLeavePowerSavingMode();
            global::System.GC.KeepAlive(this);
        }

        public virtual void onShowStreamInfo(global::DranoNex.EMediaInfoDisplayMode mode)
        {
            // The display mode enum is forwarded unchanged to OnShowStreamInfo handlers.
            m_viewModel.raise_OnShowStreamInfo(mode);
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        /// disposing is true only when called from Dispose(). Managed references are cleared only on that
        /// path.
        /// </summary>
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                m_viewModel = default;
            }
        }

        /// <summary>
        /// Disposing the sink only clears its back reference; removing it from the source is the
        /// owner's job, which CleanUp and SetViewModelSource do through removeSink.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to run a finalizer for this object, since the dispose path has
            // already run.
            global::System.GC.SuppressFinalize(this);
            global::System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Wraps an existing source. The source must not be null, because SetViewModelSource calls
    /// addSink on it at once.
    /// </summary>
    public RoomApplicationViewModel(global::DranoNex.IRoomApplicationViewModel source)
    {
        // At this point m_source and m_delegate are both still null, so the removal branch in
        // SetViewModelSource is skipped and only the new sink is registered.
        SetViewModelSource(source);
    }

    /// <summary>
    /// Creates and wraps a new source obtained from the interface's static factory, doing inline
    /// the same setup that SetViewModelSource does.
    /// </summary>
    public RoomApplicationViewModel()
    {
        // The created source is owned by this wrapper: CleanUp later calls clean on it and drops
        // it.
        var source = global::DranoNex.IRoomApplicationViewModel.createInstance();
        global::System.GC.KeepAlive(this);
        // The source is stored before the sink exists, so m_source and m_delegate are both set by
        // the time the constructor returns.
        m_source = source;
        var sink = new global::DranoNex.ViewModels.RoomApplicationViewModel.RoomApplicationViewModelSink(this);
        // Kept in m_delegate so the exact same instance can later be passed to removeSink by
        // CleanUp or SetViewModelSource.
        m_delegate = sink;
        // From here on, callbacks the source sends to this sink reach this view model's events.
        m_source.addSink(sink);
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Tears down the source pairing: the sink is removed, the source is cleaned, then both
    /// references are dropped. The early return makes a second call do nothing, so Dispose can be
    /// called more than once.
    /// </summary>
    private void CleanUp()
    {
        // Null here means either CleanUp already ran or no source was ever set.
        if (m_source == null)
        {
            return;
        }
        // The sink is removed before clean is called, so the source is asked to clean up without
        // this wrapper's sink registered.
        m_source.removeSink(m_delegate);
        // Only the field is cleared; the sink object still holds its back reference to this view
        // model.
        m_delegate = default;
        // clean is called on whatever source is current, including one supplied from outside
        // through the constructor or SetViewModelSource.
        m_source.clean();
        // After this, every forwarder would dereference a null m_source, so no member other than
        // Dispose may be used once the object has been disposed.
        m_source = default;
    }

    /// <summary>
    /// Same effect as init below: forwards to the source's init. Needs a source to be set, which
    /// both constructors ensure.
    /// </summary>
    public virtual void Init()
    {
        m_source.init();
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Same effect as clean below. Unlike CleanUp, it leaves the sink registered and m_source set,
    /// so the wrapper keeps working afterwards.
    /// </summary>
    public virtual void Clean()
    {
        m_source.clean();
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Switches the wrapper to another source. For a wrapper on A, calling SetViewModelSource(B)
    /// runs A.removeSink(sinkA), sets m_source to B, creates sinkB and runs B.addSink(sinkB);
    /// A.clean is not called, so the caller stays responsible for A.
    /// </summary>
    public virtual void SetViewModelSource(global::DranoNex.IRoomApplicationViewModel source)
    {
        // Both fields are null on the first call from the constructor, so there is nothing to
        // unregister then.
        if (m_source != null && m_delegate != null)
        {
            // Unregisters only the sink this wrapper made; sinks added by callers through addSink
            // stay on the old source.
            m_source.removeSink(m_delegate);
        }
        // The new source must not be null, because addSink is called on it two lines below.
        m_source = source;
        // A new sink is made on every call instead of reusing the old one; the old sink is not
        // disposed and still refers to this view model.
        var sink = new global::DranoNex.ViewModels.RoomApplicationViewModel.RoomApplicationViewModelSink(this);
        m_delegate = sink;
        // Passing the current source again removes the old sink and then adds the new one, so the
        // source still ends up with exactly one sink from this wrapper.
        m_source.addSink(sink);
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Invokes the PropertyChanged handlers, if any, with the given sender and arguments; the
    /// setter of UserDisplayName is its only caller here.
    /// </summary>
    protected virtual void raise_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
    {
        global::System.ComponentModel.PropertyChangedEventHandler propertyChanged;
        // The handler list is copied to a local once, so the null check and the invocation use the
        // same value even if another thread adds or removes a handler in between.
        propertyChanged = this._PropertyChanged;
        // Null means no handler is attached, so raising is simply skipped.
        if (propertyChanged is null)
        {
            return;
        }

        // A multicast delegate calls its handlers in the order they were added; if one throws, the
        // rest are skipped and the exception propagates back through the sink to the source's
        // callback.
        propertyChanged(sender, e);
    }

    /// <summary>
    /// Same snapshot-check-invoke pattern as raise_PropertyChanged; the sink's display name relay
    /// is its only caller. Being protected virtual, a subclass can override it to change or
    /// suppress the event.
    /// </summary>
    protected virtual void raise_OnUserDisplayName(string userDisplayName)
    {
        global::DranoNex.IRoomApplicationViewModel.OnUserDisplayNameDelegate onUserDisplayName;
        onUserDisplayName = this._OnUserDisplayName;
        if (onUserDisplayName is null)
        {
            return;
        }

        onUserDisplayName(userDisplayName);
    }

    /// <summary>
    /// The flag arrives from the sink and is passed on unchanged.
    /// </summary>
    protected virtual void raise_OnLoggedOut([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isForce)
    {
        global::DranoNex.IRoomApplicationViewModel.OnLoggedOutDelegate onLoggedOut;
        onLoggedOut = this._OnLoggedOut;
        if (onLoggedOut is null)
        {
            return;
        }

        onLoggedOut(isForce);
    }

    protected virtual void raise_OnAudioProcessingUpdate([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isEnabled)
    {
        global::DranoNex.IRoomApplicationViewModel.OnAudioProcessingUpdateDelegate onAudioProcessingUpdate;
        onAudioProcessingUpdate = this._OnAudioProcessingUpdate;
        if (onAudioProcessingUpdate is null)
        {
            return;
        }

        onAudioProcessingUpdate(isEnabled);
    }

    /// <summary>
    /// Handlers receive the sink's list instance itself, not a copy.
    /// </summary>
    protected virtual void raise_OnChangeDisplayInfo(global::System.Collections.Generic.List<global::DranoNex.RoomsMonitorInfo> items)
    {
        global::DranoNex.IRoomApplicationViewModel.OnChangeDisplayInfoDelegate onChangeDisplayInfo;
        onChangeDisplayInfo = this._OnChangeDisplayInfo;
        if (onChangeDisplayInfo is null)
        {
            return;
        }

        onChangeDisplayInfo(items);
    }

    protected virtual void raise_OnBgImageChanged(string imageLocation)
    {
        global::DranoNex.IRoomApplicationViewModel.OnBgImageChangedDelegate onBgImageChanged;
        onBgImageChanged = this._OnBgImageChanged;
        if (onBgImageChanged is null)
        {
            return;
        }

        onBgImageChanged(imageLocation);
    }

    /// <summary>
    /// Parameterless events use the same snapshot pattern with nothing to pass on.
    /// </summary>
    protected virtual void raise_OnAwake()
    {
        global::DranoNex.IRoomApplicationViewModel.OnAwakeDelegate onAwake;
        onAwake = this._OnAwake;
        if (onAwake is null)
        {
            return;
        }

        onAwake();
    }

    protected virtual void raise_OnDim()
    {
        global::DranoNex.IRoomApplicationViewModel.OnDimDelegate onDim;
        onDim = this._OnDim;
        if (onDim is null)
        {
            return;
        }

        onDim();
    }

    protected virtual void raise_OnDS()
    {
        global::DranoNex.IRoomApplicationViewModel.OnDSDelegate onDS;
        onDS = this._OnDS;
        if (onDS is null)
        {
            return;
        }

        onDS();
    }

    /// <summary>
    /// The url is passed through exactly as the sink relayed it.
    /// </summary>
    protected virtual void raise_OnEnterDigtialsignageMode(string url)
    {
        global::DranoNex.IRoomApplicationViewModel.OnEnterDigtialsignageModeDelegate onEnterDigtialsignageMode;
        onEnterDigtialsignageMode = this._OnEnterDigtialsignageMode;
        if (onEnterDigtialsignageMode is null)
        {
            return;
        }

        onEnterDigtialsignageMode(url);
    }

    protected virtual void raise_OnLeaveDigtialsignageMode()
    {
        global::DranoNex.IRoomApplicationViewModel.OnLeaveDigtialsignageModeDelegate onLeaveDigtialsignageMode;
        onLeaveDigtialsignageMode = this._OnLeaveDigtialsignageMode;
        if (onLeaveDigtialsignageMode is null)
        {
            return;
        }

        onLeaveDigtialsignageMode();
    }

    protected virtual void raise_OnShowDigitalSignageError()
    {
        global::DranoNex.IRoomApplicationViewModel.OnShowDigitalSignageErrorDelegate onShowDigitalSignageError;
        onShowDigitalSignageError = this._OnShowDigitalSignageError;
        if (onShowDigitalSignageError is null)
        {
            return;
        }

        onShowDigitalSignageError();
    }

    protected virtual void raise_OnUpdateDsModelEnableStateBySw([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isDsEnabledBySw)
    {
        global::DranoNex.IRoomApplicationViewModel.OnUpdateDsModelEnableStateBySwDelegate onUpdateDsModelEnableStateBySw;
        onUpdateDsModelEnableStateBySw = this._OnUpdateDsModelEnableStateBySw;
        if (onUpdateDsModelEnableStateBySw is null)
        {
            return;
        }

        onUpdateDsModelEnableStateBySw(isDsEnabledBySw);
    }

    /// <summary>
    /// Same shape as raise_OnEnterDigtialsignageMode, for the update callback.
    /// </summary>
    protected virtual void raise_OnDigtialSignageModeUpdate(string url)
    {
        global::DranoNex.IRoomApplicationViewModel.OnDigtialSignageModeUpdateDelegate onDigtialSignageModeUpdate;
        onDigtialSignageModeUpdate = this._OnDigtialSignageModeUpdate;
        if (onDigtialSignageModeUpdate is null)
        {
            return;
        }

        onDigtialSignageModeUpdate(url);
    }

    protected virtual void raise_OnRegionalInfoChanged(global::DranoNex.RegionalInfo info)
    {
        global::DranoNex.IRoomApplicationViewModel.OnRegionalInfoChangedDelegate onRegionalInfoChanged;
        onRegionalInfoChanged = this._OnRegionalInfoChanged;
        if (onRegionalInfoChanged is null)
        {
            return;
        }

        onRegionalInfoChanged(info);
    }

    protected virtual void raise_OnShowFeedBackAlert([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isLocalShare)
    {
        global::DranoNex.IRoomApplicationViewModel.OnShowFeedBackAlertDelegate onShowFeedBackAlert;
        onShowFeedBackAlert = this._OnShowFeedBackAlert;
        if (onShowFeedBackAlert is null)
        {
            return;
        }

        onShowFeedBackAlert(isLocalShare);
    }

    /// <summary>
    /// Both values are passed on in the order received.
    /// </summary>
    protected virtual void raise_OnLdFeatureUpdate(string key, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isEnable)
    {
        global::DranoNex.IRoomApplicationViewModel.OnLdFeatureUpdateDelegate onLdFeatureUpdate;
        onLdFeatureUpdate = this._OnLdFeatureUpdate;
        if (onLdFeatureUpdate is null)
        {
            return;
        }

        onLdFeatureUpdate(key, isEnable);
    }

    protected virtual void raise_OnRoomsModelUpdate([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isTouchModel)
    {
        global::DranoNex.IRoomApplicationViewModel.OnRoomsModelUpdateDelegate onRoomsModelUpdate;
        onRoomsModelUpdate = this._OnRoomsModelUpdate;
        if (onRoomsModelUpdate is null)
        {
            return;
        }

        onRoomsModelUpdate(isTouchModel);
    }

    /// <summary>
    /// The identify string and the shared dictionary are handed to handlers unchanged.
    /// </summary>
    protected virtual void raise_OnRoomsUserTraitUpdate(string identify, global::System.Collections.Generic.Dictionary<string, string> userTraits)
    {
        global::DranoNex.IRoomApplicationViewModel.OnRoomsUserTraitUpdateDelegate onRoomsUserTraitUpdate;
        onRoomsUserTraitUpdate = this._OnRoomsUserTraitUpdate;
        if (onRoomsUserTraitUpdate is null)
        {
            return;
        }

        onRoomsUserTraitUpdate(identify, userTraits);
    }

    protected virtual void raise_OnNetworkUpdate([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isAvaiable)
    {
        global::DranoNex.IRoomApplicationViewModel.OnNetworkUpdateDelegate onNetworkUpdate;
        onNetworkUpdate = this._OnNetworkUpdate;
        if (onNetworkUpdate is null)
        {
            return;
        }

        onNetworkUpdate(isAvaiable);
    }

    /// <summary>
    /// Enum and message are forwarded as a pair.
    /// </summary>
    protected virtual void raise_OnApplicationEventLog(global::DranoNex.ApplicationEventLogType eventType, string eventMessage)
    {
        global::DranoNex.IRoomApplicationViewModel.OnApplicationEventLogDelegate onApplicationEventLog;
        onApplicationEventLog = this._OnApplicationEventLog;
        if (onApplicationEventLog is null)
        {
            return;
        }

        onApplicationEventLog(eventType, eventMessage);
    }

    protected virtual void raise_OnUpdateDsWindowInfo(string windowInfo)
    {
        global::DranoNex.IRoomApplicationViewModel.OnUpdateDsWindowInfoDelegate onUpdateDsWindowInfo;
        onUpdateDsWindowInfo = this._OnUpdateDsWindowInfo;
        if (onUpdateDsWindowInfo is null)
        {
            return;
        }

        onUpdateDsWindowInfo(windowInfo);
    }

    protected virtual void raise_OnDsAudioChanged([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool on)
    {
        global::DranoNex.IRoomApplicationViewModel.OnDsAudioChangedDelegate onDsAudioChanged;
        onDsAudioChanged = this._OnDsAudioChanged;
        if (onDsAudioChanged is null)
        {
            return;
        }

        onDsAudioChanged(on);
    }

    /// <summary>
    /// No arguments; the handler list alone decides whether anything runs.
    /// </summary>
    protected virtual void raise_OnExitBeforeReboot()
    {
        global::DranoNex.IRoomApplicationViewModel.OnExitBeforeRebootDelegate onExitBeforeReboot;
        onExitBeforeReboot = this._OnExitBeforeReboot;
        if (onExitBeforeReboot is null)
        {
            return;
        }

        onExitBeforeReboot();
    }

    protected virtual void raise_OnBeforeSendFeedback(global::DranoNex.EFeedbackSendSourceType type)
    {
        global::DranoNex.IRoomApplicationViewModel.OnBeforeSendFeedbackDelegate onBeforeSendFeedback;
        onBeforeSendFeedback = this._OnBeforeSendFeedback;
        if (onBeforeSendFeedback is null)
        {
            return;
        }

        onBeforeSendFeedback(type);
    }

    protected virtual void raise_OnExchangedFeatureList()
    {
        global::DranoNex.IRoomApplicationViewModel.OnExchangedFeatureListDelegate onExchangedFeatureList;
        onExchangedFeatureList = this._OnExchangedFeatureList;
        if (onExchangedFeatureList is null)
        {
            return;
        }

        onExchangedFeatureList();
    }

    protected virtual void raise_OnEnterPowerSavingMode()
    {
        global::DranoNex.IRoomApplicationViewModel.OnEnterPowerSavingModeDelegate onEnterPowerSavingMode;
        onEnterPowerSavingMode = this._OnEnterPowerSavingMode;
        if (onEnterPowerSavingMode is null)
        {
            return;
        }

        onEnterPowerSavingMode();
    }

    protected virtual void raise_OnLeavePowerSavingMode()
    {
        global::DranoNex.IRoomApplicationViewModel.OnLeavePowerSavingModeDelegate onLeavePowerSavingMode;
        onLeavePowerSavingMode = this._OnLeavePowerSavingMode;
        if (onLeavePowerSavingMode is null)
        {
            return;
        }

        onLeavePowerSavingMode();
    }

    /// <summary>
    /// The last of the raise_ methods; like the others it is reached only through the sink.
    /// </summary>
    protected virtual void raise_OnShowStreamInfo(global::DranoNex.EMediaInfoDisplayMode mode)
    {
        global::DranoNex.IRoomApplicationViewModel.OnShowStreamInfoDelegate onShowStreamInfo;
        onShowStreamInfo = this._OnShowStreamInfo;
        if (onShowStreamInfo is null)
        {
            return;
        }

        onShowStreamInfo(mode);
    }

    /// <summary>
    /// Registers an extra sink straight on the current source. Such sinks are not tracked here, so
    /// CleanUp and SetViewModelSource never remove them; the caller must call removeSink itself.
    /// </summary>
    public virtual void addSink(global::DranoNex.IRoomApplicationViewModelSink sink)
    {
        m_source.addSink(sink);
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Forwards removal to the current source; a sink added before a SetViewModelSource call has to
    /// be removed from the source it was added to, not through this wrapper.
    /// </summary>
    public virtual void removeSink(global::DranoNex.IRoomApplicationViewModelSink sink)
    {
        m_source.removeSink(sink);
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Forwards to the source's init. The GC.KeepAlive call keeps this wrapper reachable until the
    /// source call has returned, as in each forwarder below.
    /// </summary>
    public virtual void init()
    {
        m_source.init();
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Forwards to the source's clean while leaving the sink registered and the source set.
    /// </summary>
    public virtual void clean()
    {
        m_source.clean();
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Reads the name from the source on every call; the UserDisplayName getter calls this and then
    /// stores the result.
    /// </summary>
    public virtual string getUserDisplayName()
    {
        // The result is stored, the wrapper is kept alive past the source call, and the stored
        // result is returned unchanged; the value-returning forwarders below share this shape.
        var ret = m_source.getUserDisplayName();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getUserEmail()
    {
        var ret = m_source.getUserEmail();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getHostAppVersionCode()
    {
        var ret = m_source.getHostAppVersionCode();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getIpAddressType()
    {
        var ret = m_source.getIpAddressType();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getMircophoneModel()
    {
        var ret = m_source.getMircophoneModel();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getSpeakersModel()
    {
        var ret = m_source.getSpeakersModel();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getCameraModel()
    {
        var ret = m_source.getCameraModel();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getSpeakersConnectionType()
    {
        var ret = m_source.getSpeakersConnectionType();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getMircophoneConnectionType()
    {
        var ret = m_source.getMircophoneConnectionType();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// The LoginStatus value comes back exactly as the source reports it.
    /// </summary>
    public virtual global::DranoNex.LoginStatus getLoginStatus()
    {
        var ret = m_source.getLoginStatus();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// Returns the source's list without copying, so changes the caller makes to it affect whatever
    /// the source holds in that list.
    /// </summary>
    public virtual global::System.Collections.Generic.List<global::DranoNex.RoomsMonitorInfo> getDisplayInfo()
    {
        var ret = m_source.getDisplayInfo();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getApplicationDir()
    {
        var ret = m_source.getApplicationDir();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// Forwards with no arguments; any resulting change reaches listeners through
    /// onChangeDisplayInfo and OnChangeDisplayInfo, if the source sends it.
    /// </summary>
    public virtual void doDisplayNumChanged()
    {
        m_source.doDisplayNumChanged();
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// isOn is passed through as a one-byte bool.
    /// </summary>
    public virtual void setKeepAwake([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isOn)
    {
        m_source.setKeepAwake(isOn);
        global::System.GC.KeepAlive(this);
    }

    public virtual void active()
    {
        m_source.active();
        global::System.GC.KeepAlive(this);
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isDim()
    {
        var ret = m_source.isDim();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// seconds is passed through unchanged as a long; no range check is done here, so zero or
    /// negative values reach the source as is.
    /// </summary>
    public virtual void setAttractModeTimer(long seconds)
    {
        m_source.setAttractModeTimer(seconds);
        global::System.GC.KeepAlive(this);
    }

    public virtual string getUserBrandId()
    {
        var ret = m_source.getUserBrandId();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getMeetingBrandId()
    {
        var ret = m_source.getMeetingBrandId();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// brandId goes to the source unchanged; the returned path is the source's answer, not built
    /// here.
    /// </summary>
    public virtual string getUiResourcePathById(string brandId)
    {
        var ret = m_source.getUiResourcePathById(brandId);
        global::System.GC.KeepAlive(this);
        return ret;
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isRcBrand(string brandId)
    {
        var ret = m_source.isRcBrand(brandId);
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getBrandDomainShareUrl()
    {
        var ret = m_source.getBrandDomainShareUrl();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getMeetingShareUrl()
    {
        var ret = m_source.getMeetingShareUrl();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isAttractModeEnable()
    {
        var ret = m_source.isAttractModeEnable();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isDsModeEnabledBySw()
    {
        var ret = m_source.isDsModeEnabledBySw();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool startScreenMirror(string deviceName, global::System.Collections.Generic.List<long> lstHwnd)
    {
        var ret = m_source.startScreenMirror(deviceName, lstHwnd);
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual void stopScreenMirror()
    {
        m_source.stopScreenMirror();
        global::System.GC.KeepAlive(this);
    }

    public virtual void setDefaultMeetingName(string name)
    {
        m_source.setDefaultMeetingName(name);
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// The tone type enum and path are forwarded as a pair with no check on the path.
    /// </summary>
    public virtual void setMeetingTonesPath(global::DranoNex.EToneType toneType, string tonePath)
    {
        m_source.setMeetingTonesPath(toneType, tonePath);
        global::System.GC.KeepAlive(this);
    }

    public virtual void setDSMode([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isDSMode)
    {
        m_source.setDSMode(isDSMode);
        global::System.GC.KeepAlive(this);
    }

    public virtual string getCurrentBgImage()
    {
        var ret = m_source.getCurrentBgImage();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// enable, content and title are passed in the same order the source expects them.
    /// </summary>
    public virtual void setControllerMaskInfo([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool enable, string content, string title)
    {
        m_source.setControllerMaskInfo(enable, content, title);
        global::System.GC.KeepAlive(this);
    }

    public virtual void setAppLanguage(string appLanguage)
    {
        m_source.setAppLanguage(appLanguage);
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// mockCount goes to the source unchanged; no range check is done here.
    /// </summary>
    public virtual void setGalleryMockParticipantCount(int mockCount)
    {
        m_source.setGalleryMockParticipantCount(mockCount);
        global::System.GC.KeepAlive(this);
    }

    public virtual int getGalleryMaxParticipantCount()
    {
        var ret = m_source.getGalleryMaxParticipantCount();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isWebinarMeeting(string meetingid)
    {
        var ret = m_source.isWebinarMeeting(meetingid);
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual int getFilmstripMaxParticipantCount()
    {
        var ret = m_source.getFilmstripMaxParticipantCount();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual void setRegionalSettingAcceptable([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isAcceptable)
    {
        m_source.setRegionalSettingAcceptable(isAcceptable);
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// The RegionalInfo is passed as given; getCurrentRegionalInfo reads back whatever the source
    /// then reports.
    /// </summary>
    public virtual void setCurrentRegionalInfo(global::DranoNex.RegionalInfo info)
    {
        m_source.setCurrentRegionalInfo(info);
        global::System.GC.KeepAlive(this);
    }

    public virtual global::DranoNex.RegionalInfo getCurrentRegionalInfo()
    {
        var ret = m_source.getCurrentRegionalInfo();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getDigitalSignageMediaUrl()
    {
        var ret = m_source.getDigitalSignageMediaUrl();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isDigitalSignageOnlyRoom()
    {
        var ret = m_source.isDigitalSignageOnlyRoom();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isTargetLdFeatureEnabled(string key, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool defualtvalue)
    {
        var ret = m_source.isTargetLdFeatureEnabled(key, defualtvalue);
        global::System.GC.KeepAlive(this);
        return ret;
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isTouchRoomsModel()
    {
        var ret = m_source.isTouchRoomsModel();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// The priority enum is forwarded unchanged.
    /// </summary>
    public virtual void setSharingPriority(global::DranoNex.ESharingPriority priority)
    {
        m_source.setSharingPriority(priority);
        global::System.GC.KeepAlive(this);
    }

    public virtual void checkDsModeNeedForceUpgrade()
    {
        m_source.checkDsModeNeedForceUpgrade();
        global::System.GC.KeepAlive(this);
    }

    public virtual string getSegmentUserId()
    {
        var ret = m_source.getSegmentUserId();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool getNetworkStatus()
    {
        var ret = m_source.getNetworkStatus();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// Despite returning nothing, this only forwards the request; results, if any, arrive later
    /// through onRoomsUserTraitUpdate and OnRoomsUserTraitUpdate.
    /// </summary>
    public virtual void getRoomsUserTrait()
    {
        m_source.getRoomsUserTrait();
        global::System.GC.KeepAlive(this);
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isSensitiveLogEnabled()
    {
        var ret = m_source.isSensitiveLogEnabled();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isPersonalRoom()
    {
        var ret = m_source.isPersonalRoom();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getCurrentBeldavoCallId()
    {
        var ret = m_source.getCurrentBeldavoCallId();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getLastBeldavoCallId()
    {
        var ret = m_source.getLastBeldavoCallId();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getCurrentPhoneCallId()
    {
        var ret = m_source.getCurrentPhoneCallId();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getLastPhoneCallId()
    {
        var ret = m_source.getLastPhoneCallId();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual global::DranoNex.AttractStatus getAttractStatus()
    {
        var ret = m_source.getAttractStatus();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// errorMsg is forwarded unchanged; onShowDigitalSignageError is the callback that may follow.
    /// </summary>
    public virtual void setDigtialSignageError(string errorMsg)
    {
        m_source.setDigtialSignageError(errorMsg);
        global::System.GC.KeepAlive(this);
    }

    public virtual void leaveDigitalSignageErrorBanner()
    {
        m_source.leaveDigitalSignageErrorBanner();
        global::System.GC.KeepAlive(this);
    }

    public virtual int getMaxLiveSessionDuration()
    {
        var ret = m_source.getMaxLiveSessionDuration();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// The url is passed as given and the returned string is the source's answer.
    /// </summary>
    public virtual string getWebinarMeetingTypeByUrl(string meetingUrl)
    {
        var ret = m_source.getWebinarMeetingTypeByUrl(meetingUrl);
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getDsWindowInfo()
    {
        var ret = m_source.getDsWindowInfo();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isDsAudioOn()
    {
        var ret = m_source.isDsAudioOn();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// Returns whatever bool the source's syncTouchMode gives; nothing is cached here.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool syncTouchMode()
    {
        var ret = m_source.syncTouchMode();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// afterSeconds is passed unchanged as an int; the wrapper schedules nothing itself.
    /// </summary>
    public virtual void restartRooms(int afterSeconds)
    {
        m_source.restartRooms(afterSeconds);
        global::System.GC.KeepAlive(this);
    }

    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isFeatureCompatible(string featureCode)
    {
        var ret = m_source.isFeatureCompatible(featureCode);
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getCurrentSessionId()
    {
        var ret = m_source.getCurrentSessionId();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    public virtual string getLastSessionId()
    {
        var ret = m_source.getLastSessionId();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// The last forwarder; like the others it requires m_source to be set.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool isPowerSavingEnable()
    {
        var ret = m_source.isPowerSavingEnable();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// Creates a new source with the same static factory the parameterless constructor uses, but
    /// neither stores it nor registers a sink on it; a caller would pass it to SetViewModelSource
    /// to attach it.
    /// </summary>
    private global::DranoNex.IRoomApplicationViewModel CreateTargetInstance()
    {
        var ret = global::DranoNex.IRoomApplicationViewModel.createInstance();
        global::System.GC.KeepAlive(this);
        return ret;
    }

    /// <summary>
    /// Only the disposing path runs CleanUp; a call with false does nothing.
    /// </summary>
    protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            // CleanUp returns early when m_source is already null, so repeated disposal is
            // harmless.
            CleanUp();
        }
    }

    /// <summary>
    /// Public disposal entry point; after it returns, the forwarders must not be called because
    /// m_source is null.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // Tells the runtime not to run a finalizer for this object, since the dispose path has
        // already run.
        global::System.GC.SuppressFinalize(this);
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Explicit accessors store handlers in the private _PropertyChanged event, which
    /// raise_PropertyChanged reads; each public event below follows the same add and remove pattern
    /// with its own backing field.
    /// </summary>
    public virtual event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
    {
        // Synchronized on an instance accessor locks on this object, so concurrent add and remove
        // calls cannot lose handlers; raising does not take the lock and relies on the local copy
        // instead.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            // Combine appends the handler, so adding the same handler twice makes it run twice per
            // raise.
            _PropertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Combine(_PropertyChanged, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            // Remove drops the last occurrence of the handler; removing one that is not present
            // leaves the list unchanged, and removing the only one makes the list null, which the
            // raise_ methods treat as no subscribers.
            _PropertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Remove(_PropertyChanged, value);
            global::System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Read-only to callers; the value is always fetched from the source, while the private setter
    /// exists so the sink can push a name and trigger PropertyChanged.
    /// </summary>
    public virtual string UserDisplayName
    {
        get
        {
            // Each read is a live call through to the source, so two reads can return different
            // names if the source changed in between.
            var retValue = getUserDisplayName();
            // The fetched name overwrites the stored one on every read, without raising
            // PropertyChanged.
            m_userDisplayName = retValue;
            return retValue;
        }

        // Private, so only code inside this class, in practice the nested sink, can push a new
        // name.
        private set
        {
            m_userDisplayName = value;
            // The string must match the property name exactly, or bindings listening for
            // UserDisplayName will not update.
            raise_PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs("UserDisplayName"));
        }
    }

    /// <summary>
    /// Handlers receive the pushed name as a string argument, after PropertyChanged has fired for
    /// the same update.
    /// </summary>
    public virtual event global::DranoNex.IRoomApplicationViewModel.OnUserDisplayNameDelegate OnUserDisplayName
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnUserDisplayName = (global::DranoNex.IRoomApplicationViewModel.OnUserDisplayNameDelegate)global::System.Delegate.Combine(_OnUserDisplayName, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnUserDisplayName = (global::DranoNex.IRoomApplicationViewModel.OnUserDisplayNameDelegate)global::System.Delegate.Remove(_OnUserDisplayName, value);
            global::System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Handlers are called with the isForce flag relayed from the source.
    /// </summary>
    public virtual event global::DranoNex.IRoomApplicationViewModel.OnLoggedOutDelegate OnLoggedOut
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnLoggedOut = (global::DranoNex.IRoomApplicationViewModel.OnLoggedOutDelegate)global::System.Delegate.Combine(_OnLoggedOut, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnLoggedOut = (global::DranoNex.IRoomApplicationViewModel.OnLoggedOutDelegate)global::System.Delegate.Remove(_OnLoggedOut, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnAudioProcessingUpdateDelegate OnAudioProcessingUpdate
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnAudioProcessingUpdate = (global::DranoNex.IRoomApplicationViewModel.OnAudioProcessingUpdateDelegate)global::System.Delegate.Combine(_OnAudioProcessingUpdate, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnAudioProcessingUpdate = (global::DranoNex.IRoomApplicationViewModel.OnAudioProcessingUpdateDelegate)global::System.Delegate.Remove(_OnAudioProcessingUpdate, value);
            global::System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Handlers share the list instance relayed by the sink.
    /// </summary>
    public virtual event global::DranoNex.IRoomApplicationViewModel.OnChangeDisplayInfoDelegate OnChangeDisplayInfo
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnChangeDisplayInfo = (global::DranoNex.IRoomApplicationViewModel.OnChangeDisplayInfoDelegate)global::System.Delegate.Combine(_OnChangeDisplayInfo, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnChangeDisplayInfo = (global::DranoNex.IRoomApplicationViewModel.OnChangeDisplayInfoDelegate)global::System.Delegate.Remove(_OnChangeDisplayInfo, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnBgImageChangedDelegate OnBgImageChanged
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnBgImageChanged = (global::DranoNex.IRoomApplicationViewModel.OnBgImageChangedDelegate)global::System.Delegate.Combine(_OnBgImageChanged, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnBgImageChanged = (global::DranoNex.IRoomApplicationViewModel.OnBgImageChangedDelegate)global::System.Delegate.Remove(_OnBgImageChanged, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnAwakeDelegate OnAwake
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnAwake = (global::DranoNex.IRoomApplicationViewModel.OnAwakeDelegate)global::System.Delegate.Combine(_OnAwake, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnAwake = (global::DranoNex.IRoomApplicationViewModel.OnAwakeDelegate)global::System.Delegate.Remove(_OnAwake, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnDimDelegate OnDim
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnDim = (global::DranoNex.IRoomApplicationViewModel.OnDimDelegate)global::System.Delegate.Combine(_OnDim, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnDim = (global::DranoNex.IRoomApplicationViewModel.OnDimDelegate)global::System.Delegate.Remove(_OnDim, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnDSDelegate OnDS
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnDS = (global::DranoNex.IRoomApplicationViewModel.OnDSDelegate)global::System.Delegate.Combine(_OnDS, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnDS = (global::DranoNex.IRoomApplicationViewModel.OnDSDelegate)global::System.Delegate.Remove(_OnDS, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnEnterDigtialsignageModeDelegate OnEnterDigtialsignageMode
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnEnterDigtialsignageMode = (global::DranoNex.IRoomApplicationViewModel.OnEnterDigtialsignageModeDelegate)global::System.Delegate.Combine(_OnEnterDigtialsignageMode, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnEnterDigtialsignageMode = (global::DranoNex.IRoomApplicationViewModel.OnEnterDigtialsignageModeDelegate)global::System.Delegate.Remove(_OnEnterDigtialsignageMode, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnLeaveDigtialsignageModeDelegate OnLeaveDigtialsignageMode
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnLeaveDigtialsignageMode = (global::DranoNex.IRoomApplicationViewModel.OnLeaveDigtialsignageModeDelegate)global::System.Delegate.Combine(_OnLeaveDigtialsignageMode, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnLeaveDigtialsignageMode = (global::DranoNex.IRoomApplicationViewModel.OnLeaveDigtialsignageModeDelegate)global::System.Delegate.Remove(_OnLeaveDigtialsignageMode, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnShowDigitalSignageErrorDelegate OnShowDigitalSignageError
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnShowDigitalSignageError = (global::DranoNex.IRoomApplicationViewModel.OnShowDigitalSignageErrorDelegate)global::System.Delegate.Combine(_OnShowDigitalSignageError, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnShowDigitalSignageError = (global::DranoNex.IRoomApplicationViewModel.OnShowDigitalSignageErrorDelegate)global::System.Delegate.Remove(_OnShowDigitalSignageError, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnUpdateDsModelEnableStateBySwDelegate OnUpdateDsModelEnableStateBySw
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnUpdateDsModelEnableStateBySw = (global::DranoNex.IRoomApplicationViewModel.OnUpdateDsModelEnableStateBySwDelegate)global::System.Delegate.Combine(_OnUpdateDsModelEnableStateBySw, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnUpdateDsModelEnableStateBySw = (global::DranoNex.IRoomApplicationViewModel.OnUpdateDsModelEnableStateBySwDelegate)global::System.Delegate.Remove(_OnUpdateDsModelEnableStateBySw, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnDigtialSignageModeUpdateDelegate OnDigtialSignageModeUpdate
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnDigtialSignageModeUpdate = (global::DranoNex.IRoomApplicationViewModel.OnDigtialSignageModeUpdateDelegate)global::System.Delegate.Combine(_OnDigtialSignageModeUpdate, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnDigtialSignageModeUpdate = (global::DranoNex.IRoomApplicationViewModel.OnDigtialSignageModeUpdateDelegate)global::System.Delegate.Remove(_OnDigtialSignageModeUpdate, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnRegionalInfoChangedDelegate OnRegionalInfoChanged
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnRegionalInfoChanged = (global::DranoNex.IRoomApplicationViewModel.OnRegionalInfoChangedDelegate)global::System.Delegate.Combine(_OnRegionalInfoChanged, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnRegionalInfoChanged = (global::DranoNex.IRoomApplicationViewModel.OnRegionalInfoChangedDelegate)global::System.Delegate.Remove(_OnRegionalInfoChanged, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnShowFeedBackAlertDelegate OnShowFeedBackAlert
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnShowFeedBackAlert = (global::DranoNex.IRoomApplicationViewModel.OnShowFeedBackAlertDelegate)global::System.Delegate.Combine(_OnShowFeedBackAlert, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnShowFeedBackAlert = (global::DranoNex.IRoomApplicationViewModel.OnShowFeedBackAlertDelegate)global::System.Delegate.Remove(_OnShowFeedBackAlert, value);
            global::System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Handlers receive the key and flag pair from onLdFeatureUpdate.
    /// </summary>
    public virtual event global::DranoNex.IRoomApplicationViewModel.OnLdFeatureUpdateDelegate OnLdFeatureUpdate
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnLdFeatureUpdate = (global::DranoNex.IRoomApplicationViewModel.OnLdFeatureUpdateDelegate)global::System.Delegate.Combine(_OnLdFeatureUpdate, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnLdFeatureUpdate = (global::DranoNex.IRoomApplicationViewModel.OnLdFeatureUpdateDelegate)global::System.Delegate.Remove(_OnLdFeatureUpdate, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnRoomsModelUpdateDelegate OnRoomsModelUpdate
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnRoomsModelUpdate = (global::DranoNex.IRoomApplicationViewModel.OnRoomsModelUpdateDelegate)global::System.Delegate.Combine(_OnRoomsModelUpdate, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnRoomsModelUpdate = (global::DranoNex.IRoomApplicationViewModel.OnRoomsModelUpdateDelegate)global::System.Delegate.Remove(_OnRoomsModelUpdate, value);
            global::System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Handlers receive the identify string and the dictionary instance relayed by the sink.
    /// </summary>
    public virtual event global::DranoNex.IRoomApplicationViewModel.OnRoomsUserTraitUpdateDelegate OnRoomsUserTraitUpdate
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnRoomsUserTraitUpdate = (global::DranoNex.IRoomApplicationViewModel.OnRoomsUserTraitUpdateDelegate)global::System.Delegate.Combine(_OnRoomsUserTraitUpdate, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnRoomsUserTraitUpdate = (global::DranoNex.IRoomApplicationViewModel.OnRoomsUserTraitUpdateDelegate)global::System.Delegate.Remove(_OnRoomsUserTraitUpdate, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnNetworkUpdateDelegate OnNetworkUpdate
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnNetworkUpdate = (global::DranoNex.IRoomApplicationViewModel.OnNetworkUpdateDelegate)global::System.Delegate.Combine(_OnNetworkUpdate, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnNetworkUpdate = (global::DranoNex.IRoomApplicationViewModel.OnNetworkUpdateDelegate)global::System.Delegate.Remove(_OnNetworkUpdate, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnApplicationEventLogDelegate OnApplicationEventLog
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnApplicationEventLog = (global::DranoNex.IRoomApplicationViewModel.OnApplicationEventLogDelegate)global::System.Delegate.Combine(_OnApplicationEventLog, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnApplicationEventLog = (global::DranoNex.IRoomApplicationViewModel.OnApplicationEventLogDelegate)global::System.Delegate.Remove(_OnApplicationEventLog, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnUpdateDsWindowInfoDelegate OnUpdateDsWindowInfo
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnUpdateDsWindowInfo = (global::DranoNex.IRoomApplicationViewModel.OnUpdateDsWindowInfoDelegate)global::System.Delegate.Combine(_OnUpdateDsWindowInfo, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnUpdateDsWindowInfo = (global::DranoNex.IRoomApplicationViewModel.OnUpdateDsWindowInfoDelegate)global::System.Delegate.Remove(_OnUpdateDsWindowInfo, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnDsAudioChangedDelegate OnDsAudioChanged
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnDsAudioChanged = (global::DranoNex.IRoomApplicationViewModel.OnDsAudioChangedDelegate)global::System.Delegate.Combine(_OnDsAudioChanged, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnDsAudioChanged = (global::DranoNex.IRoomApplicationViewModel.OnDsAudioChangedDelegate)global::System.Delegate.Remove(_OnDsAudioChanged, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnExitBeforeRebootDelegate OnExitBeforeReboot
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnExitBeforeReboot = (global::DranoNex.IRoomApplicationViewModel.OnExitBeforeRebootDelegate)global::System.Delegate.Combine(_OnExitBeforeReboot, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnExitBeforeReboot = (global::DranoNex.IRoomApplicationViewModel.OnExitBeforeRebootDelegate)global::System.Delegate.Remove(_OnExitBeforeReboot, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnBeforeSendFeedbackDelegate OnBeforeSendFeedback
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnBeforeSendFeedback = (global::DranoNex.IRoomApplicationViewModel.OnBeforeSendFeedbackDelegate)global::System.Delegate.Combine(_OnBeforeSendFeedback, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnBeforeSendFeedback = (global::DranoNex.IRoomApplicationViewModel.OnBeforeSendFeedbackDelegate)global::System.Delegate.Remove(_OnBeforeSendFeedback, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnExchangedFeatureListDelegate OnExchangedFeatureList
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnExchangedFeatureList = (global::DranoNex.IRoomApplicationViewModel.OnExchangedFeatureListDelegate)global::System.Delegate.Combine(_OnExchangedFeatureList, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnExchangedFeatureList = (global::DranoNex.IRoomApplicationViewModel.OnExchangedFeatureListDelegate)global::System.Delegate.Remove(_OnExchangedFeatureList, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnEnterPowerSavingModeDelegate OnEnterPowerSavingMode
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnEnterPowerSavingMode = (global::DranoNex.IRoomApplicationViewModel.OnEnterPowerSavingModeDelegate)global::System.Delegate.Combine(_OnEnterPowerSavingMode, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnEnterPowerSavingMode = (global::DranoNex.IRoomApplicationViewModel.OnEnterPowerSavingModeDelegate)global::System.Delegate.Remove(_OnEnterPowerSavingMode, value);
            global::System.GC.KeepAlive(this);
        }
    }

    public virtual event global::DranoNex.IRoomApplicationViewModel.OnLeavePowerSavingModeDelegate OnLeavePowerSavingMode
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnLeavePowerSavingMode = (global::DranoNex.IRoomApplicationViewModel.OnLeavePowerSavingModeDelegate)global::System.Delegate.Combine(_OnLeavePowerSavingMode, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnLeavePowerSavingMode = (global::DranoNex.IRoomApplicationViewModel.OnLeavePowerSavingModeDelegate)global::System.Delegate.Remove(_OnLeavePowerSavingMode, value);
            global::System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Handlers receive the display mode enum from onShowStreamInfo.
    /// </summary>
    public virtual event global::DranoNex.IRoomApplicationViewModel.OnShowStreamInfoDelegate OnShowStreamInfo
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _OnShowStreamInfo = (global::DranoNex.IRoomApplicationViewModel.OnShowStreamInfoDelegate)global::System.Delegate.Combine(_OnShowStreamInfo, value);
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _OnShowStreamInfo = (global::DranoNex.IRoomApplicationViewModel.OnShowStreamInfoDelegate)global::System.Delegate.Remove(_OnShowStreamInfo, value);
            global::System.GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Backing list for PropertyChanged; null while no handler is attached.
    /// </summary>
    private event global::System.ComponentModel.PropertyChangedEventHandler _PropertyChanged;

    /// <summary>
    /// Last display name either read through the getter or pushed by the sink; the getter does not
    /// return it, because it always re-fetches from the source.
    /// </summary>
    private string m_userDisplayName;

    /// <summary>
    /// Backing list for OnUserDisplayName; the public accessors write it under the instance lock
    /// and raise_OnUserDisplayName reads it without the lock.
    /// </summary>
    private event global::DranoNex.IRoomApplicationViewModel.OnUserDisplayNameDelegate _OnUserDisplayName;

    private event global::DranoNex.IRoomApplicationViewModel.OnLoggedOutDelegate _OnLoggedOut;

    private event global::DranoNex.IRoomApplicationViewModel.OnAudioProcessingUpdateDelegate _OnAudioProcessingUpdate;

    private event global::DranoNex.IRoomApplicationViewModel.OnChangeDisplayInfoDelegate _OnChangeDisplayInfo;

    private event global::DranoNex.IRoomApplicationViewModel.OnBgImageChangedDelegate _OnBgImageChanged;

    private event global::DranoNex.IRoomApplicationViewModel.OnAwakeDelegate _OnAwake;

    private event global::DranoNex.IRoomApplicationViewModel.OnDimDelegate _OnDim;

    private event global::DranoNex.IRoomApplicationViewModel.OnDSDelegate _OnDS;

    private event global::DranoNex.IRoomApplicationViewModel.OnEnterDigtialsignageModeDelegate _OnEnterDigtialsignageMode;

    private event global::DranoNex.IRoomApplicationViewModel.OnLeaveDigtialsignageModeDelegate _OnLeaveDigtialsignageMode;

    private event global::DranoNex.IRoomApplicationViewModel.OnShowDigitalSignageErrorDelegate _OnShowDigitalSignageError;

    private event global::DranoNex.IRoomApplicationViewModel.OnUpdateDsModelEnableStateBySwDelegate _OnUpdateDsModelEnableStateBySw;

    private event global::DranoNex.IRoomApplicationViewModel.OnDigtialSignageModeUpdateDelegate _OnDigtialSignageModeUpdate;

    private event global::DranoNex.IRoomApplicationViewModel.OnRegionalInfoChangedDelegate _OnRegionalInfoChanged;

    private event global::DranoNex.IRoomApplicationViewModel.OnShowFeedBackAlertDelegate _OnShowFeedBackAlert;

    private event global::DranoNex.IRoomApplicationViewModel.OnLdFeatureUpdateDelegate _OnLdFeatureUpdate;

    private event global::DranoNex.IRoomApplicationViewModel.OnRoomsModelUpdateDelegate _OnRoomsModelUpdate;

    private event global::DranoNex.IRoomApplicationViewModel.OnRoomsUserTraitUpdateDelegate _OnRoomsUserTraitUpdate;

    private event global::DranoNex.IRoomApplicationViewModel.OnNetworkUpdateDelegate _OnNetworkUpdate;

    private event global::DranoNex.IRoomApplicationViewModel.OnApplicationEventLogDelegate _OnApplicationEventLog;

    private event global::DranoNex.IRoomApplicationViewModel.OnUpdateDsWindowInfoDelegate _OnUpdateDsWindowInfo;

    private event global::DranoNex.IRoomApplicationViewModel.OnDsAudioChangedDelegate _OnDsAudioChanged;

    private event global::DranoNex.IRoomApplicationViewModel.OnExitBeforeRebootDelegate _OnExitBeforeReboot;

    private event global::DranoNex.IRoomApplicationViewModel.OnBeforeSendFeedbackDelegate _OnBeforeSendFeedback;

    private event global::DranoNex.IRoomApplicationViewModel.OnExchangedFeatureListDelegate _OnExchangedFeatureList;

    private event global::DranoNex.IRoomApplicationViewModel.OnEnterPowerSavingModeDelegate _OnEnterPowerSavingMode;

    private event global::DranoNex.IRoomApplicationViewModel.OnLeavePowerSavingModeDelegate _OnLeavePowerSavingMode;

    private event global::DranoNex.IRoomApplicationViewModel.OnShowStreamInfoDelegate _OnShowStreamInfo;

    /// <summary>
    /// The sink currently registered on m_source. Both fields are set and cleared together, so a
    /// non-null sink always belongs to the current source.
    /// </summary>
    private global::DranoNex.ViewModels.RoomApplicationViewModel.RoomApplicationViewModelSink m_delegate;

    /// <summary>
    /// Target of every forwarder. It is set by both constructors and SetViewModelSource, and null
    /// again only after CleanUp.
    /// </summary>
    private global::DranoNex.IRoomApplicationViewModel m_source;
}

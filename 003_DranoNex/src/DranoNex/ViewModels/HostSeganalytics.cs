/*
 * Connects an analytics engine object of type DranoNex.IHostSeganalytics to .NET event
 * subscribers. Outbound calls such as trackName, screen or flush go straight to the engine held in
 * m_source. The nested sink is registered with that engine, and each call the engine makes on the
 * sink is passed on to the matching raise_ method and from there to a public event. The view model
 * and its sink point at each other: m_delegate holds the sink, and the sink holds the view model
 * in m_viewModel until it is disposed. A source must be attached, by either constructor or by
 * SetViewModelSource, before any forwarding method is used. Dispose detaches the sink and cleans
 * the engine.
 */
namespace DranoNex.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    
    /// <summary>
    /// The class does two jobs. Analytics calls are forwarded to m_source, and each sink callback
    /// has one event. All the event accessors and raise_ methods follow one pattern: a delegate
    /// field, an event with locked add and remove, and a raise_ method that the sink calls.
    /// </summary>
    public class HostSeganalytics: INotifyPropertyChanged , IHostSeganalytics , IDisposable
    {
        /// <summary>
        /// Receives callbacks as an IHostSeganalyticsSink and passes each one, with its arguments
        /// unchanged, to the owning view model's protected raise_ method. Because it is a nested
        /// type, it can reach those protected members.
        /// </summary>
        private class HostSeganalyticsSink: IHostSeganalyticsSink , IDisposable
        {
            /// <summary>
            /// Back-reference to the owner. The constructor sets it, and Dispose(true) or
            /// ReleaseViewModel clears it. Every relay method dereferences it without a null check,
            /// so a callback that arrives after it is cleared throws NullReferenceException.
            /// </summary>
            private HostSeganalytics m_viewModel;
            
            public HostSeganalyticsSink(HostSeganalytics viewModel): base()
            {
                this.m_viewModel = viewModel;
            }
            
            private void ReleaseViewModel()
            {
                this.m_viewModel = null;
            }
            
            /// <summary>
            /// Passes on the event name and the property map as given, and a null dictionary is
            /// passed through as null. GC.KeepAlive keeps this sink reachable until the relay has
            /// returned.
            /// </summary>
            public virtual void trackProperty(string eventName , Dictionary<string, string> properties)
            {
                this.m_viewModel.raise_TrackProperty(eventName, properties);
                GC.KeepAlive(this);
            }
            
            public virtual void trackName(string eventName)
            {
                this.m_viewModel.raise_TrackName(eventName);
                GC.KeepAlive(this);
            }
            
            public virtual void trackTypeProperty(EHostSeganalyticsType hostSeganalyticsType , Dictionary<string, string> properties)
            {
                // The enum value is passed through without a range check, so an undefined
                // EHostSeganalyticsType value reaches handlers unchanged.
                this.m_viewModel.raise_TrackTypeProperty(hostSeganalyticsType, properties);
                GC.KeepAlive(this);
            }
            
            public virtual void trackTypeName(EHostSeganalyticsType hostSeganalyticsType)
            {
                this.m_viewModel.raise_TrackTypeName(hostSeganalyticsType);
                GC.KeepAlive(this);
            }
            
            /// <summary>
            /// Parameterless callbacks such as flush, reset and flushAndReset pass on only the fact
            /// that they were called, with no data.
            /// </summary>
            public virtual void flush()
            {
                this.m_viewModel.raise_Flush();
                GC.KeepAlive(this);
            }
            
            public virtual void reset()
            {
                this.m_viewModel.raise_Reset();
                GC.KeepAlive(this);
            }
            
            public virtual void flushAndReset()
            {
                this.m_viewModel.raise_FlushAndReset();
                GC.KeepAlive(this);
            }
            
            /// <summary>
            /// The U1 marshalling attribute marks the bool as a one-byte value for callers that
            /// reach this method through interop. The value itself is passed on unchanged.
            /// </summary>
            public virtual void enable([MarshalAs(UnmanagedType.U1)] bool enabled)
            {
                this.m_viewModel.raise_Enable(enabled);
                GC.KeepAlive(this);
            }
            
            public virtual void identify(string identity)
            {
                this.m_viewModel.raise_Identify(identity);
                GC.KeepAlive(this);
            }
            
            /// <summary>
            /// Raises IdentifyWithTraits, not Identify. A caller of this method therefore reaches
            /// only the handlers subscribed to the traits variant.
            /// </summary>
            public virtual void identifyWithTraits(string identity , Dictionary<string, string> traits)
            {
                this.m_viewModel.raise_IdentifyWithTraits(identity, traits);
                GC.KeepAlive(this);
            }
            
            public virtual void groupWithTraits(string groupId , Dictionary<string, string> traits)
            {
                this.m_viewModel.raise_GroupWithTraits(groupId, traits);
                GC.KeepAlive(this);
            }
            
            public virtual void screen(string name)
            {
                this.m_viewModel.raise_Screen(name);
                GC.KeepAlive(this);
            }
            
            public virtual void screenWithProperties(string name , Dictionary<string, string> properties)
            {
                this.m_viewModel.raise_ScreenWithProperties(name, properties);
                GC.KeepAlive(this);
            }
            
            public virtual void trackAppLaunch()
            {
                this.m_viewModel.raise_TrackAppLaunch();
                GC.KeepAlive(this);
            }
            
            public virtual void setUserEmail(string email)
            {
                this.m_viewModel.raise_SetUserEmail(email);
                GC.KeepAlive(this);
            }
            
            public virtual void alias(string newId)
            {
                this.m_viewModel.raise_Alias(newId);
                GC.KeepAlive(this);
            }
            
            /// <summary>
            /// With disposing true, the back-reference is dropped, so this sink no longer reaches
            /// the view model. With false, nothing happens.
            /// </summary>
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    this.m_viewModel = null;
                }
            }
            
            /// <summary>
            /// Calls Dispose(true) and then tells the runtime that no finalization is needed for
            /// this sink.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
                GC.KeepAlive(this);
            }
        }
        
        /// <summary>
        /// Backing delegate for PropertyChanged, which stays null while nobody is subscribed.
        /// </summary>
        private PropertyChangedEventHandler m_propertyChanged;
        
        /// <summary>
        /// One backing field for each sink-driven event. Each starts null and holds a multicast
        /// chain built with Delegate.Combine under the instance lock.
        /// </summary>
        private IHostSeganalytics.TrackPropertyDelegate m_trackProperty;
        
        private IHostSeganalytics.TrackNameDelegate m_trackName;
        
        private IHostSeganalytics.TrackTypePropertyDelegate m_trackTypeProperty;
        
        private IHostSeganalytics.TrackTypeNameDelegate m_trackTypeName;
        
        private IHostSeganalytics.FlushDelegate m_flush;
        
        private IHostSeganalytics.ResetDelegate m_reset;
        
        private IHostSeganalytics.FlushAndResetDelegate m_flushAndReset;
        
        private IHostSeganalytics.EnableDelegate m_enable;
        
        private IHostSeganalytics.IdentifyDelegate m_identify;
        
        private IHostSeganalytics.IdentifyWithTraitsDelegate m_identifyWithTraits;
        
        private IHostSeganalytics.GroupWithTraitsDelegate m_groupWithTraits;
        
        private IHostSeganalytics.ScreenDelegate m_screen;
        
        private IHostSeganalytics.ScreenWithPropertiesDelegate m_screenWithProperties;
        
        private IHostSeganalytics.TrackAppLaunchDelegate m_trackAppLaunch;
        
        private IHostSeganalytics.SetUserEmailDelegate m_setUserEmail;
        
        private IHostSeganalytics.AliasDelegate m_alias;
        
        /// <summary>
        /// The sink this view model registered with m_source. It is kept so that the same object
        /// can be passed to removeSink later.
        /// </summary>
        private HostSeganalyticsSink m_delegate;
        
        /// <summary>
        /// The engine that every outbound call is forwarded to. It is null before a source is set
        /// and after ReleaseSource, and the forwarding methods dereference it without a check.
        /// </summary>
        private DranoNex.IHostSeganalytics m_source;
        
        /// <summary>
        /// Attaches an existing engine instead of creating one. Because m_source is still null at
        /// this point, SetViewModelSource skips its removeSink step.
        /// </summary>
        public HostSeganalytics(DranoNex.IHostSeganalytics source): base()
        {
            this.SetViewModelSource(source);
        }
        
        public HostSeganalytics(): base()
        {
            HostSeganalyticsSink call_0;
            // Creates a fresh engine through the static factory, which this view model then owns
            // and later cleans in ReleaseSource.
            DranoNex.IHostSeganalytics created = DranoNex.IHostSeganalytics.createInstance();
            GC.KeepAlive(this);
            // m_source must be assigned before the addSink call below, because that call is made
            // through it.
            this.m_source = created;
            // The sink is built around this view model before registration, so any callback made
            // during or after addSink already has a target.
            call_0 = new HostSeganalyticsSink(this);
            this.m_delegate = call_0;
            this.m_source.addSink(call_0);
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Tears down the engine in a fixed order. First the sink is removed so that no further
        /// callbacks reach this view model, then clean is called, then the reference is dropped.
        /// </summary>
        private void ReleaseSource()
        {
            if (this.m_source == null)
            {
                return;
            }
            this.m_source.removeSink(this.m_delegate);
            this.m_delegate = null;
            // clean runs after removeSink, so nothing that clean causes on the engine is passed on
            // to this view model's events.
            this.m_source.clean();
            this.m_source = null;
        }
        
        /// <summary>
        /// Initializes the engine and discards the bool that init returns; call init to see that
        /// result. A source must already be set.
        /// </summary>
        public virtual void Init()
        {
            this.m_source.init();
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Has the same effect as clean below: both forward to m_source.clean. Unlike
        /// ReleaseSource, it keeps the sink registered and keeps the engine reference.
        /// </summary>
        public virtual void Clean()
        {
            this.m_source.clean();
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Every call removes the earlier sink from the earlier source, builds a new sink,
        /// registers it with the given source, and replaces m_delegate. A null source throws at
        /// addSink after m_source has already been replaced.
        /// </summary>
        public virtual void SetViewModelSource(DranoNex.IHostSeganalytics source)
        {
            // Removal needs both fields set. On the call made from the constructor, m_source is
            // still null, so this step is skipped. The earlier sink is only unregistered, not
            // disposed.
            if (this.m_source != null && this.m_delegate != null)
            {
                this.m_source.removeSink(this.m_delegate);
            }
            HostSeganalyticsSink call_0;
            this.m_source = source;
            call_0 = new HostSeganalyticsSink(this);
            this.m_delegate = call_0;
            this.m_source.addSink(call_0);
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Each accessor is Synchronized, so add and remove lock on this instance, and two threads
        /// subscribing at once cannot overwrite each other's result. For example, adding handler A
        /// then B gives the chain A,B. Removing A leaves B, and removing B leaves null, after which
        /// raising does nothing.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine returns a new chain, so a raise_ call that already holds the
                // old chain is not affected by this subscription.
                this.m_propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(this.m_propertyChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(this.m_propertyChanged, value);
                GC.KeepAlive(this);
            }
        }
        
        /// <summary>
        /// The field is copied into a local before the null check. A handler removed on another
        /// thread between the check and the call then cannot cause a NullReferenceException.
        /// Handlers run in subscription order, and an exception from one stops the rest.
        /// </summary>
        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender , PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler eventDelegate;
            eventDelegate = this.m_propertyChanged;
            if (((object)eventDelegate) != null)
            {
                eventDelegate(sender, e);
            }
        }
        
        /// <summary>
        /// Raised only through the sink's trackProperty relay. Subscribers get the event name and
        /// the property map exactly as the sink received them.
        /// </summary>
        public virtual event IHostSeganalytics.TrackPropertyDelegate TrackProperty
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_trackProperty = (IHostSeganalytics.TrackPropertyDelegate)Delegate.Combine(this.m_trackProperty, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_trackProperty = (IHostSeganalytics.TrackPropertyDelegate)Delegate.Remove(this.m_trackProperty, value);
                GC.KeepAlive(this);
            }
        }
        
        /// <summary>
        /// Protected and virtual, so a subclass can override it to intercept the relay. The sink
        /// calls it through the view model, so the override is the one that runs.
        /// </summary>
        [SpecialName]
        protected virtual void raise_TrackProperty(string eventName , Dictionary<string, string> properties)
        {
            IHostSeganalytics.TrackPropertyDelegate eventDelegate;
            eventDelegate = this.m_trackProperty;
            if (((object)eventDelegate) != null)
            {
                eventDelegate(eventName, properties);
            }
        }
        
        /// <summary>
        /// Carries only an event name. Callbacks that include properties arrive on TrackProperty
        /// instead.
        /// </summary>
        public virtual event IHostSeganalytics.TrackNameDelegate TrackName
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_trackName = (IHostSeganalytics.TrackNameDelegate)Delegate.Combine(this.m_trackName, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_trackName = (IHostSeganalytics.TrackNameDelegate)Delegate.Remove(this.m_trackName, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_TrackName(string eventName)
        {
            IHostSeganalytics.TrackNameDelegate eventDelegate;
            eventDelegate = this.m_trackName;
            if (((object)eventDelegate) != null)
            {
                eventDelegate(eventName);
            }
        }
        
        /// <summary>
        /// Carries the enum value together with the property map, in place of a free-form event
        /// name.
        /// </summary>
        public virtual event IHostSeganalytics.TrackTypePropertyDelegate TrackTypeProperty
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_trackTypeProperty = (IHostSeganalytics.TrackTypePropertyDelegate)Delegate.Combine(this.m_trackTypeProperty, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_trackTypeProperty = (IHostSeganalytics.TrackTypePropertyDelegate)Delegate.Remove(this.m_trackTypeProperty, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_TrackTypeProperty(EHostSeganalyticsType hostSeganalyticsType , Dictionary<string, string> properties)
        {
            IHostSeganalytics.TrackTypePropertyDelegate eventDelegate;
            eventDelegate = this.m_trackTypeProperty;
            if (((object)eventDelegate) != null)
            {
                eventDelegate(hostSeganalyticsType, properties);
            }
        }
        
        /// <summary>
        /// Enum-only variant of TrackTypeProperty, with no property map.
        /// </summary>
        public virtual event IHostSeganalytics.TrackTypeNameDelegate TrackTypeName
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_trackTypeName = (IHostSeganalytics.TrackTypeNameDelegate)Delegate.Combine(this.m_trackTypeName, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_trackTypeName = (IHostSeganalytics.TrackTypeNameDelegate)Delegate.Remove(this.m_trackTypeName, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_TrackTypeName(EHostSeganalyticsType hostSeganalyticsType)
        {
            IHostSeganalytics.TrackTypeNameDelegate eventDelegate;
            eventDelegate = this.m_trackTypeName;
            if (((object)eventDelegate) != null)
            {
                eventDelegate(hostSeganalyticsType);
            }
        }
        
        /// <summary>
        /// Flush, Reset and FlushAndReset are separate events. A flushAndReset callback raises only
        /// FlushAndReset, not Flush and then Reset.
        /// </summary>
        public virtual event IHostSeganalytics.FlushDelegate Flush
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_flush = (IHostSeganalytics.FlushDelegate)Delegate.Combine(this.m_flush, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_flush = (IHostSeganalytics.FlushDelegate)Delegate.Remove(this.m_flush, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_Flush()
        {
            IHostSeganalytics.FlushDelegate eventDelegate;
            eventDelegate = this.m_flush;
            if (((object)eventDelegate) != null)
            {
                eventDelegate();
            }
        }
        
        public virtual event IHostSeganalytics.ResetDelegate Reset
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_reset = (IHostSeganalytics.ResetDelegate)Delegate.Combine(this.m_reset, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_reset = (IHostSeganalytics.ResetDelegate)Delegate.Remove(this.m_reset, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_Reset()
        {
            IHostSeganalytics.ResetDelegate eventDelegate;
            eventDelegate = this.m_reset;
            if (((object)eventDelegate) != null)
            {
                eventDelegate();
            }
        }
        
        /// <summary>
        /// Subscribers who track flushes or resets must also handle this event, because the
        /// combined callback does not raise the other two.
        /// </summary>
        public virtual event IHostSeganalytics.FlushAndResetDelegate FlushAndReset
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_flushAndReset = (IHostSeganalytics.FlushAndResetDelegate)Delegate.Combine(this.m_flushAndReset, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_flushAndReset = (IHostSeganalytics.FlushAndResetDelegate)Delegate.Remove(this.m_flushAndReset, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_FlushAndReset()
        {
            IHostSeganalytics.FlushAndResetDelegate eventDelegate;
            eventDelegate = this.m_flushAndReset;
            if (((object)eventDelegate) != null)
            {
                eventDelegate();
            }
        }
        
        /// <summary>
        /// Subscribers receive the flag exactly as passed. No field in this class records whether
        /// analytics is enabled.
        /// </summary>
        public virtual event IHostSeganalytics.EnableDelegate Enable
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_enable = (IHostSeganalytics.EnableDelegate)Delegate.Combine(this.m_enable, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_enable = (IHostSeganalytics.EnableDelegate)Delegate.Remove(this.m_enable, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_Enable([MarshalAs(UnmanagedType.U1)] bool enabled)
        {
            IHostSeganalytics.EnableDelegate eventDelegate;
            eventDelegate = this.m_enable;
            if (((object)eventDelegate) != null)
            {
                eventDelegate(enabled);
            }
        }
        
        /// <summary>
        /// Identify and IdentifyWithTraits are raised by different sink callbacks, so a handler
        /// that is interested in both must subscribe to both.
        /// </summary>
        public virtual event IHostSeganalytics.IdentifyDelegate Identify
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_identify = (IHostSeganalytics.IdentifyDelegate)Delegate.Combine(this.m_identify, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_identify = (IHostSeganalytics.IdentifyDelegate)Delegate.Remove(this.m_identify, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_Identify(string identity)
        {
            IHostSeganalytics.IdentifyDelegate eventDelegate;
            eventDelegate = this.m_identify;
            if (((object)eventDelegate) != null)
            {
                eventDelegate(identity);
            }
        }
        
        public virtual event IHostSeganalytics.IdentifyWithTraitsDelegate IdentifyWithTraits
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_identifyWithTraits = (IHostSeganalytics.IdentifyWithTraitsDelegate)Delegate.Combine(this.m_identifyWithTraits, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_identifyWithTraits = (IHostSeganalytics.IdentifyWithTraitsDelegate)Delegate.Remove(this.m_identifyWithTraits, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_IdentifyWithTraits(string identity , Dictionary<string, string> traits)
        {
            IHostSeganalytics.IdentifyWithTraitsDelegate eventDelegate;
            eventDelegate = this.m_identifyWithTraits;
            if (((object)eventDelegate) != null)
            {
                eventDelegate(identity, traits);
            }
        }
        
        /// <summary>
        /// Carries a group id and its traits rather than a user identity.
        /// </summary>
        public virtual event IHostSeganalytics.GroupWithTraitsDelegate GroupWithTraits
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_groupWithTraits = (IHostSeganalytics.GroupWithTraitsDelegate)Delegate.Combine(this.m_groupWithTraits, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_groupWithTraits = (IHostSeganalytics.GroupWithTraitsDelegate)Delegate.Remove(this.m_groupWithTraits, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_GroupWithTraits(string groupId , Dictionary<string, string> traits)
        {
            IHostSeganalytics.GroupWithTraitsDelegate eventDelegate;
            eventDelegate = this.m_groupWithTraits;
            if (((object)eventDelegate) != null)
            {
                eventDelegate(groupId, traits);
            }
        }
        
        /// <summary>
        /// Screen and ScreenWithProperties are distinct. A callback with properties raises only
        /// ScreenWithProperties.
        /// </summary>
        public virtual event IHostSeganalytics.ScreenDelegate Screen
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_screen = (IHostSeganalytics.ScreenDelegate)Delegate.Combine(this.m_screen, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_screen = (IHostSeganalytics.ScreenDelegate)Delegate.Remove(this.m_screen, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_Screen(string name)
        {
            IHostSeganalytics.ScreenDelegate eventDelegate;
            eventDelegate = this.m_screen;
            if (((object)eventDelegate) != null)
            {
                eventDelegate(name);
            }
        }
        
        public virtual event IHostSeganalytics.ScreenWithPropertiesDelegate ScreenWithProperties
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_screenWithProperties = (IHostSeganalytics.ScreenWithPropertiesDelegate)Delegate.Combine(this.m_screenWithProperties, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_screenWithProperties = (IHostSeganalytics.ScreenWithPropertiesDelegate)Delegate.Remove(this.m_screenWithProperties, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_ScreenWithProperties(string name , Dictionary<string, string> properties)
        {
            IHostSeganalytics.ScreenWithPropertiesDelegate eventDelegate;
            eventDelegate = this.m_screenWithProperties;
            if (((object)eventDelegate) != null)
            {
                eventDelegate(name, properties);
            }
        }
        
        /// <summary>
        /// Parameterless event, raised only when the sink's trackAppLaunch is called.
        /// </summary>
        public virtual event IHostSeganalytics.TrackAppLaunchDelegate TrackAppLaunch
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_trackAppLaunch = (IHostSeganalytics.TrackAppLaunchDelegate)Delegate.Combine(this.m_trackAppLaunch, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_trackAppLaunch = (IHostSeganalytics.TrackAppLaunchDelegate)Delegate.Remove(this.m_trackAppLaunch, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_TrackAppLaunch()
        {
            IHostSeganalytics.TrackAppLaunchDelegate eventDelegate;
            eventDelegate = this.m_trackAppLaunch;
            if (((object)eventDelegate) != null)
            {
                eventDelegate();
            }
        }
        
        /// <summary>
        /// The email string is passed on unchanged, and this class does not validate or store it.
        /// </summary>
        public virtual event IHostSeganalytics.SetUserEmailDelegate SetUserEmail
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_setUserEmail = (IHostSeganalytics.SetUserEmailDelegate)Delegate.Combine(this.m_setUserEmail, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_setUserEmail = (IHostSeganalytics.SetUserEmailDelegate)Delegate.Remove(this.m_setUserEmail, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_SetUserEmail(string email)
        {
            IHostSeganalytics.SetUserEmailDelegate eventDelegate;
            eventDelegate = this.m_setUserEmail;
            if (((object)eventDelegate) != null)
            {
                eventDelegate(email);
            }
        }
        
        /// <summary>
        /// Raised with the new id that the sink received, and this class keeps no copy of it.
        /// </summary>
        public virtual event IHostSeganalytics.AliasDelegate Alias
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_alias = (IHostSeganalytics.AliasDelegate)Delegate.Combine(this.m_alias, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_alias = (IHostSeganalytics.AliasDelegate)Delegate.Remove(this.m_alias, value);
                GC.KeepAlive(this);
            }
        }
        
        [SpecialName]
        protected virtual void raise_Alias(string newId)
        {
            IHostSeganalytics.AliasDelegate eventDelegate;
            eventDelegate = this.m_alias;
            if (((object)eventDelegate) != null)
            {
                eventDelegate(newId);
            }
        }
        
        /// <summary>
        /// Registers an extra sink directly on the engine. That sink gets callbacks from the engine
        /// rather than through this view model's events, and ReleaseSource does not remove it.
        /// </summary>
        public virtual void addSink(IHostSeganalyticsSink sink)
        {
            this.m_source.addSink(sink);
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Passes the sink straight to the engine. Removing this view model's own m_delegate here
        /// would stop its events until SetViewModelSource registers a new sink.
        /// </summary>
        public virtual void removeSink(IHostSeganalyticsSink sink)
        {
            this.m_source.removeSink(sink);
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Returns the engine's init result, which Init discards.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool init()
        {
            bool ret = this.m_source.init();
            GC.KeepAlive(this);
            return ret;
        }
        
        public virtual void clean()
        {
            this.m_source.clean();
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// From here on, the outbound calls forward to m_source with their arguments unchanged. Any
        /// result or failure comes from the engine, and each call needs a source set.
        /// </summary>
        public virtual void trackName(string eventName)
        {
            this.m_source.trackName(eventName);
            GC.KeepAlive(this);
        }
        
        public virtual void trackProperty(string eventName , Dictionary<string, string> properties)
        {
            this.m_source.trackProperty(eventName, properties);
            GC.KeepAlive(this);
        }
        
        public virtual void trackTypeName(EHostSeganalyticsType hostSeganalyticsType)
        {
            this.m_source.trackTypeName(hostSeganalyticsType);
            GC.KeepAlive(this);
        }
        
        public virtual void trackTypeProperty(EHostSeganalyticsType hostSeganalyticsType , Dictionary<string, string> properties)
        {
            this.m_source.trackTypeProperty(hostSeganalyticsType, properties);
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Sends identity and traits in one call. This method raises none of this class's events,
        /// which come only from sink callbacks.
        /// </summary>
        public virtual void trackUserTraits(string identity , Dictionary<string, string> traits)
        {
            this.m_source.trackUserTraits(identity, traits);
            GC.KeepAlive(this);
        }
        
        public virtual void screen(string name)
        {
            this.m_source.screen(name);
            GC.KeepAlive(this);
        }
        
        public virtual void screenWithProperties(string name , Dictionary<string, string> properties)
        {
            this.m_source.screenWithProperties(name, properties);
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// flush, reset and flushAndReset only forward to the engine. None of them raises the
        /// matching event here; that happens only if the engine calls back through the sink.
        /// </summary>
        public virtual void flush()
        {
            this.m_source.flush();
            GC.KeepAlive(this);
        }
        
        public virtual void reset()
        {
            this.m_source.reset();
            GC.KeepAlive(this);
        }
        
        public virtual void flushAndReset()
        {
            this.m_source.flushAndReset();
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Builds an engine the same way as the parameterless constructor, but neither stores it
        /// nor attaches a sink.
        /// </summary>
        private DranoNex.IHostSeganalytics CreateTargetInstance()
        {
            DranoNex.IHostSeganalytics ret;
            ret = DranoNex.IHostSeganalytics.createInstance();
            GC.KeepAlive(this);
            return ret;
        }
        
        /// <summary>
        /// The work is done only for an explicit Dispose, with disposing true, because the engine and
        /// sink are managed objects that may already be collected during finalization. Calling
        /// Dispose a second time reaches ReleaseSource with m_source already null, which then does
        /// nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseSource();
            }
        }
        
        /// <summary>
        /// Calls Dispose(true) to release the source, then tells the runtime that no finalization
        /// is needed for this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}

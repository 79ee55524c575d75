/*
 * Exposes a set of debug settings as bindable properties that read and write through a controller
 * object held in m_source. Property getters always ask the controller and refresh a cached field.
 * Setters update the cache, push the value to the controller and raise PropertyChanged. Changes
 * that start on the controller side come back through the nested DebugSettingViewModelDelegate,
 * which both constructors register with the controller; it updates the same cached field, raises
 * PropertyChanged and then the matching per-setting event. Dispose calls clean on the controller
 * and drops it, after which getters return false or zero and setters no longer reach any
 * controller.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Ixvalin.ViewModels
{
    /// <summary>
    /// Implements INotifyPropertyChanged for data binding and IDebugSettingViewModel for its
    /// per-setting events. Every method that talks to the controller checks m_source for null
    /// first, so the object still answers with false or zero when no controller was supplied, and
    /// after Dispose.
    /// </summary>
    public class DebugSettingViewModel : System.ComponentModel.INotifyPropertyChanged,
        IDebugSettingViewModel,
        IDisposable
    {
        /// <summary>
        /// Backing store for PropertyChanged. The add and remove accessors replace it under the
        /// instance lock, and raise_PropertyChanged reads it once into a local before invoking it.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler m_propertyChanged;
        /// <summary>
        /// This and the other value fields below cache each setting. They are written by the
        /// property getters and setters and by the delegate callbacks, so each holds whichever
        /// value was seen last, not necessarily the controller's current value.
        /// </summary>
        private bool m_sensitiveLogEnabled;
        /// <summary>
        /// This and the other On... fields hold the invocation lists for the per-setting events.
        /// These events are raised only from DebugSettingViewModelDelegate callbacks, never from
        /// the property setters.
        /// </summary>
        private IDebugSettingViewModel.OnSensitiveLogEnabledDelegate m_onSensitiveLogEnabled;
        private long m_sensitiveLogActiveInterval;
        private IDebugSettingViewModel.OnSensitiveLogActiveIntervalDelegate m_onSensitiveLogActiveInterval;
        private bool m_customFeedbackIntervalEnable;
        private IDebugSettingViewModel.OnCustomFeedbackIntervalEnableDelegate m_onCustomFeedbackIntervalEnable;
        private long m_customFeedbackInterval;
        private IDebugSettingViewModel.OnCustomFeedbackIntervalDelegate m_onCustomFeedbackInterval;
        private int m_mockIssueReportCount;
        private IDebugSettingViewModel.OnMockIssueReportCountDelegate m_onMockIssueReportCount;
        private long m_webinarQualityBannerInterval;
        private IDebugSettingViewModel.OnWebinarQualityBannerIntervalDelegate m_onWebinarQualityBannerInterval;
        private int m_customLcCheckInterval;
        private IDebugSettingViewModel.OnCustomLcCheckIntervalDelegate m_onCustomLcCheckInterval;
        /// <summary>
        /// Keeps the delegate that was registered with the controller reachable from this object;
        /// RemoveDelegate clears it.
        /// </summary>
        private DebugSettingViewModelDelegate m_delegate;
        /// <summary>
        /// The controller that every read and write goes through. It is null when the first
        /// constructor is given null, and RemoveDelegate sets it to null. Each method copies it
        /// into a local first, so the null check and the call use the same reference.
        /// </summary>
        private IDebugSettingViewModelController m_source;

        /// <summary>
        /// Uses the given controller, which may be null. With null, no delegate is registered and
        /// every getter answers false or zero.
        /// </summary>
        public DebugSettingViewModel(IDebugSettingViewModelController source)
        {
            this.m_source = source;
            // The delegate is built and stored before registration, so the controller is handed an
            // object that already points back at this instance.
            var viewModelDelegate = new DebugSettingViewModelDelegate(this);
            this.m_delegate = viewModelDelegate;
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.setDelegate(viewModelDelegate);
            }
            // GC.KeepAlive keeps this instance reachable up to this point, so it cannot be
            // collected while a call into the controller is still running. Most methods here end
            // with the same call for that reason.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Gets its controller from the factory through CreateTargetInstance, then registers the
        /// delegate the same way as the other constructor.
        /// </summary>
        public DebugSettingViewModel()
        {
            this.m_source = this.CreateTargetInstance();
            var viewModelDelegate = new DebugSettingViewModelDelegate(this);
            this.m_delegate = viewModelDelegate;
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.setDelegate(viewModelDelegate);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Ends the link to the controller: clears the delegate reference, calls clean on the
        /// controller and forgets it, so later calls fall into the null branches. A second call is
        /// harmless because it finds m_source already null and skips the controller.
        /// </summary>
        private void RemoveDelegate()
        {
            this.m_delegate = null;
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                // clean runs before m_source is cleared so the controller still receives the call.
                // If clean throws, m_source stays set.
                controller.clean();
                this.m_source = null;
            }
        }

        /// <summary>
        /// The accessors are marked Synchronized, so add and remove lock on this instance and
        /// concurrent subscribers cannot lose each other's updates to m_propertyChanged.
        /// </summary>
        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine returns the other operand when one side is null, so the first
                // subscriber becomes the whole list. Delegate.Remove yields null once the last
                // subscriber is gone, which raise_PropertyChanged treats as having no subscribers.
                this.m_propertyChanged = global::System.Delegate.Combine(this.m_propertyChanged, value) as System.ComponentModel.PropertyChangedEventHandler;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_propertyChanged = global::System.Delegate.Remove(this.m_propertyChanged, value) as System.ComponentModel.PropertyChangedEventHandler;
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Raises PropertyChanged with whatever sender the caller passes. The property setters pass
        /// the view model, but the nested delegate's callbacks pass the delegate object itself, so
        /// handlers should not rely on sender being the view model.
        /// </summary>
        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reading the field once means the null check and the invoke see the same list, even
            // if another thread changes subscriptions in between.
            System.ComponentModel.PropertyChangedEventHandler handler = this.m_propertyChanged;
            if (handler != null)
            {
                handler.Invoke(sender, e);
            }
        }

        /// <summary>
        /// The getter always queries the controller rather than trusting the cached field, and
        /// yields false when there is no controller. The MarshalAs attributes make the bool cross
        /// interop as a single byte.
        /// </summary>
        public virtual bool SensitiveLogEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // The round trip through a byte gives back the same bool: true becomes 1, and 1 !=
                // 0 is true again.
                byte enabled = this.getSensitiveLogEnabled() ? (byte)1 : (byte)0;
                this.m_sensitiveLogEnabled = enabled != 0;
                return enabled != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // The setter caches the value, then forwards it, then notifies. PropertyChanged
                // fires on every set, even when the value is unchanged or there is no controller
                // to receive it.
                this.m_sensitiveLogEnabled = value;
                this.setSensitiveLogEnabled(value);
                this.raise_PropertyChanged(this,
                    new System.ComponentModel.PropertyChangedEventArgs("SensitiveLogEnabled"));
            }
        }

        /// <summary>
        /// Raised only by onSensitiveLogEnabledUpdated when the controller reports a change, and
        /// carries the new value. The setter above does not raise it.
        /// </summary>
        public virtual event IDebugSettingViewModel.OnSensitiveLogEnabledDelegate OnSensitiveLogEnabled
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onSensitiveLogEnabled = global::System.Delegate.Combine(this.m_onSensitiveLogEnabled, value) as IDebugSettingViewModel.OnSensitiveLogEnabledDelegate;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onSensitiveLogEnabled = global::System.Delegate.Remove(this.m_onSensitiveLogEnabled, value) as IDebugSettingViewModel.OnSensitiveLogEnabledDelegate;
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Like raise_PropertyChanged, this takes a snapshot of the list before invoking it, and
        /// does nothing when there are no subscribers.
        /// </summary>
        [SpecialName]
        protected virtual void raise_OnSensitiveLogEnabled([MarshalAs(UnmanagedType.U1)] bool sensitiveLogEnabled)
        {
            IDebugSettingViewModel.OnSensitiveLogEnabledDelegate handler = this.m_onSensitiveLogEnabled;
            if (handler != null)
            {
                handler.Invoke(sensitiveLogEnabled);
            }
        }

        /// <summary>
        /// Follows the same pattern as SensitiveLogEnabled. The getter reads from the controller
        /// and refreshes the cache, giving 0 with no controller. The setter caches, forwards and
        /// raises PropertyChanged. The long is passed through with no range check in this class.
        /// </summary>
        public virtual long SensitiveLogActiveInterval
        {
            get
            {
                long interval = this.getSensitiveLogActiveInterval();
                this.m_sensitiveLogActiveInterval = interval;
                return interval;
            }
            set
            {
                this.m_sensitiveLogActiveInterval = value;
                this.setSensitiveLogActiveInterval(value);
                this.raise_PropertyChanged(this,
                    new System.ComponentModel.PropertyChangedEventArgs("SensitiveLogActiveInterval"));
            }
        }

        public virtual event IDebugSettingViewModel.OnSensitiveLogActiveIntervalDelegate OnSensitiveLogActiveInterval
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onSensitiveLogActiveInterval = global::System.Delegate.Combine(this.m_onSensitiveLogActiveInterval, value) as IDebugSettingViewModel.OnSensitiveLogActiveIntervalDelegate;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onSensitiveLogActiveInterval = global::System.Delegate.Remove(this.m_onSensitiveLogActiveInterval, value) as IDebugSettingViewModel.OnSensitiveLogActiveIntervalDelegate;
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnSensitiveLogActiveInterval(long sensitiveLogActiveInterval)
        {
            IDebugSettingViewModel.OnSensitiveLogActiveIntervalDelegate handler = this.m_onSensitiveLogActiveInterval;
            if (handler != null)
            {
                handler.Invoke(sensitiveLogActiveInterval);
            }
        }

        /// <summary>
        /// Uses the same byte round trip as SensitiveLogEnabled: true becomes 1 and reads back as
        /// true, and false becomes 0 and reads back as false.
        /// </summary>
        public virtual bool CustomFeedbackIntervalEnable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                byte enabled = this.getCustomFeedbackIntervalEnable() ? (byte)1 : (byte)0;
                this.m_customFeedbackIntervalEnable = enabled != 0;
                return enabled != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_customFeedbackIntervalEnable = value;
                this.setCustomFeedbackIntervalEnable(value);
                this.raise_PropertyChanged(this,
                    new System.ComponentModel.PropertyChangedEventArgs("CustomFeedbackIntervalEnable"));
            }
        }

        public virtual event IDebugSettingViewModel.OnCustomFeedbackIntervalEnableDelegate OnCustomFeedbackIntervalEnable
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onCustomFeedbackIntervalEnable = global::System.Delegate.Combine(this.m_onCustomFeedbackIntervalEnable, value) as IDebugSettingViewModel.OnCustomFeedbackIntervalEnableDelegate;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onCustomFeedbackIntervalEnable = global::System.Delegate.Remove(this.m_onCustomFeedbackIntervalEnable, value) as IDebugSettingViewModel.OnCustomFeedbackIntervalEnableDelegate;
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnCustomFeedbackIntervalEnable([MarshalAs(UnmanagedType.U1)] bool customFeedbackIntervalEnable)
        {
            IDebugSettingViewModel.OnCustomFeedbackIntervalEnableDelegate handler = this.m_onCustomFeedbackIntervalEnable;
            if (handler != null)
            {
                handler.Invoke(customFeedbackIntervalEnable);
            }
        }

        /// <summary>
        /// The long interval passes to and from the controller unchanged; this class does no
        /// validation or unit conversion.
        /// </summary>
        public virtual long CustomFeedbackInterval
        {
            get
            {
                long interval = this.getCustomFeedbackInterval();
                this.m_customFeedbackInterval = interval;
                return interval;
            }
            set
            {
                this.m_customFeedbackInterval = value;
                this.setCustomFeedbackInterval(value);
                this.raise_PropertyChanged(this,
                    new System.ComponentModel.PropertyChangedEventArgs("CustomFeedbackInterval"));
            }
        }

        public virtual event IDebugSettingViewModel.OnCustomFeedbackIntervalDelegate OnCustomFeedbackInterval
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onCustomFeedbackInterval = global::System.Delegate.Combine(this.m_onCustomFeedbackInterval, value) as IDebugSettingViewModel.OnCustomFeedbackIntervalDelegate;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onCustomFeedbackInterval = global::System.Delegate.Remove(this.m_onCustomFeedbackInterval, value) as IDebugSettingViewModel.OnCustomFeedbackIntervalDelegate;
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnCustomFeedbackInterval(long customFeedbackInterval)
        {
            IDebugSettingViewModel.OnCustomFeedbackIntervalDelegate handler = this.m_onCustomFeedbackInterval;
            if (handler != null)
            {
                handler.Invoke(customFeedbackInterval);
            }
        }

        /// <summary>
        /// The int count is forwarded as is. A negative value set here reaches the controller
        /// unchecked, and the getter returns 0 when there is no controller.
        /// </summary>
        public virtual int MockIssueReportCount
        {
            get
            {
                int count = this.getMockIssueReportCount();
                this.m_mockIssueReportCount = count;
                return count;
            }
            set
            {
                this.m_mockIssueReportCount = value;
                this.setMockIssueReportCount(value);
                this.raise_PropertyChanged(this,
                    new System.ComponentModel.PropertyChangedEventArgs("MockIssueReportCount"));
            }
        }

        public virtual event IDebugSettingViewModel.OnMockIssueReportCountDelegate OnMockIssueReportCount
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onMockIssueReportCount = global::System.Delegate.Combine(this.m_onMockIssueReportCount, value) as IDebugSettingViewModel.OnMockIssueReportCountDelegate;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onMockIssueReportCount = global::System.Delegate.Remove(this.m_onMockIssueReportCount, value) as IDebugSettingViewModel.OnMockIssueReportCountDelegate;
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnMockIssueReportCount(int mockIssueReportCount)
        {
            IDebugSettingViewModel.OnMockIssueReportCountDelegate handler = this.m_onMockIssueReportCount;
            if (handler != null)
            {
                handler.Invoke(mockIssueReportCount);
            }
        }

        /// <summary>
        /// Follows the same get-and-refresh and cache-forward-notify pattern as the other long
        /// settings. OnWebinarQualityBannerInterval fires only from the controller callback.
        /// </summary>
        public virtual long WebinarQualityBannerInterval
        {
            get
            {
                long interval = this.getWebinarQualityBannerInterval();
                this.m_webinarQualityBannerInterval = interval;
                return interval;
            }
            set
            {
                this.m_webinarQualityBannerInterval = value;
                this.setWebinarQualityBannerInterval(value);
                this.raise_PropertyChanged(this,
                    new System.ComponentModel.PropertyChangedEventArgs("WebinarQualityBannerInterval"));
            }
        }

        public virtual event IDebugSettingViewModel.OnWebinarQualityBannerIntervalDelegate OnWebinarQualityBannerInterval
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onWebinarQualityBannerInterval = global::System.Delegate.Combine(this.m_onWebinarQualityBannerInterval, value) as IDebugSettingViewModel.OnWebinarQualityBannerIntervalDelegate;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onWebinarQualityBannerInterval = global::System.Delegate.Remove(this.m_onWebinarQualityBannerInterval, value) as IDebugSettingViewModel.OnWebinarQualityBannerIntervalDelegate;
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnWebinarQualityBannerInterval(long webinarQualityBannerInterval)
        {
            IDebugSettingViewModel.OnWebinarQualityBannerIntervalDelegate handler = this.m_onWebinarQualityBannerInterval;
            if (handler != null)
            {
                handler.Invoke(webinarQualityBannerInterval);
            }
        }

        /// <summary>
        /// Follows the same pattern, but as an int. Its callback and event also take an int, unlike
        /// the long intervals above.
        /// </summary>
        public virtual int CustomLcCheckInterval
        {
            get
            {
                int interval = this.getCustomLcCheckInterval();
                this.m_customLcCheckInterval = interval;
                return interval;
            }
            set
            {
                this.m_customLcCheckInterval = value;
                this.setCustomLcCheckInterval(value);
                this.raise_PropertyChanged(this,
                    new System.ComponentModel.PropertyChangedEventArgs("CustomLcCheckInterval"));
            }
        }

        public virtual event IDebugSettingViewModel.OnCustomLcCheckIntervalDelegate OnCustomLcCheckInterval
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_onCustomLcCheckInterval = global::System.Delegate.Combine(this.m_onCustomLcCheckInterval, value) as IDebugSettingViewModel.OnCustomLcCheckIntervalDelegate;
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onCustomLcCheckInterval = global::System.Delegate.Remove(this.m_onCustomLcCheckInterval, value) as IDebugSettingViewModel.OnCustomLcCheckIntervalDelegate;
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnCustomLcCheckInterval(int customLcCheckInterval)
        {
            IDebugSettingViewModel.OnCustomLcCheckIntervalDelegate handler = this.m_onCustomLcCheckInterval;
            if (handler != null)
            {
                handler.Invoke(customLcCheckInterval);
            }
        }

        /// <summary>
        /// Forwards to the controller's initialize and does nothing when there is no controller.
        /// Neither constructor calls it, so the controller is initialized only when the owner calls
        /// this.
        /// </summary>
        public virtual void initialize()
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.initialize();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Unlike RemoveDelegate, this calls clean but keeps m_source, so later getters and setters
        /// still reach the same controller.
        /// </summary>
        public virtual void clean()
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.clean();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Passes the given delegate straight to the controller. The constructors already
        /// registered a DebugSettingViewModelDelegate this way. m_delegate is not updated here, so
        /// it keeps pointing at the constructor's delegate.
        /// </summary>
        public virtual void setDelegate(IDebugSettingViewModelControllerDelegate @delegate)
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.setDelegate(@delegate);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns false when there is no controller, so a missing controller and a disabled
        /// setting look the same to callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool getSensitiveLogEnabled()
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                // KeepAlive runs on both branches after the controller call returns, keeping this
                // instance alive across the call whichever way the method exits.
                bool result = controller.getSensitiveLogEnabled();
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return false;
        }

        public virtual void setSensitiveLogEnabled([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.setSensitiveLogEnabled(enable);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns 0 when there is no controller, so from the result alone callers cannot tell a
        /// missing controller from a stored 0.
        /// </summary>
        public virtual long getSensitiveLogActiveInterval()
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                long result = controller.getSensitiveLogActiveInterval();
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return 0L;
        }

        public virtual void setSensitiveLogActiveInterval(long interval)
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.setSensitiveLogActiveInterval(interval);
            }
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool getCustomFeedbackIntervalEnable()
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                bool result = controller.getCustomFeedbackIntervalEnable();
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return false;
        }

        public virtual void setCustomFeedbackIntervalEnable([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.setCustomFeedbackIntervalEnable(enable);
            }
            GC.KeepAlive(this);
        }

        public virtual long getCustomFeedbackInterval()
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                long result = controller.getCustomFeedbackInterval();
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return 0L;
        }

        public virtual void setCustomFeedbackInterval(long interval)
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.setCustomFeedbackInterval(interval);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The schedule upgrade and reboot intervals have only get and set methods: this class has
        /// no property, cached field, change notification or event for them. Both return 0 without
        /// a controller.
        /// </summary>
        public virtual int getScheduleUpgradeInterval()
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                int result = controller.getScheduleUpgradeInterval();
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return 0;
        }

        public virtual void setScheduleUpgradeInterval(int interval)
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.setScheduleUpgradeInterval(interval);
            }
            GC.KeepAlive(this);
        }

        public virtual int getScheduleRebootInterval()
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                int result = controller.getScheduleRebootInterval();
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return 0;
        }

        public virtual void setScheduleRebootInterval(int interval)
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.setScheduleRebootInterval(interval);
            }
            GC.KeepAlive(this);
        }

        public virtual int getMockIssueReportCount()
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                int result = controller.getMockIssueReportCount();
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return 0;
        }

        public virtual void setMockIssueReportCount(int count)
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.setMockIssueReportCount(count);
            }
            GC.KeepAlive(this);
        }

        public virtual long getWebinarQualityBannerInterval()
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                long result = controller.getWebinarQualityBannerInterval();
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return 0L;
        }

        public virtual void setWebinarQualityBannerInterval(long interval)
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.setWebinarQualityBannerInterval(interval);
            }
            GC.KeepAlive(this);
        }

        public virtual int getCustomLcCheckInterval()
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                int result = controller.getCustomLcCheckInterval();
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return 0;
        }

        public virtual void setCustomLcCheckInterval(int interval)
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.setCustomLcCheckInterval(interval);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The super-resolution debug flag is also get and set only. It returns false without a
        /// controller and raises no change notification when set.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool getSuperResolutionDebugMode()
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                bool result = controller.getSuperResolutionDebugMode();
                GC.KeepAlive(this);
                return result;
            }
            GC.KeepAlive(this);
            return false;
        }

        public virtual void setSuperResolutionDebugMode([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            IDebugSettingViewModelController controller = this.m_source;
            if (controller != null)
            {
                controller.setSuperResolutionDebugMode(enable);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Asks the factory singleton for a new controller; only the parameterless constructor uses
        /// this.
        /// </summary>
        private IDebugSettingViewModelController CreateTargetInstance()
        {
            IDebugSettingViewModelController controller = IViewModelControllerFactory.getInstance().createDebugSettingViewModelController();
            GC.KeepAlive(this);
            return controller;
        }

        /// <summary>
        /// Only the disposing path does any work. Called with false, this method does nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.RemoveDelegate();
            }
        }

        /// <summary>
        /// After Dispose, property getters return false or 0, and setters only update the cache and
        /// raise PropertyChanged, because m_source is null.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // GC.SuppressFinalize stops the runtime from queuing a finalizer for this object.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Receives change callbacks from the controller and applies them to the owning view model.
        /// Each callback writes the cached field directly, then raises PropertyChanged, then raises
        /// the matching per-setting event, in that order. It holds a reference to the view model
        /// until its own Dispose is called.
        /// </summary>
        private class DebugSettingViewModelDelegate : IDebugSettingViewModelControllerDelegate,
                                                      IDisposable
        {
            /// <summary>
            /// Back reference to the owning view model. Once Dispose sets it to null, every
            /// callback is ignored.
            /// </summary>
            private DebugSettingViewModel m_viewModel;

            public DebugSettingViewModelDelegate(DebugSettingViewModel viewModel)
            {
                this.m_viewModel = viewModel;
            }

            private void RemoveViewModel()
            {
                this.m_viewModel = null;
            }

            /// <summary>
            /// Writes the field directly instead of using the property setter. Going through the
            /// setter would call setSensitiveLogEnabled and push the same value back to the
            /// controller.
            /// </summary>
            public virtual void onSensitiveLogEnabledUpdated([MarshalAs(UnmanagedType.U1)] bool sensitiveLogEnabled)
            {
                // Copies the back reference once, so a concurrent Dispose cannot null it between
                // the check and the use.
                DebugSettingViewModel viewModel = this.m_viewModel;
                if (viewModel != null)
                {
                    viewModel.m_sensitiveLogEnabled = sensitiveLogEnabled;
                    // The sender here is this delegate object, not the view model.
                    viewModel.raise_PropertyChanged(this,
                        new System.ComponentModel.PropertyChangedEventArgs("SensitiveLogEnabled"));
                    // PropertyChanged subscribers see the updated cache before the per-setting
                    // event fires with the same value.
                    viewModel.raise_OnSensitiveLogEnabled(sensitiveLogEnabled);
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Uses the same three steps as onSensitiveLogEnabledUpdated: set the cached long,
            /// raise PropertyChanged, then raise OnSensitiveLogActiveInterval. Calls that arrive
            /// after Dispose are dropped.
            /// </summary>
            public virtual void onSensitiveLogActiveIntervalUpdated(long sensitiveLogActiveInterval)
            {
                DebugSettingViewModel viewModel = this.m_viewModel;
                if (viewModel != null)
                {
                    viewModel.m_sensitiveLogActiveInterval = sensitiveLogActiveInterval;
                    viewModel.raise_PropertyChanged(this,
                        new System.ComponentModel.PropertyChangedEventArgs("SensitiveLogActiveInterval"));
                    viewModel.raise_OnSensitiveLogActiveInterval(sensitiveLogActiveInterval);
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same three steps for the feedback-interval flag. The value arrives marshalled as a
            /// single byte, matching the property's getter and setter.
            /// </summary>
            public virtual void onCustomFeedbackIntervalEnableUpdated(
                [MarshalAs(UnmanagedType.U1)] bool customFeedbackIntervalEnable)
            {
                DebugSettingViewModel viewModel = this.m_viewModel;
                if (viewModel != null)
                {
                    viewModel.m_customFeedbackIntervalEnable = customFeedbackIntervalEnable;
                    viewModel.raise_PropertyChanged(this,
                        new System.ComponentModel.PropertyChangedEventArgs("CustomFeedbackIntervalEnable"));
                    viewModel.raise_OnCustomFeedbackIntervalEnable(customFeedbackIntervalEnable);
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same three steps for the custom feedback interval. The long is stored exactly as the
            /// controller reports it.
            /// </summary>
            public virtual void onCustomFeedbackIntervalUpdated(long customFeedbackInterval)
            {
                DebugSettingViewModel viewModel = this.m_viewModel;
                if (viewModel != null)
                {
                    viewModel.m_customFeedbackInterval = customFeedbackInterval;
                    viewModel.raise_PropertyChanged(this,
                        new System.ComponentModel.PropertyChangedEventArgs("CustomFeedbackInterval"));
                    viewModel.raise_OnCustomFeedbackInterval(customFeedbackInterval);
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same three steps for the mock issue report count, stored as an int.
            /// </summary>
            public virtual void onMockIssueReportCountUpdated(int mockIssueReportCount)
            {
                DebugSettingViewModel viewModel = this.m_viewModel;
                if (viewModel != null)
                {
                    viewModel.m_mockIssueReportCount = mockIssueReportCount;
                    viewModel.raise_PropertyChanged(this,
                        new System.ComponentModel.PropertyChangedEventArgs("MockIssueReportCount"));
                    viewModel.raise_OnMockIssueReportCount(mockIssueReportCount);
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same three steps for the webinar quality banner interval, stored as a long.
            /// </summary>
            public virtual void onWebinarQualityBannerIntervalUpdated(long webinarQualityBannerInterval)
            {
                DebugSettingViewModel viewModel = this.m_viewModel;
                if (viewModel != null)
                {
                    viewModel.m_webinarQualityBannerInterval = webinarQualityBannerInterval;
                    viewModel.raise_PropertyChanged(this,
                        new System.ComponentModel.PropertyChangedEventArgs("WebinarQualityBannerInterval"));
                    viewModel.raise_OnWebinarQualityBannerInterval(webinarQualityBannerInterval);
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same three steps for the custom check interval, stored as an int.
            /// </summary>
            public virtual void onCustomLcCheckIntervalUpdated(int customLcCheckInterval)
            {
                DebugSettingViewModel viewModel = this.m_viewModel;
                if (viewModel != null)
                {
                    viewModel.m_customLcCheckInterval = customLcCheckInterval;
                    viewModel.raise_PropertyChanged(this,
                        new System.ComponentModel.PropertyChangedEventArgs("CustomLcCheckInterval"));
                    viewModel.raise_OnCustomLcCheckInterval(customLcCheckInterval);
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Only clears the back reference, which turns later callbacks into no-ops. It does not
            /// touch the controller.
            /// </summary>
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    this.RemoveViewModel();
                }
            }

            /// <summary>
            /// Disposing this object does not dispose the outer view model. Each one must be
            /// disposed on its own.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
                GC.KeepAlive(this);
            }
        }
    }
}

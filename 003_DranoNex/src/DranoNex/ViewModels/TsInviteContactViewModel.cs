/*
 * Wraps a DranoNex.ITsInviteContactViewModel source so .NET code can bind to it. Each method and
 * property getter forwards to the source, and a nested sink registered on the source turns its
 * update callbacks into property writes and events. When the source reports a change, the sink
 * stores the value through a private setter, which raises PropertyChanged with the property name,
 * and then raises the matching per-property event with the same value. A source has to be
 * attached, by the one-argument constructor or by SetViewModelSource, before any forwarding member
 * is used. Dispose detaches the sink and cleans the source.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Runtime.InteropServices.ComTypes;

namespace DranoNex.ViewModels
{
    // .Net wrapper for the ITsInviteContactViewModel interface
    public class TsInviteContactViewModel : INotifyPropertyChanged, ITsInviteContactViewModel, IDisposable
    {
        /// <summary>
        /// The wrapped source. It is null after the parameterless constructor and after
        /// ReleaseSource, and any forwarding call made while it is null throws
        /// NullReferenceException.
        /// </summary>
        private DranoNex.ITsInviteContactViewModel m_source;
        /// <summary>
        /// The sink this wrapper registered on m_source, kept so the same instance can be removed
        /// again when the source is replaced or released.
        /// </summary>
        private TsInviteContactViewModelSink m_delegate;

        /// <summary>
        /// Attaches to the given source straight away, so its updates start flowing into this
        /// wrapper's properties and events. The source must be non-null because SetViewModelSource
        /// calls addSink on it.
        /// </summary>
        public TsInviteContactViewModel(DranoNex.ITsInviteContactViewModel source)
        {
            SetViewModelSource(source);
        }

        /// <summary>
        /// Leaves no source attached, so SetViewModelSource has to run before Init, the getters or
        /// any other forwarding member.
        /// </summary>
        public TsInviteContactViewModel()
        {
        }

        /// <summary>
        /// Unsubscribes before calling clean so the source no longer calls back into this wrapper
        /// while it is cleaned. Does nothing if no source is set.
        /// </summary>
        private void ReleaseSource()
        {
            if (m_source == null)
            {
                return;
            }
            m_source.removeSink(m_delegate);
            m_delegate = null;
            m_source.clean();
            // Clearing the field makes a second call, such as a repeated Dispose, return at the
            // null check instead of removing and cleaning twice.
            m_source = null;
        }

        // TsInviteContactViewModel.Init
        public virtual void Init()
        {
            // Has the same effect as init(), since both forward to the source's init.
            m_source.init();

            // Keeps this wrapper reachable until the forwarded call has returned, so the garbage
            // collector cannot reclaim it in the middle of the call. The same call ends every
            // forwarding member below.
            GC.KeepAlive(this);
        }

        // TsInviteContactViewModel.Clean
        public virtual void Clean()
        {
            // Cleans the source but, unlike ReleaseSource, keeps the sink registered and the
            // source reference set, so the wrapper stays attached.
            m_source.clean();

            GC.KeepAlive(this);
        }

        // TsInviteContactViewModel.SetViewModelSource
        public virtual void SetViewModelSource(DranoNex.ITsInviteContactViewModel source)
        {
            // Detaches the sink from the previous source first, or that source would keep calling
            // into this wrapper. For example, moving from source A to source B removes the sink
            // from A and then registers a fresh sink on B, so later updates come only from B. The
            // old source is not cleaned here.
            if (m_source != null && m_delegate != null)
            {
                m_source.removeSink(m_delegate);
            }
            m_source = source;
            TsInviteContactViewModelSink tsInviteContactViewModelSink = new TsInviteContactViewModelSink(this);
            m_delegate = tsInviteContactViewModelSink;
            // Registration comes after m_delegate is assigned, so ReleaseSource or the next
            // SetViewModelSource can remove exactly this sink.
            m_source.addSink(tsInviteContactViewModelSink);

            GC.KeepAlive(this);
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        // TsInviteContactViewModel.DisplayName
        public virtual string DisplayName
        {
            // Queries the source on every read instead of returning the cached field, so a binding
            // sees the source's current value even if no update callback has arrived yet. The
            // result is also stored in m_displayName.
            get
            {
                string value = getDisplayName();
                m_displayName = value;
                return value;
            }
            // Called by the sink when the source reports a new value. It writes the field and
            // raises PropertyChanged("DisplayName") without checking whether the value actually
            // changed.
            private set
            {
                m_displayName = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("DisplayName"));
            }
        }
        public virtual event ITsInviteContactViewModel.OnDisplayNameDelegate OnDisplayName;
        /// <summary>
        /// Raised by the sink right after the DisplayName setter, with the same value, so
        /// PropertyChanged listeners are notified before this event's handlers.
        /// </summary>
        protected virtual void raise_OnDisplayName(string displayName)
        {
            ITsInviteContactViewModel.OnDisplayNameDelegate handler = OnDisplayName;
            if (handler != null)
            {
                handler(displayName);
            }
        }

        // TsInviteContactViewModel.HeadshotUrl
        public virtual string HeadshotUrl
        {
            // Follows the same read-through pattern as DisplayName: it asks the source, caches the
            // result in m_headshotUrl and returns the fresh value.
            get
            {
                string value = getHeadshotUrl();
                m_headshotUrl = value;
                return value;
            }
            private set
            {
                m_headshotUrl = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("HeadshotUrl"));
            }
        }
        public virtual event ITsInviteContactViewModel.OnHeadshotUrlDelegate OnHeadshotUrl;
        protected virtual void raise_OnHeadshotUrl(string headshotUrl)
        {
            ITsInviteContactViewModel.OnHeadshotUrlDelegate handler = OnHeadshotUrl;
            if (handler != null)
            {
                handler(headshotUrl);
            }
        }

        // TsInviteContactViewModel.InitialsAvatarName
        public virtual string InitialsAvatarName
        {
            get
            {
                string value = getInitialsAvatarName();
                m_initialsAvatarName = value;
                return value;
            }
            private set
            {
                m_initialsAvatarName = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("InitialsAvatarName"));
            }
        }
        public virtual event ITsInviteContactViewModel.OnInitialsAvatarNameDelegate OnInitialsAvatarName;
        protected virtual void raise_OnInitialsAvatarName(string initialsAvatarName)
        {
            ITsInviteContactViewModel.OnInitialsAvatarNameDelegate handler = OnInitialsAvatarName;
            if (handler != null)
            {
                handler(initialsAvatarName);
            }
        }

        // TsInviteContactViewModel.HeadshotColor
        public virtual long HeadshotColor
        {
            // The colour is a long passed through from the source unchanged; this wrapper does no
            // conversion to any colour type.
            get
            {
                long value = getHeadshotColor();
                m_headshotColor = value;
                return value;
            }
            private set
            {
                m_headshotColor = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("HeadshotColor"));
            }
        }
        public virtual event ITsInviteContactViewModel.OnHeadshotColorDelegate OnHeadshotColor;
        protected virtual void raise_OnHeadshotColor(long headshotColor)
        {
            ITsInviteContactViewModel.OnHeadshotColorDelegate handler = OnHeadshotColor;
            if (handler != null)
            {
                handler(headshotColor);
            }
        }

        // TsInviteContactViewModel.Subtitle
        public virtual string Subtitle
        {
            get
            {
                string value = getSubtitle();
                m_subtitle = value;
                return value;
            }
            private set
            {
                m_subtitle = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("Subtitle"));
            }
        }
        public virtual event ITsInviteContactViewModel.OnSubtitleDelegate OnSubtitle;
        protected virtual void raise_OnSubtitle(string subtitle)
        {
            ITsInviteContactViewModel.OnSubtitleDelegate handler = OnSubtitle;
            if (handler != null)
            {
                handler(subtitle);
            }
        }

        // TsInviteContactViewModel.IsRoomExtension
        public virtual bool IsRoomExtension
        {
            // Marshals the bool as a single byte across the interop boundary, matching the U1
            // attributes on getIsRoomExtension, the setter and the sink callback.
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool value = getIsRoomExtension();
                m_isRoomExtension = value;
                return value;
            }
            [param:MarshalAs(UnmanagedType.U1)]
            private set
            {
                m_isRoomExtension = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("IsRoomExtension"));
            }
        }
        public virtual event ITsInviteContactViewModel.OnIsRoomExtensionDelegate OnIsRoomExtension;
        protected virtual void raise_OnIsRoomExtension([param:MarshalAs(UnmanagedType.U1)] bool isRoomExtension)
        {
            ITsInviteContactViewModel.OnIsRoomExtensionDelegate handler = OnIsRoomExtension;
            if (handler != null)
            {
                handler(isRoomExtension);
            }
        }

        // TsInviteContactViewModel.IsGuest
        public virtual bool IsGuest
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool value = getIsGuest();
                m_isGuest = value;
                return value;
            }
            [param:MarshalAs(UnmanagedType.U1)]
            private set
            {
                m_isGuest = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("IsGuest"));
            }
        }
        public virtual event ITsInviteContactViewModel.OnIsGuestDelegate OnIsGuest;
        protected virtual void raise_OnIsGuest([param:MarshalAs(UnmanagedType.U1)] bool isGuest)
        {
            ITsInviteContactViewModel.OnIsGuestDelegate handler = OnIsGuest;
            if (handler != null)
            {
                handler(isGuest);
            }
        }

        // TsInviteContactViewModel.EmailAddresses
        public virtual string EmailAddresses
        {
            // The addresses come back as one string, exactly as the source returns it; this
            // wrapper does not split it.
            get
            {
                string value = getEmailAddresses();
                m_emailAddresses = value;
                return value;
            }
            private set
            {
                m_emailAddresses = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("EmailAddresses"));
            }
        }
        public virtual event ITsInviteContactViewModel.OnEmailAddressesDelegate OnEmailAddresses;
        protected virtual void raise_OnEmailAddresses(string emailAddresses)
        {
            ITsInviteContactViewModel.OnEmailAddressesDelegate handler = OnEmailAddresses;
            if (handler != null)
            {
                handler(emailAddresses);
            }
        }

        // TsInviteContactViewModel.IsInMeeting
        public virtual bool IsInMeeting
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                bool value = getIsInMeeting();
                m_isInMeeting = value;
                return value;
            }
            [param:MarshalAs(UnmanagedType.U1)]
            private set
            {
                m_isInMeeting = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("IsInMeeting"));
            }
        }
        public virtual event ITsInviteContactViewModel.OnIsInMeetingDelegate OnIsInMeeting;
        protected virtual void raise_OnIsInMeeting([param:MarshalAs(UnmanagedType.U1)] bool isInMeeting)
        {
            ITsInviteContactViewModel.OnIsInMeetingDelegate handler = OnIsInMeeting;
            if (handler != null)
            {
                handler(isInMeeting);
            }
        }

        // TsInviteContactViewModel.addSink
        public virtual void addSink(ITsInviteContactViewModelSink sink)
        {
            // Registers the caller's sink directly on the source. That sink then receives raw
            // callbacks and bypasses this wrapper's properties and events.
            m_source.addSink(sink);

            GC.KeepAlive(this);
        }

        // TsInviteContactViewModel.removeSink
        public virtual void removeSink(ITsInviteContactViewModelSink sink)
        {
            // Forwards to the source. The wrapper's own sink is removed only by SetViewModelSource
            // or ReleaseSource.
            m_source.removeSink(sink);

            GC.KeepAlive(this);
        }

        // TsInviteContactViewModel.init
        public virtual void init()
        {
            // Performs the same forwarding as Init.
            m_source.init();

            GC.KeepAlive(this);
        }

        // TsInviteContactViewModel.clean
        public virtual void clean()
        {
            m_source.clean();

            GC.KeepAlive(this);
        }

        // TsInviteContactViewModel.loadPhotoUriWithSize
        public virtual void loadPhotoUriWithSize(int size)
        {
            // Passes size to the source unchanged, with no range check in this wrapper.
            m_source.loadPhotoUriWithSize(size);

            GC.KeepAlive(this);
        }

        // TsInviteContactViewModel.getId
        public virtual long getId()
        {
            // The id has no matching property or sink callback, so calling this method is the only
            // way to read it.
            long result = m_source.getId();

            GC.KeepAlive(this);
            return result;
        }

        // TsInviteContactViewModel.getDisplayName
        public virtual string getDisplayName()
        {
            // The property getters call these get methods, so a subclass that overrides one of
            // them also changes what the matching property returns.
            string result = m_source.getDisplayName();

            GC.KeepAlive(this);
            return result;
        }

        // TsInviteContactViewModel.getHeadshotUrl
        public virtual string getHeadshotUrl()
        {
            string result = m_source.getHeadshotUrl();

            GC.KeepAlive(this);
            return result;
        }

        // TsInviteContactViewModel.getInitialsAvatarName
        public virtual string getInitialsAvatarName()
        {
            string result = m_source.getInitialsAvatarName();

            GC.KeepAlive(this);
            return result;
        }

        // TsInviteContactViewModel.getHeadshotColor
        public virtual long getHeadshotColor()
        {
            long result = m_source.getHeadshotColor();

            GC.KeepAlive(this);
            return result;
        }

        // TsInviteContactViewModel.getSubtitle
        public virtual string getSubtitle()
        {
            string result = m_source.getSubtitle();

            GC.KeepAlive(this);
            return result;
        }

        // TsInviteContactViewModel.getIsRoomExtension
        [return:MarshalAs(UnmanagedType.U1)]
        public virtual bool getIsRoomExtension()
        {
            bool result = m_source.getIsRoomExtension();

            GC.KeepAlive(this);
            return result;
        }

        // TsInviteContactViewModel.getIsGuest
        [return:MarshalAs(UnmanagedType.U1)]
        public virtual bool getIsGuest()
        {
            bool result = m_source.getIsGuest();

            GC.KeepAlive(this);
            return result;
        }

        // TsInviteContactViewModel.getEmailAddresses
        public virtual string getEmailAddresses()
        {
            string result = m_source.getEmailAddresses();

            GC.KeepAlive(this);
            return result;
        }

        // TsInviteContactViewModel.getIsInMeeting
        [return:MarshalAs(UnmanagedType.U1)]
        public virtual bool getIsInMeeting()
        {
            bool result = m_source.getIsInMeeting();

            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Only the disposing path releases the source; a call with false does nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseSource();
            }
        }

        /// <summary>
        /// Dispose(true) detaches and cleans the source, and SuppressFinalize tells the runtime to
        /// skip finalization for this object. A second call is harmless because ReleaseSource
        /// returns once m_source is null.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Receives the source's callbacks and routes each one into the owning wrapper, through a
        /// strong reference held in m_viewModel.
        /// </summary>
        class TsInviteContactViewModelSink : ITsInviteContactViewModelSink, IDisposable
        {
            private TsInviteContactViewModel m_viewModel;

            public TsInviteContactViewModelSink(TsInviteContactViewModel viewModel)
            {
                m_viewModel = viewModel;
            }

            private void ReleaseViewModel()
            {
                // The callbacks below dereference m_viewModel, so they require it to still be set.
                m_viewModel = null;
            }

            // TsInviteContactViewModelSink.onDisplayNameUpdated
            public virtual void onDisplayNameUpdated(string displayName)
            {
                // The assignment runs first and raises PropertyChanged, then the specific event
                // fires. A handler of either that reads DisplayName gets a fresh value from the
                // source, not necessarily the one passed here.
                m_viewModel.DisplayName = displayName;
                m_viewModel.raise_OnDisplayName(displayName);

                GC.KeepAlive(this);
            }

            // TsInviteContactViewModelSink.onHeadshotUrlUpdated
            public virtual void onHeadshotUrlUpdated(string headshotUrl)
            {
                m_viewModel.HeadshotUrl = headshotUrl;
                m_viewModel.raise_OnHeadshotUrl(headshotUrl);

                GC.KeepAlive(this);
            }

            // TsInviteContactViewModelSink.onInitialsAvatarNameUpdated
            public virtual void onInitialsAvatarNameUpdated(string initialsAvatarName)
            {
                m_viewModel.InitialsAvatarName = initialsAvatarName;
                m_viewModel.raise_OnInitialsAvatarName(initialsAvatarName);

                GC.KeepAlive(this);
            }

            // TsInviteContactViewModelSink.onHeadshotColorUpdated
            public virtual void onHeadshotColorUpdated(long headshotColor)
            {
                // The long is stored and forwarded as given, in the same set-then-raise order as
                // onDisplayNameUpdated.
                m_viewModel.HeadshotColor = headshotColor;
                m_viewModel.raise_OnHeadshotColor(headshotColor);

                GC.KeepAlive(this);
            }

            // TsInviteContactViewModelSink.onSubtitleUpdated
            public virtual void onSubtitleUpdated(string subtitle)
            {
                m_viewModel.Subtitle = subtitle;
                m_viewModel.raise_OnSubtitle(subtitle);

                GC.KeepAlive(this);
            }

            // TsInviteContactViewModelSink.onIsRoomExtensionUpdated
            public virtual void onIsRoomExtensionUpdated([MarshalAs(UnmanagedType.U1)] bool isRoomExtension)
            {
                // The flag arrives marshalled as one byte and then follows the same set-then-raise
                // order as the other callbacks.
                m_viewModel.IsRoomExtension = isRoomExtension;
                m_viewModel.raise_OnIsRoomExtension(isRoomExtension);

                GC.KeepAlive(this);
            }

            // TsInviteContactViewModelSink.onIsGuestUpdated
            public virtual void onIsGuestUpdated([MarshalAs(UnmanagedType.U1)] bool isGuest)
            {
                m_viewModel.IsGuest = isGuest;
                m_viewModel.raise_OnIsGuest(isGuest);

                GC.KeepAlive(this);
            }

            // TsInviteContactViewModelSink.onEmailAddressesUpdated
            public virtual void onEmailAddressesUpdated(string emailAddresses)
            {
                m_viewModel.EmailAddresses = emailAddresses;
                m_viewModel.raise_OnEmailAddresses(emailAddresses);

                GC.KeepAlive(this);
            }

            // TsInviteContactViewModelSink.onIsInMeetingUpdated
            public virtual void onIsInMeetingUpdated([MarshalAs(UnmanagedType.U1)] bool isInMeeting)
            {
                // The last of the nine update callbacks, with the same order: the private setter
                // first, then OnIsInMeeting.
                m_viewModel.IsInMeeting = isInMeeting;
                m_viewModel.raise_OnIsInMeeting(isInMeeting);

                GC.KeepAlive(this);
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    // Drops the back-reference to the wrapper; it does not touch any source
                    // registration.
                    ReleaseViewModel();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                // The nested sink follows the same pattern as the wrapper's Dispose: release on
                // the disposing path, then suppress finalization.
                GC.SuppressFinalize(this);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Backing fields written by the getters and the private setters. The getters return the
        /// fresh source value rather than these fields.
        /// </summary>
        string m_displayName;
        string m_headshotUrl;
        string m_initialsAvatarName;
        long m_headshotColor;
        string m_subtitle;
        bool m_isRoomExtension;
        bool m_isGuest;
        string m_emailAddresses;
        bool m_isInMeeting;
    }
}

/*
 * Wraps another participant view model and forwards every query and command to it, while turning
 * its update callbacks into .NET events. A nested sink object is registered with the wrapped
 * source; when the source reports a change, the sink writes the matching property (raising
 * PropertyChanged) or raises the typed event on this wrapper. The wrapped source is held in
 * m_source and the active sink in m_delegate, and the two are replaced or released together. A
 * source must be attached, by the constructor or SetViewModelSource, before any forwarding member
 * is called, and Dispose detaches the sink and cleans the source.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace DranoNex.ViewModels
{
    /// <summary>
    /// Implements the same IParticipantViewModel interface it wraps, so an instance can itself be
    /// passed as the source of another wrapper.
    /// </summary>
    public class ParticipantViewModel : INotifyPropertyChanged, IParticipantViewModel, IDisposable
    {
        /// <summary>
        /// Callback receiver handed to the source; as a nested class it can reach the wrapper's
        /// private setters and protected raise_ methods.
        /// </summary>
        private class ParticipantViewModelSink: IParticipantViewModelSink, IDisposable {
            /// <summary>
            /// Back reference through which every callback is routed; Dispose(true) sets it to
            /// null.
            /// </summary>
            private ParticipantViewModel m_viewModel;
            public ParticipantViewModelSink(ParticipantViewModel viewModel)
            {
                this.m_viewModel = viewModel;
            }
            /// <summary>
            /// Only managed state is released here; the sink holds no unmanaged resources.
            /// </summary>
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] System.Boolean disposing)
            {
                if (disposing)
                {
                    this.m_viewModel = null;
                }
            }
            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            /// <summary>
            /// Name updates raise two notifications in order: PropertyChanged for "Name" from the
            /// private setter, then the typed OnName event.
            /// </summary>
            public virtual void onNameUpdated(System.String name)
            {
                m_viewModel.Name = name;
                m_viewModel.raise_OnName(name);
            }
            public virtual void onInitialsAvatarNameUpdated(System.String initialsAvatarName)
            {
                m_viewModel.InitialsAvatarName = initialsAvatarName;
                m_viewModel.raise_OnInitialsAvatarName(initialsAvatarName);
            }
            /// <summary>
            /// The MarshalAs attribute makes the boolean travel as a single byte when this method
            /// is called across an interop boundary.
            /// </summary>
            public virtual void onIsMobileUserUpdated([MarshalAs(UnmanagedType.U1)] System.Boolean isMobileUser)
            {
                m_viewModel.IsMobileUser = isMobileUser;
                m_viewModel.raise_OnIsMobileUser(isMobileUser);
            }
            /// <summary>
            /// From here on, callbacks only raise the typed event; no property is set and no
            /// PropertyChanged is raised for these values.
            /// </summary>
            public virtual void onAudioUpdate(DranoNex.EAudioStatus audioStatus)
            {
                m_viewModel.raise_OnAudioUpdate(audioStatus);
            }
            public virtual void onAudioConnectionStateUpdate(DranoNex.EAudioConnectionState state)
            {
                m_viewModel.raise_OnAudioConnectionStateUpdate(state);
            }
            public virtual void onHeadShotUrlUpdated(System.String headurl)
            {
                m_viewModel.raise_OnHeadShotUrlUpdated(headurl);
            }
            public virtual void onNqiDataUpdate(DranoNex.ENqiStatus status)
            {
                m_viewModel.raise_OnNqiDataUpdate(status);
            }
            public virtual void onUpdateReactionFeedback(DranoNex.EReactionAction feedback)
            {
                m_viewModel.raise_OnUpdateReactionFeedback(feedback);
            }
            public virtual void onUpdateReactionFeeling(System.String feeling)
            {
                m_viewModel.raise_OnUpdateReactionFeeling(feeling);
            }
            public virtual void onIsRoomExtensionUpdated([MarshalAs(UnmanagedType.U1)] System.Boolean isRoomExtension)
            {
                m_viewModel.raise_OnIsRoomExtensionUpdated(isRoomExtension);
            }
        }
        public virtual event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// The handler is copied to a local first, so a subscriber removing itself between the null
        /// check and the call cannot leave a null delegate to invoke.
        /// </summary>
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var handler = this.PropertyChanged;
            if(handler != null)
                handler(sender, e);
        }
        /// <summary>
        /// Receives both the value pushed by the sink and the value read by the getter.
        /// </summary>
        private string? m_name = default;
        public virtual string Name
        {
            // The getter asks the source on every read and does not return the stored field, so a
            // binding that reacts to PropertyChanged sees whatever the source reports at that
            // moment.
            get { var value = getName(); m_name = value; return value; }
            private set
            {
                m_name = value;
                this.raise_PropertyChanged(this, new PropertyChangedEventArgs("Name"));
            }
        }
        public virtual event IParticipantViewModel.OnNameDelegate? OnName;
        /// <summary>
        /// Raised after the PropertyChanged for Name, so property-bound listeners have already been
        /// told when OnName subscribers run.
        /// </summary>
        protected virtual void raise_OnName(System.String name)
        {
            var handler = this.OnName;
            if(handler != null)
                handler(name);
        }
        private string? m_initialsAvatarName = default;
        public virtual string InitialsAvatarName
        {
            get { var value = getInitialsAvatarName(); m_initialsAvatarName = value; return value; }
            private set
            {
                m_initialsAvatarName = value;
                this.raise_PropertyChanged(this, new PropertyChangedEventArgs("InitialsAvatarName"));
            }
        }
        public virtual event IParticipantViewModel.OnInitialsAvatarNameDelegate? OnInitialsAvatarName;
        protected virtual void raise_OnInitialsAvatarName(System.String initialsAvatarName)
        {
            var handler = this.OnInitialsAvatarName;
            if(handler != null)
                handler(initialsAvatarName);
        }
        private bool m_isMobileUser = default;
        public virtual bool IsMobileUser
        {
            get { var value = getIsMobileUser(); m_isMobileUser = value; return value; }
            // Applies the one-byte boolean marshalling to the setter's value parameter.
            [param: MarshalAs(UnmanagedType.U1)]
            private set
            {
                m_isMobileUser = value;
                this.raise_PropertyChanged(this, new PropertyChangedEventArgs("IsMobileUser"));
            }
        }
        public virtual event IParticipantViewModel.OnIsMobileUserDelegate? OnIsMobileUser;
        protected virtual void raise_OnIsMobileUser([MarshalAs(UnmanagedType.U1)] System.Boolean isMobileUser)
        {
            var handler = this.OnIsMobileUser;
            if(handler != null)
                handler(isMobileUser);
        }
        public virtual event IParticipantViewModel.OnAudioUpdateDelegate? OnAudioUpdate;
        protected virtual void raise_OnAudioUpdate(DranoNex.EAudioStatus audioStatus)
        {
            var handler = this.OnAudioUpdate;
            if(handler != null)
                handler(audioStatus);
        }
        public virtual event IParticipantViewModel.OnAudioConnectionStateUpdateDelegate? OnAudioConnectionStateUpdate;
        protected virtual void raise_OnAudioConnectionStateUpdate(DranoNex.EAudioConnectionState state)
        {
            var handler = this.OnAudioConnectionStateUpdate;
            if(handler != null)
                handler(state);
        }
        public virtual event IParticipantViewModel.OnHeadShotUrlUpdatedDelegate? OnHeadShotUrlUpdated;
        protected virtual void raise_OnHeadShotUrlUpdated(System.String headurl)
        {
            var handler = this.OnHeadShotUrlUpdated;
            if(handler != null)
                handler(headurl);
        }
        public virtual event IParticipantViewModel.OnNqiDataUpdateDelegate? OnNqiDataUpdate;
        protected virtual void raise_OnNqiDataUpdate(DranoNex.ENqiStatus status)
        {
            var handler = this.OnNqiDataUpdate;
            if(handler != null)
                handler(status);
        }
        public virtual event IParticipantViewModel.OnUpdateReactionFeedbackDelegate? OnUpdateReactionFeedback;
        protected virtual void raise_OnUpdateReactionFeedback(DranoNex.EReactionAction feedback)
        {
            var handler = this.OnUpdateReactionFeedback;
            if(handler != null)
                handler(feedback);
        }
        public virtual event IParticipantViewModel.OnUpdateReactionFeelingDelegate? OnUpdateReactionFeeling;
        protected virtual void raise_OnUpdateReactionFeeling(System.String feeling)
        {
            var handler = this.OnUpdateReactionFeeling;
            if(handler != null)
                handler(feeling);
        }
        public virtual event IParticipantViewModel.OnIsRoomExtensionUpdatedDelegate? OnIsRoomExtensionUpdated;
        protected virtual void raise_OnIsRoomExtensionUpdated([MarshalAs(UnmanagedType.U1)] System.Boolean isRoomExtension)
        {
            var handler = this.OnIsRoomExtensionUpdated;
            if(handler != null)
                handler(isRoomExtension);
        }
        /// <summary>
        /// Every forwarding method below dereferences this field without a null check.
        /// </summary>
        DranoNex.IParticipantViewModel? m_source;
        /// <summary>
        /// Attaches the source right away; addSink is then called on it unchecked, so the source
        /// given here must be non-null.
        /// </summary>
        public ParticipantViewModel(DranoNex.IParticipantViewModel? source)
        {
            SetViewModelSource(source);
        }

        /// <summary>
        /// Leaves m_source null, so SetViewModelSource has to be called before Init, any getter or
        /// any property read.
        /// </summary>
        public ParticipantViewModel()
        {
        }
        /// <summary>
        /// The sink currently registered with m_source; whenever m_source is non-null this has been
        /// set by SetViewModelSource.
        /// </summary>
        ParticipantViewModelSink? m_delegate;
        /// <summary>
        /// Init and init, like Clean and clean, do the same thing; both spellings forward straight
        /// to the source.
        /// </summary>
        public virtual void Init() { m_source.init(); }
        public virtual void Clean() { m_source.clean(); }
        /// <summary>
        /// Each call removes the sink created earlier from the earlier source, then creates and
        /// registers a new sink, so only one sink delivers updates to this instance.
        /// </summary>
        public virtual void SetViewModelSource(DranoNex.IParticipantViewModel? source)
        {
            // On the first call m_delegate is null, so there is nothing to remove.
            if (m_source != null && m_delegate != null)
                m_source.removeSink(m_delegate);
            m_source = source;
            var sink = new ParticipantViewModelSink(this);
            m_delegate = sink;
            // Registration comes last, after both fields point at the new source and sink, so a
            // callback fired during addSink already reaches this instance.
            m_source.addSink(sink);
        }
        public virtual void init()
        {
            m_source.init();
        }

        public virtual void clean()
        {
            m_source.clean();
        }

        /// <summary>
        /// Sinks added through the wrapper are registered directly on the wrapped source, not on
        /// this object, so they receive the source's callbacks without passing through this
        /// wrapper's events.
        /// </summary>
        public virtual void addSink(IParticipantViewModelSink sink)
        {
            m_source.addSink(sink);
        }

        public virtual void removeSink(IParticipantViewModelSink sink)
        {
            m_source.removeSink(sink);
        }

        /// <summary>
        /// The null-forgiving operator only silences the nullable warning; a null returned by the
        /// source is passed through unchanged.
        /// </summary>
        public virtual string getName()
        {
            var result = m_source.getName();
            return result!;
        }

        /// <summary>
        /// Return values use one-byte boolean marshalling, matching the callback parameters.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool isAvaDelegate()
        {
            return m_source.isAvaDelegate();
        }

        public virtual long getModelId()
        {
            return m_source.getModelId();
        }

        public virtual string getPid()
        {
            var result = m_source.getPid();
            return result!;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool isMute()
        {
            return m_source.isMute();
        }

        public virtual DranoNex.EAudioStatus getAudioStatus()
        {
            return m_source.getAudioStatus();
        }

        public virtual DranoNex.EAudioConnectionState getAudioConnectionState()
        {
            return m_source.getAudioConnectionState();
        }

        public virtual string getHeadshotUrl()
        {
            var result = m_source.getHeadshotUrl();
            return result!;
        }

        public virtual long getHeadshotColor()
        {
            return m_source.getHeadshotColor();
        }

        public virtual string getInitialsAvatarName()
        {
            var result = m_source.getInitialsAvatarName();
            return result!;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool isMe()
        {
            return m_source.isMe();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool isWebinarSpeaker()
        {
            return m_source.isWebinarSpeaker();
        }

        public virtual DranoNex.EReactionAction getReactionFeedback()
        {
            return m_source.getReactionFeedback();
        }

        public virtual string getReactionFeeling()
        {
            var result = m_source.getReactionFeeling();
            return result!;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool isRoomExtension()
        {
            return m_source.isRoomExtension();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool isDailIn()
        {
            return m_source.isDailIn();
        }

        public virtual DranoNex.ENqiStatus getNqiStatus()
        {
            return m_source.getNqiStatus();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool isScreenSharing()
        {
            return m_source.isScreenSharing();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool isWhiteboardSharing()
        {
            return m_source.isWhiteboardSharing();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool getIsMobileUser()
        {
            return m_source.getIsMobileUser();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool getMediaReconnection()
        {
            return m_source.getMediaReconnection();
        }

        /// <summary>
        /// Safe to call more than once: after the first run m_source is null and the method returns
        /// immediately.
        /// </summary>
        private void ReleaseSource()
        {
            if (m_source == null)
                return;
            // The sink is removed before clean is called, so callbacks the source raises while
            // cleaning no longer reach this instance through its sink.
            m_source.removeSink(m_delegate!);
            m_delegate = null;
            m_source.clean();
            // Clearing the source last makes any later forwarding call fail here rather than touch
            // a cleaned source.
            m_source = null;
        }

        /// <summary>
        /// Only managed cleanup happens here, and the class has no finalizer. Calling Dispose a
        /// second time does nothing because m_source is already null.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] System.Boolean disposing)
        {
            if (disposing)
            {
                ReleaseSource();
            }
        }

        /// <summary>
        /// Suppressing finalization has no effect on this type's own cleanup; it keeps the standard
        /// dispose pattern for subclasses that might add a finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}

/*
 * Wraps an in-meeting engine object so its callbacks arrive as ordinary .NET events. A private
 * nested sink is registered with the held source, and each callback the source makes on that sink
 * is relayed, in the same order and with the same arguments, to the matching event of the outer
 * view-model. Calls going the other way, such as joining, leaving, muting and caption queries, are
 * passed straight to the held source, with GC.KeepAlive after each. The source either comes from a
 * constructor argument or from the static factory, and SetViewModelSource can replace it later
 * while existing subscribers stay attached. Dispose removes the sink, cleans the source and drops
 * both references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DranoNex.ViewModels
{

    /// <summary>
    /// Exposes engine state in two styles: PropertyChanged for the ParticipantCount property, and
    /// one typed event per sink callback. Its lowercase methods mirror the held source's methods
    /// one for one and pass each call straight through to m_source.
    /// </summary>
    public class InmeetingViewModel : INotifyPropertyChanged, IInmeetingViewModel, IDisposable
    {

        /// <summary>
        /// Backing delegate for PropertyChanged; null until the first handler is added, and null
        /// again once the last one is removed, because Delegate.Remove returns null for an emptied
        /// invocation list.
        /// </summary>
        private PropertyChangedEventHandler m_propertyChanged;
        /// <summary>
        /// Holds the most recent participant count written either by the property getter or by the
        /// sink callback; the getter re-queries the source on every read rather than returning this
        /// value.
        /// </summary>
        private int m_participantCount;
        /// <summary>
        /// Each of these backing fields holds the multicast delegate for one callback event
        /// declared below; null means no subscriber, and the matching raise method then does
        /// nothing at all.
        /// </summary>
        private IInmeetingViewModel.OnParticipantCountDelegate m_onParticipantCount;
        private IInmeetingViewModel.OnMuteUpdatedDelegate m_onMuteUpdated;
        private IInmeetingViewModel.OnVideoUpdateDelegate m_onVideoUpdate;
        private IInmeetingViewModel.OnRecordingStatusDelegate m_onRecordingStatus;
        private IInmeetingViewModel.OnMeetingLayoutModeChangedDelegate m_onMeetingLayoutModeChanged;
        private IInmeetingViewModel.OnMeetingConnectingDelegate m_onMeetingConnecting;
        private IInmeetingViewModel.OnMeetingEndDelegate m_onMeetingEnd;
        private IInmeetingViewModel.OnJoinAnotherMeetingDelegate m_onJoinAnotherMeeting;
        private IInmeetingViewModel.OnWaitingRoomDeniedDelegate m_onWaitingRoomDenied;
        private IInmeetingViewModel.OnMeetingStateDelegate m_onMeetingState;
        private IInmeetingViewModel.OnShowShareGuideDelegate m_onShowShareGuide;
        private IInmeetingViewModel.OnHideShareGuideDelegate m_onHideShareGuide;
        private IInmeetingViewModel.OnMeetingSharingDelegate m_onMeetingSharing;
        private IInmeetingViewModel.OnEnterViewDelegate m_onEnterView;
        private IInmeetingViewModel.OnLeaveViewDelegate m_onLeaveView;
        private IInmeetingViewModel.OnSwapDelegate m_onSwap;
        private IInmeetingViewModel.OnTransitionStartDelegate m_onTransitionStart;
        private IInmeetingViewModel.OnTransitionEndDelegate m_onTransitionEnd;
        private IInmeetingViewModel.OnWaitingSessionBeginDelegate m_onWaitingSessionBegin;
        private IInmeetingViewModel.OnWaitingSessionEndDelegate m_onWaitingSessionEnd;
        private IInmeetingViewModel.OnPracticSessionBeginDelegate m_onPracticSessionBegin;
        private IInmeetingViewModel.OnPracticSessionEndDelegate m_onPracticSessionEnd;
        private IInmeetingViewModel.OnLiveSessionBeginDelegate m_onLiveSessionBegin;
        private IInmeetingViewModel.OnLiveSessionEndDelegate m_onLiveSessionEnd;
        private IInmeetingViewModel.OnLiveTimeUpdatedDelegate m_onLiveTimeUpdated;
        private IInmeetingViewModel.OnDebriefSessionBeginDelegate m_onDebriefSessionBegin;
        private IInmeetingViewModel.OnDebriefSessionEndDelegate m_onDebriefSessionEnd;
        private IInmeetingViewModel.OnWebinarErrorDelegate m_onWebinarError;
        private IInmeetingViewModel.OnLeaveMeetingErrorPageDelegate m_onLeaveMeetingErrorPage;
        private IInmeetingViewModel.OnReactionSummaryDelegate m_onReactionSummary;
        private IInmeetingViewModel.OnReactionNotificationDelegate m_onReactionNotification;
        private IInmeetingViewModel.OnE2eeUpdateDelegate m_onE2eeUpdate;
        private IInmeetingViewModel.OnEnableCcDelegate m_onEnableCc;
        private IInmeetingViewModel.OnCcEventDelegate m_onCcEvent;
        private IInmeetingViewModel.OnCcSettingUpdateDelegate m_onCcSettingUpdate;
        private IInmeetingViewModel.OnNoHdmiCableDelegate m_onNoHdmiCable;
        private IInmeetingViewModel.OnEnableShareHDMIAudioUpdatedDelegate m_onEnableShareHDMIAudioUpdated;
        private IInmeetingViewModel.OnHdmiCaptureVideoDeviceStatusChangedDelegate m_onHdmiCaptureVideoDeviceStatusChanged;
        private IInmeetingViewModel.OnRoomConnectionStatusUpdateDelegate m_onRoomConnectionStatusUpdate;
        private IInmeetingViewModel.OnSpeakingParticipantUpdateDelegate m_onSpeakingParticipantUpdate;
        /// <summary>
        /// The sink currently registered with m_source, kept so that exactly the same instance can
        /// be handed to removeSink later; set to null by ReleaseSource.
        /// </summary>
        private InmeetingViewModelSink m_delegate;
        /// <summary>
        /// The engine object that every forwarding call goes through; set by a constructor or
        /// SetViewModelSource and cleared only by ReleaseSource.
        /// </summary>
        private DranoNex.IInmeetingViewModel m_source;

        /// <summary>
        /// Receives the source's callbacks and turns each one into a raise on the owning
        /// view-model. A new instance is made for every source registration, so a view-model that
        /// has swapped sources has created more than one sink.
        /// </summary>
        private class InmeetingViewModelSink : IInmeetingViewModelSink, IDisposable
        {

            /// <summary>
            /// Set once by the constructor and cleared by ReleaseViewModel; every callback below
            /// dereferences it without a null test, so callbacks are meant to arrive only while it
            /// is set.
            /// </summary>
            private InmeetingViewModel m_viewModel;

            /// <summary>
            /// Only stores the owner. Registration with a source is done by the caller, which is
            /// the view-model's parameterless constructor or SetViewModelSource.
            /// </summary>
            public InmeetingViewModelSink(InmeetingViewModel viewModel)
            {
                this.m_viewModel = viewModel;
            }

            /// <summary>
            /// Breaks the link from sink to view-model, so this field no longer keeps the
            /// view-model reachable. It is reached only through Dispose(true).
            /// </summary>
            private void ReleaseViewModel()
            {
                m_viewModel = null;
            }

            #region CPPMethodGenerator Method Definitions


            /// <summary>
            /// The only callback that changes stored state as well as raising an event. It goes
            /// through the private ParticipantCount setter first, so PropertyChanged fires with the
            /// new count before OnParticipantCount does. For example, an update to 7 stores 7 in
            /// m_participantCount, raises PropertyChanged for ParticipantCount, then calls the
            /// OnParticipantCount handlers with 7.
            /// </summary>
            public virtual void onParticipantCountUpdated(int participantCount)
            {
                m_viewModel.ParticipantCount = participantCount;
                m_viewModel.raise_OnParticipantCount(participantCount);
                // GC.KeepAlive keeps the sink reachable until the relay into the view-model has
                // returned; the same call closes every callback below.
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Only the flag is passed on; the view-model keeps no copy of it, so the current mute
            /// state has to be asked of the source through isMute().
            /// </summary>
            public virtual void onMuteUpdated(bool ismute)
            {
                m_viewModel.raise_OnMuteUpdated(ismute);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Like onMuteUpdated, forwards just the flag; isVideoOn() reads the current value from
            /// the source rather than from anything stored here.
            /// </summary>
            public virtual void onVideoUpdate(bool ison)
            {
                m_viewModel.raise_OnVideoUpdate(ison);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// The status is relayed as received; getRecordingStatus() reads it from the source,
            /// not from any copy kept by the view-model.
            /// </summary>
            public virtual void onRecordingStatus(ERecordingStatus status)
            {
                m_viewModel.raise_OnRecordingStatus(status);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Layout type and whiteboard flag go out together in one event and in the same order,
            /// so handlers always see them as one pair.
            /// </summary>
            public virtual void onMeetingLayoutModeChanged(EHostMeetingLayoutType env, bool isWhiteboardOpen)
            {
                m_viewModel.raise_OnMeetingLayoutModeChanged(env, isWhiteboardOpen);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// The participant object from the source is handed to handlers as is, without
            /// wrapping, so they receive the very reference the source passed in.
            /// </summary>
            public virtual void onMeetingConnecting(DranoNex.IParticipantViewModel local)
            {
                m_viewModel.raise_OnMeetingConnecting(local);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// No arguments and no state change here; the sink stays registered afterwards, so
            /// later callbacks from the same source are still relayed.
            /// </summary>
            public virtual void onMeetingEnd()
            {
                m_viewModel.raise_OnMeetingEnd();
                GC.KeepAlive(this);
            }

            /// <summary>
            /// The meeting id string is relayed without any check, so whatever the source passes,
            /// null included, reaches the handlers unchanged.
            /// </summary>
            public virtual void onJoinAnotherMeeting(string meetingId)
            {
                m_viewModel.raise_OnJoinAnotherMeeting(meetingId);
                GC.KeepAlive(this);
            }

            public virtual void onWaitingRoomDenied()
            {
                m_viewModel.raise_OnWaitingRoomDenied();
                GC.KeepAlive(this);
            }

            /// <summary>
            /// No filtering by value: if the source reports the same state twice in a row, handlers
            /// are called both times.
            /// </summary>
            public virtual void onMeetingState(EMeetingState state)
            {
                m_viewModel.raise_OnMeetingState(state);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// All nine values are passed on in the order received. The raise method and the
            /// delegate share this parameter order, so reordering any one of them would silently
            /// shift the meaning of the others, several being strings and bools of the same type.
            /// </summary>
            public virtual void onShowShareGuide(string meetingId, string paircode, bool istab, bool isShowCameraPreview, InmeetingShareGuideType guideType, string meetingPassword, bool isShowHDMITab, bool isShowWirelessly, string wirelessPaircode)
            {
                m_viewModel.raise_OnShowShareGuide(meetingId, paircode, istab, isShowCameraPreview, guideType, meetingPassword, isShowHDMITab, isShowWirelessly, wirelessPaircode);
                GC.KeepAlive(this);
            }

            public virtual void onHideShareGuide()
            {
                m_viewModel.raise_OnHideShareGuide();
                GC.KeepAlive(this);
            }

            /// <summary>
            /// The two sharing flags keep their order through the raise method and the delegate;
            /// since both are bool, swapping them would compile without any error.
            /// </summary>
            public virtual void onMeetingSharing(bool isEveryoneAllowSharing, bool isRoomsAllowSharing)
            {
                m_viewModel.raise_OnMeetingSharing(isEveryoneAllowSharing, isRoomsAllowSharing);
                GC.KeepAlive(this);
            }

            public virtual void onEnterView()
            {
                m_viewModel.raise_OnEnterView();
                GC.KeepAlive(this);
            }

            public virtual void onLeaveView()
            {
                m_viewModel.raise_OnLeaveView();
                GC.KeepAlive(this);
            }

            public virtual void onSwap()
            {
                m_viewModel.raise_OnSwap();
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Start and end carry the same transition enum; nothing here tracks an open
            /// transition, so matching a start with its end is left to the handlers.
            /// </summary>
            public virtual void onTransitionStart(EMeetingTransitionType transitionType)
            {
                m_viewModel.raise_OnTransitionStart(transitionType);
                GC.KeepAlive(this);
            }

            public virtual void onTransitionEnd(EMeetingTransitionType transitionType)
            {
                m_viewModel.raise_OnTransitionEnd(transitionType);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Begin and end callbacks for each session phase are relayed independently; the
            /// view-model holds no current-phase state, so handlers see them exactly in the order
            /// the source sends them.
            /// </summary>
            public virtual void onWaitingSessionBegin(string webinarName)
            {
                m_viewModel.raise_OnWaitingSessionBegin(webinarName);
                GC.KeepAlive(this);
            }

            public virtual void onWaitingSessionEnd()
            {
                m_viewModel.raise_OnWaitingSessionEnd();
                GC.KeepAlive(this);
            }

            public virtual void onPracticSessionBegin()
            {
                m_viewModel.raise_OnPracticSessionBegin();
                GC.KeepAlive(this);
            }

            public virtual void onPracticSessionEnd()
            {
                m_viewModel.raise_OnPracticSessionEnd();
                GC.KeepAlive(this);
            }

            /// <summary>
            /// The time arrives as text and is passed on as text; no parsing or formatting takes
            /// place on the way.
            /// </summary>
            public virtual void onLiveSessionBegin(string timeStr)
            {
                m_viewModel.raise_OnLiveSessionBegin(timeStr);
                GC.KeepAlive(this);
            }

            public virtual void onLiveSessionEnd()
            {
                m_viewModel.raise_OnLiveSessionEnd();
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Same string relay as onLiveSessionBegin; each update from the source produces
            /// exactly one event call.
            /// </summary>
            public virtual void onLiveTimeUpdated(string timeStr)
            {
                m_viewModel.raise_OnLiveTimeUpdated(timeStr);
                GC.KeepAlive(this);
            }

            public virtual void onDebriefSessionBegin()
            {
                m_viewModel.raise_OnDebriefSessionBegin();
                GC.KeepAlive(this);
            }

            public virtual void onDebriefSessionEnd()
            {
                m_viewModel.raise_OnDebriefSessionEnd();
                GC.KeepAlive(this);
            }

            /// <summary>
            /// The error code is relayed as its enum value, with no mapping or filtering on the
            /// way.
            /// </summary>
            public virtual void onWebinarError(EWebinarError errorCode)
            {
                m_viewModel.raise_OnWebinarError(errorCode);
                GC.KeepAlive(this);
            }

            public virtual void onLeaveMeetingErrorPage()
            {
                m_viewModel.raise_OnLeaveMeetingErrorPage();
                GC.KeepAlive(this);
            }

            /// <summary>
            /// The three counts keep this order, raise hand then speed up then slow down, through
            /// the raise method and the delegate; a single count can also be queried from the
            /// source with getReactionSummary.
            /// </summary>
            public virtual void onReactionSummary(int raiseHandCount, int speedUpCount, int slowDownCount)
            {
                m_viewModel.raise_OnReactionSummary(raiseHandCount, speedUpCount, slowDownCount);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// The event object and the hidden flag are relayed together in one event call, in the
            /// order received.
            /// </summary>
            public virtual void onReactionNotification(RoomsUiEvent uiEvent, bool isHidden)
            {
                m_viewModel.raise_OnReactionNotification(uiEvent, isHidden);
                GC.KeepAlive(this);
            }

            public virtual void onE2eeUpdate(bool isE2eeEnabled)
            {
                m_viewModel.raise_OnE2eeUpdate(isE2eeEnabled);
                GC.KeepAlive(this);
            }

            public virtual void onEnableCc(bool isCcEnabled)
            {
                m_viewModel.raise_OnEnableCc(isCcEnabled);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// The list is passed by reference, so every handler receives the same List instance;
            /// changes one handler makes to it are seen by handlers called after it.
            /// </summary>
            public virtual void onCcEvent(List<TranscriptEventItem> eventData)
            {
                m_viewModel.raise_OnCcEvent(eventData);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Layout and text size arrive together; the same two values can also be read
            /// separately through getCcLayoutType and getCcTextSize.
            /// </summary>
            public virtual void onCcSettingUpdate(ClosedCaptionsLayoutType layout, ClosedCaptionsTextSize textSize)
            {
                m_viewModel.raise_OnCcSettingUpdate(layout, textSize);
                GC.KeepAlive(this);
            }

            public virtual void onNoHdmiCable(bool isNoHdmiCable)
            {
                m_viewModel.raise_OnNoHdmiCable(isNoHdmiCable);
                GC.KeepAlive(this);
            }

            public virtual void onEnableShareHDMIAudioUpdated(bool isEnable)
            {
                m_viewModel.raise_OnEnableShareHDMIAudioUpdated(isEnable);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Three bool flags in a fixed order; their order must match the delegate's, because
            /// swapping two of them would still compile.
            /// </summary>
            public virtual void onHdmiCaptureVideoDeviceStatusChanged(bool isHDMICaptureDeviceSignaled, bool isSupportManualHdmi, bool isAutoHdmi)
            {
                m_viewModel.raise_OnHdmiCaptureVideoDeviceStatusChanged(isHDMICaptureDeviceSignaled, isSupportManualHdmi, isAutoHdmi);
                GC.KeepAlive(this);
            }

            public virtual void onRoomConnectionStatusUpdate(EMeetingRoomConnectionStatus status)
            {
                m_viewModel.raise_OnRoomConnectionStatusUpdate(status);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// The speaker reference is handed through unchanged; getCurrentSpeakingParticipant
            /// asks the source directly for the same kind of object.
            /// </summary>
            public virtual void onSpeakingParticipantUpdate(DranoNex.IParticipantViewModel speaker)
            {
                m_viewModel.raise_OnSpeakingParticipantUpdate(speaker);
                GC.KeepAlive(this);
            }

            /// <summary>
            /// When disposing is true, only the back-reference is cleared. The sink does not unregister
            /// itself from the engine; the owning view-model does that in ReleaseSource.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    ReleaseViewModel();
                }
            }

            /// <summary>
            /// Public entry point for the pattern above; calling it again only sets the
            /// already-null field to null once more.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                GC.KeepAlive(this);
            }


            #endregion

        }

        /// <summary>
        /// Takes an existing engine object instead of creating one; since m_source and m_delegate
        /// are still null at this point, no earlier sink has to be removed.
        /// </summary>
        public InmeetingViewModel(DranoNex.IInmeetingViewModel source)
        {
            // A null source makes addSink throw NullReferenceException, which leaves m_source null
            // and the object unusable.
            SetViewModelSource(source);
        }

        /// <summary>
        /// Builds its own source through the static factory instead of taking one from the caller.
        /// Unlike the other constructor, it does not go through the virtual SetViewModelSource, so
        /// an override of that method is not run here.
        /// </summary>
        public InmeetingViewModel()
        {
            m_source = CreateTargetInstance();
            InmeetingViewModelSink sink = new InmeetingViewModelSink(this);
            m_delegate = sink;
            // Registration comes last, after m_delegate has been assigned, so a callback arriving
            // during addSink already finds the sink's back-reference set, and the sink is ready
            // for removal later.
            m_source.addSink(sink);
            // Keeps the new view-model reachable until construction, including sink registration,
            // has finished.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Detaches this wrapper from the engine and then shuts the engine down. The sink is
        /// removed before clean runs, so any events the engine raises while cleaning up are not
        /// relayed to subscribers of this view-model. Both fields are set to null at the end. Any
        /// later forwarding call on this instance dereferences a null source and throws
        /// NullReferenceException. Calling this a second time does nothing, because m_source is
        /// already null.
        /// </summary>
        private void ReleaseSource()
        {
            if (m_source == null)
            {
                return;
            }
            m_source.removeSink(m_delegate);
            m_delegate = null;
            // If clean throws, m_source is not cleared, so a later call enters this method again,
            // this time with m_delegate already null.
            m_source.clean();
            m_source = null;
        }

        /// <summary>
        /// Same effect as init() further down; both call init on the current source, and both throw
        /// once ReleaseSource has run.
        /// </summary>
        public virtual void Init()
        {
            m_source.init();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Unlike ReleaseSource, this cleans the source while leaving the sink registered, so
        /// callbacks the source makes during or after cleanup are still relayed to subscribers.
        /// </summary>
        public virtual void Clean()
        {
            m_source.clean();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Removes the sink from whatever source was held before the call, then replaces m_source
        /// and m_delegate with the new source and a new sink.
        /// </summary>
        public virtual void SetViewModelSource(DranoNex.IInmeetingViewModel source)
        {
            // Both tests are needed: on first use from the constructor neither field is set, and
            // after ReleaseSource both are null. The old source is neither cleaned nor disposed
            // here, and the old sink is not disposed, so it keeps its back-reference.
            if (m_source != null && m_delegate != null)
            {
                m_source.removeSink(m_delegate);
            }
            // Event subscriptions live in this view-model's own fields, not in the sink, so
            // handlers added before the swap go on receiving events from the new source without
            // re-subscribing.
            m_source = source;
            // A fresh sink is created for every source, so each source's registration can later be
            // removed with its own instance held in m_delegate.
            InmeetingViewModelSink sink = new InmeetingViewModelSink(this);
            m_delegate = sink;
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }

        #region Event Definitions

        /// <summary>
        /// Standard property-change notification, raised by the private ParticipantCount setter and
        /// nowhere else in this class.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // MethodImplOptions.Synchronized on an instance accessor locks on this instance for
            // the duration of the call, so a concurrent add and remove cannot lose each other's
            // update.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine with a null field returns the new handler alone; adding the
                // same handler twice makes it run twice per notification.
                m_propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_propertyChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_propertyChanged, value);
                GC.KeepAlive(this);
            }
        }
        

        /// <summary>
        /// Takes the sender explicitly instead of using this; the only caller passes this.
        /// </summary>
        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reading the field once into a local means a remove on another thread after the null
            // test cannot turn the call into a null dereference.
            PropertyChangedEventHandler handler = m_propertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        #endregion

        #region Property Definitions

        /// <summary>
        /// Read through the source on every access; the private setter is used only by the sink
        /// when the source reports a new count.
        /// </summary>
        public virtual int ParticipantCount
        {
            get
            {
                // The fresh value is also stored in the backing field, but what is returned comes
                // from the source, so a read always reflects the engine, not the last
                // notification.
                int result = this.getParticipantCount();
                m_participantCount = result;
                return result;
            }
            // Private, so only code inside this class, in practice the sink callback, can change
            // the count and raise the notification.
            private set
            {
                m_participantCount = value;
                // No comparison with the old value is made, so an update to the same count still
                // raises PropertyChanged.
                raise_PropertyChanged(this, new PropertyChangedEventArgs("ParticipantCount"));
            }
        }

        #endregion



        #region Callback Event Definitions

        /// <summary>
        /// Fired right after PropertyChanged for the same update, carrying the new count directly
        /// so handlers need not read ParticipantCount, which would query the source again.
        /// </summary>
        public virtual event IInmeetingViewModel.OnParticipantCountDelegate OnParticipantCount
        {
            // MethodImplOptions.Synchronized makes each accessor lock on this instance; since
            // every event accessor of this class locks on the same object, adds and removes across
            // all events are serialized and no read-combine-write step is lost.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine returns the handler alone when the field is null; adding the
                // same handler twice places it in the list twice, so it is called twice per event.
                m_onParticipantCount = (IInmeetingViewModel.OnParticipantCountDelegate)Delegate.Combine(m_onParticipantCount, value);
                // GC.KeepAlive, repeated in every accessor and forwarding method, keeps this
                // instance reachable up to that point in the call.
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove drops the last occurrence of the handler; removing one that was
                // never added leaves the list unchanged, and removing the only one sets the field
                // back to null.
                m_onParticipantCount = (IInmeetingViewModel.OnParticipantCountDelegate)Delegate.Remove(m_onParticipantCount, value);
                GC.KeepAlive(this);
            }
        }
        

        /// <summary>
        /// Every raise method follows this pattern: read the field once, test it for null, invoke
        /// it. They are protected and virtual, so a derived view-model can intercept any event
        /// before handlers see it.
        /// </summary>
        [SpecialName]
        protected virtual void raise_OnParticipantCount(int participantCount)
        {
            // Copying to a local guards against a concurrent remove between the test and the call;
            // a handler removed after the copy is taken may still run once more.
            IInmeetingViewModel.OnParticipantCountDelegate handler = m_onParticipantCount;
            if (handler != null)
            {
                // Handlers run synchronously on the thread that called the sink. If one throws,
                // later handlers in the list are skipped and the exception travels back through
                // the sink to the source's call.
                handler(participantCount);
            }
        }

        /// <summary>
        /// Relays the flag from onMuteUpdated; no cached state changes, so this event is the
        /// view-model's only notice that the mute state has changed.
        /// </summary>
        public virtual event IInmeetingViewModel.OnMuteUpdatedDelegate OnMuteUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onMuteUpdated = (IInmeetingViewModel.OnMuteUpdatedDelegate)Delegate.Combine(m_onMuteUpdated, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onMuteUpdated = (IInmeetingViewModel.OnMuteUpdatedDelegate)Delegate.Remove(m_onMuteUpdated, value);
                GC.KeepAlive(this);
            }
        }
        

        /// <summary>
        /// The U1 marshalling attribute on bool parameters only describes a one-byte boolean for
        /// interop; for the managed call coming from the sink it leaves the value untouched.
        /// </summary>
        [SpecialName]
        protected virtual void raise_OnMuteUpdated([MarshalAs(UnmanagedType.U1)] bool ismute)
        {
            IInmeetingViewModel.OnMuteUpdatedDelegate handler = m_onMuteUpdated;
            if (handler != null)
            {
                handler(ismute);
            }
        }

        /// <summary>
        /// Relays the flag from onVideoUpdate; the current value can be read back at any time
        /// through isVideoOn.
        /// </summary>
        public virtual event IInmeetingViewModel.OnVideoUpdateDelegate OnVideoUpdate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onVideoUpdate = (IInmeetingViewModel.OnVideoUpdateDelegate)Delegate.Combine(m_onVideoUpdate, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onVideoUpdate = (IInmeetingViewModel.OnVideoUpdateDelegate)Delegate.Remove(m_onVideoUpdate, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnVideoUpdate([MarshalAs(UnmanagedType.U1)] bool ison)
        {
            IInmeetingViewModel.OnVideoUpdateDelegate handler = m_onVideoUpdate;
            if (handler != null)
            {
                handler(ison);
            }
        }

        /// <summary>
        /// Relays each recording status change; getRecordingDuration is a separate query on the
        /// source and is not updated by this event.
        /// </summary>
        public virtual event IInmeetingViewModel.OnRecordingStatusDelegate OnRecordingStatus
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onRecordingStatus = (IInmeetingViewModel.OnRecordingStatusDelegate)Delegate.Combine(m_onRecordingStatus, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onRecordingStatus = (IInmeetingViewModel.OnRecordingStatusDelegate)Delegate.Remove(m_onRecordingStatus, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnRecordingStatus(ERecordingStatus status)
        {
            IInmeetingViewModel.OnRecordingStatusDelegate handler = m_onRecordingStatus;
            if (handler != null)
            {
                handler(status);
            }
        }

        /// <summary>
        /// Carries the layout type and the whiteboard flag together; a handler that needs only one
        /// of them still receives both.
        /// </summary>
        public virtual event IInmeetingViewModel.OnMeetingLayoutModeChangedDelegate OnMeetingLayoutModeChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onMeetingLayoutModeChanged = (IInmeetingViewModel.OnMeetingLayoutModeChangedDelegate)Delegate.Combine(m_onMeetingLayoutModeChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onMeetingLayoutModeChanged = (IInmeetingViewModel.OnMeetingLayoutModeChangedDelegate)Delegate.Remove(m_onMeetingLayoutModeChanged, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnMeetingLayoutModeChanged(EHostMeetingLayoutType env, [MarshalAs(UnmanagedType.U1)] bool isWhiteboardOpen)
        {
            IInmeetingViewModel.OnMeetingLayoutModeChangedDelegate handler = m_onMeetingLayoutModeChanged;
            if (handler != null)
            {
                handler(env, isWhiteboardOpen);
            }
        }

        /// <summary>
        /// Handlers receive the participant object passed by the source; it is the same reference
        /// and is not copied on the way.
        /// </summary>
        public virtual event IInmeetingViewModel.OnMeetingConnectingDelegate OnMeetingConnecting
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onMeetingConnecting = (IInmeetingViewModel.OnMeetingConnectingDelegate)Delegate.Combine(m_onMeetingConnecting, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onMeetingConnecting = (IInmeetingViewModel.OnMeetingConnectingDelegate)Delegate.Remove(m_onMeetingConnecting, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnMeetingConnecting(DranoNex.IParticipantViewModel local)
        {
            IInmeetingViewModel.OnMeetingConnectingDelegate handler = m_onMeetingConnecting;
            if (handler != null)
            {
                handler(local);
            }
        }

        /// <summary>
        /// Parameterless; subscribers stay attached afterwards, so the same handlers fire again if
        /// the source later starts another meeting on this view-model.
        /// </summary>
        public virtual event IInmeetingViewModel.OnMeetingEndDelegate OnMeetingEnd
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onMeetingEnd = (IInmeetingViewModel.OnMeetingEndDelegate)Delegate.Combine(m_onMeetingEnd, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onMeetingEnd = (IInmeetingViewModel.OnMeetingEndDelegate)Delegate.Remove(m_onMeetingEnd, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnMeetingEnd()
        {
            IInmeetingViewModel.OnMeetingEndDelegate handler = m_onMeetingEnd;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Handlers receive the meeting id passed by the source; joinMeeting on this view-model is
        /// a separate call and is not triggered by this event.
        /// </summary>
        public virtual event IInmeetingViewModel.OnJoinAnotherMeetingDelegate OnJoinAnotherMeeting
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onJoinAnotherMeeting = (IInmeetingViewModel.OnJoinAnotherMeetingDelegate)Delegate.Combine(m_onJoinAnotherMeeting, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onJoinAnotherMeeting = (IInmeetingViewModel.OnJoinAnotherMeetingDelegate)Delegate.Remove(m_onJoinAnotherMeeting, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnJoinAnotherMeeting(string meetingId)
        {
            IInmeetingViewModel.OnJoinAnotherMeetingDelegate handler = m_onJoinAnotherMeeting;
            if (handler != null)
            {
                handler(meetingId);
            }
        }

        /// <summary>
        /// Parameterless notice relayed from onWaitingRoomDenied; nothing here changes state in
        /// response to it.
        /// </summary>
        public virtual event IInmeetingViewModel.OnWaitingRoomDeniedDelegate OnWaitingRoomDenied
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onWaitingRoomDenied = (IInmeetingViewModel.OnWaitingRoomDeniedDelegate)Delegate.Combine(m_onWaitingRoomDenied, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onWaitingRoomDenied = (IInmeetingViewModel.OnWaitingRoomDeniedDelegate)Delegate.Remove(m_onWaitingRoomDenied, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnWaitingRoomDenied()
        {
            IInmeetingViewModel.OnWaitingRoomDeniedDelegate handler = m_onWaitingRoomDenied;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Relays every reported meeting state, repeated values included, because no previous state
        /// is stored for comparison.
        /// </summary>
        public virtual event IInmeetingViewModel.OnMeetingStateDelegate OnMeetingState
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onMeetingState = (IInmeetingViewModel.OnMeetingStateDelegate)Delegate.Combine(m_onMeetingState, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onMeetingState = (IInmeetingViewModel.OnMeetingStateDelegate)Delegate.Remove(m_onMeetingState, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnMeetingState(EMeetingState state)
        {
            IInmeetingViewModel.OnMeetingStateDelegate handler = m_onMeetingState;
            if (handler != null)
            {
                handler(state);
            }
        }

        /// <summary>
        /// Has the widest signature here, nine parameters; handlers must accept them in the same
        /// order the sink passes them on.
        /// </summary>
        public virtual event IInmeetingViewModel.OnShowShareGuideDelegate OnShowShareGuide
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onShowShareGuide = (IInmeetingViewModel.OnShowShareGuideDelegate)Delegate.Combine(m_onShowShareGuide, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onShowShareGuide = (IInmeetingViewModel.OnShowShareGuideDelegate)Delegate.Remove(m_onShowShareGuide, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnShowShareGuide(string meetingId, string paircode, [MarshalAs(UnmanagedType.U1)] bool istab, [MarshalAs(UnmanagedType.U1)] bool isShowCameraPreview, InmeetingShareGuideType guideType, string meetingPassword, [MarshalAs(UnmanagedType.U1)] bool isShowHDMITab, [MarshalAs(UnmanagedType.U1)] bool isShowWirelessly, string wirelessPaircode)
        {
            IInmeetingViewModel.OnShowShareGuideDelegate handler = m_onShowShareGuide;
            if (handler != null)
            {
                // The arguments go to the handlers in exactly the order the sink supplied them; no
                // value is checked, trimmed or defaulted.
                handler(meetingId, paircode, istab, isShowCameraPreview, guideType, meetingPassword, isShowHDMITab, isShowWirelessly, wirelessPaircode);
            }
        }

        /// <summary>
        /// Separate from OnShowShareGuide; nothing here requires that a hide follows a show, so
        /// handlers must cope with either order.
        /// </summary>
        public virtual event IInmeetingViewModel.OnHideShareGuideDelegate OnHideShareGuide
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onHideShareGuide = (IInmeetingViewModel.OnHideShareGuideDelegate)Delegate.Combine(m_onHideShareGuide, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onHideShareGuide = (IInmeetingViewModel.OnHideShareGuideDelegate)Delegate.Remove(m_onHideShareGuide, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnHideShareGuide()
        {
            IInmeetingViewModel.OnHideShareGuideDelegate handler = m_onHideShareGuide;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Both sharing flags arrive together; isLocalSharing is a separate query on the source and
        /// is unaffected by this event.
        /// </summary>
        public virtual event IInmeetingViewModel.OnMeetingSharingDelegate OnMeetingSharing
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onMeetingSharing = (IInmeetingViewModel.OnMeetingSharingDelegate)Delegate.Combine(m_onMeetingSharing, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onMeetingSharing = (IInmeetingViewModel.OnMeetingSharingDelegate)Delegate.Remove(m_onMeetingSharing, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnMeetingSharing([MarshalAs(UnmanagedType.U1)] bool isEveryoneAllowSharing, [MarshalAs(UnmanagedType.U1)] bool isRoomsAllowSharing)
        {
            IInmeetingViewModel.OnMeetingSharingDelegate handler = m_onMeetingSharing;
            if (handler != null)
            {
                handler(isEveryoneAllowSharing, isRoomsAllowSharing);
            }
        }

        /// <summary>
        /// Parameterless; OnEnterView and OnLeaveView are relayed independently, with no tracking
        /// of whether a view is currently entered.
        /// </summary>
        public virtual event IInmeetingViewModel.OnEnterViewDelegate OnEnterView
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onEnterView = (IInmeetingViewModel.OnEnterViewDelegate)Delegate.Combine(m_onEnterView, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onEnterView = (IInmeetingViewModel.OnEnterViewDelegate)Delegate.Remove(m_onEnterView, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnEnterView()
        {
            IInmeetingViewModel.OnEnterViewDelegate handler = m_onEnterView;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Parameterless counterpart of OnEnterView; it can reach handlers even if no enter notice
        /// came first.
        /// </summary>
        public virtual event IInmeetingViewModel.OnLeaveViewDelegate OnLeaveView
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onLeaveView = (IInmeetingViewModel.OnLeaveViewDelegate)Delegate.Combine(m_onLeaveView, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onLeaveView = (IInmeetingViewModel.OnLeaveViewDelegate)Delegate.Remove(m_onLeaveView, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnLeaveView()
        {
            IInmeetingViewModel.OnLeaveViewDelegate handler = m_onLeaveView;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Parameterless notice relayed from onSwap without any arguments or state change.
        /// </summary>
        public virtual event IInmeetingViewModel.OnSwapDelegate OnSwap
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onSwap = (IInmeetingViewModel.OnSwapDelegate)Delegate.Combine(m_onSwap, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onSwap = (IInmeetingViewModel.OnSwapDelegate)Delegate.Remove(m_onSwap, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnSwap()
        {
            IInmeetingViewModel.OnSwapDelegate handler = m_onSwap;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Carries the transition type at start; the matching end event carries the same enum type
        /// so handlers can pair them by value.
        /// </summary>
        public virtual event IInmeetingViewModel.OnTransitionStartDelegate OnTransitionStart
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onTransitionStart = (IInmeetingViewModel.OnTransitionStartDelegate)Delegate.Combine(m_onTransitionStart, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onTransitionStart = (IInmeetingViewModel.OnTransitionStartDelegate)Delegate.Remove(m_onTransitionStart, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnTransitionStart(EMeetingTransitionType transitionType)
        {
            IInmeetingViewModel.OnTransitionStartDelegate handler = m_onTransitionStart;
            if (handler != null)
            {
                handler(transitionType);
            }
        }

        /// <summary>
        /// Counterpart of OnTransitionStart; the view-model keeps no record of open transitions, so
        /// an end without a start is relayed just the same.
        /// </summary>
        public virtual event IInmeetingViewModel.OnTransitionEndDelegate OnTransitionEnd
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onTransitionEnd = (IInmeetingViewModel.OnTransitionEndDelegate)Delegate.Combine(m_onTransitionEnd, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onTransitionEnd = (IInmeetingViewModel.OnTransitionEndDelegate)Delegate.Remove(m_onTransitionEnd, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnTransitionEnd(EMeetingTransitionType transitionType)
        {
            IInmeetingViewModel.OnTransitionEndDelegate handler = m_onTransitionEnd;
            if (handler != null)
            {
                handler(transitionType);
            }
        }

        /// <summary>
        /// Handlers receive the webinar name as a string; it is not stored here, so a late
        /// subscriber cannot recover it from this view-model.
        /// </summary>
        public virtual event IInmeetingViewModel.OnWaitingSessionBeginDelegate OnWaitingSessionBegin
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onWaitingSessionBegin = (IInmeetingViewModel.OnWaitingSessionBeginDelegate)Delegate.Combine(m_onWaitingSessionBegin, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onWaitingSessionBegin = (IInmeetingViewModel.OnWaitingSessionBeginDelegate)Delegate.Remove(m_onWaitingSessionBegin, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnWaitingSessionBegin(string webinarName)
        {
            IInmeetingViewModel.OnWaitingSessionBeginDelegate handler = m_onWaitingSessionBegin;
            if (handler != null)
            {
                handler(webinarName);
            }
        }

        /// <summary>
        /// Parameterless close of the waiting phase; it does not by itself raise any following
        /// phase event.
        /// </summary>
        public virtual event IInmeetingViewModel.OnWaitingSessionEndDelegate OnWaitingSessionEnd
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onWaitingSessionEnd = (IInmeetingViewModel.OnWaitingSessionEndDelegate)Delegate.Combine(m_onWaitingSessionEnd, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onWaitingSessionEnd = (IInmeetingViewModel.OnWaitingSessionEndDelegate)Delegate.Remove(m_onWaitingSessionEnd, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnWaitingSessionEnd()
        {
            IInmeetingViewModel.OnWaitingSessionEndDelegate handler = m_onWaitingSessionEnd;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Parameterless; the name is used as it stands in the engine interface.
        /// </summary>
        public virtual event IInmeetingViewModel.OnPracticSessionBeginDelegate OnPracticSessionBegin
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onPracticSessionBegin = (IInmeetingViewModel.OnPracticSessionBeginDelegate)Delegate.Combine(m_onPracticSessionBegin, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onPracticSessionBegin = (IInmeetingViewModel.OnPracticSessionBeginDelegate)Delegate.Remove(m_onPracticSessionBegin, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnPracticSessionBegin()
        {
            IInmeetingViewModel.OnPracticSessionBeginDelegate handler = m_onPracticSessionBegin;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Parameterless counterpart of OnPracticSessionBegin, relayed independently of it.
        /// </summary>
        public virtual event IInmeetingViewModel.OnPracticSessionEndDelegate OnPracticSessionEnd
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onPracticSessionEnd = (IInmeetingViewModel.OnPracticSessionEndDelegate)Delegate.Combine(m_onPracticSessionEnd, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onPracticSessionEnd = (IInmeetingViewModel.OnPracticSessionEndDelegate)Delegate.Remove(m_onPracticSessionEnd, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnPracticSessionEnd()
        {
            IInmeetingViewModel.OnPracticSessionEndDelegate handler = m_onPracticSessionEnd;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Carries the time text from the source; later changes to it arrive through
        /// OnLiveTimeUpdated, not through this event.
        /// </summary>
        public virtual event IInmeetingViewModel.OnLiveSessionBeginDelegate OnLiveSessionBegin
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onLiveSessionBegin = (IInmeetingViewModel.OnLiveSessionBeginDelegate)Delegate.Combine(m_onLiveSessionBegin, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onLiveSessionBegin = (IInmeetingViewModel.OnLiveSessionBeginDelegate)Delegate.Remove(m_onLiveSessionBegin, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnLiveSessionBegin(string timeStr)
        {
            IInmeetingViewModel.OnLiveSessionBeginDelegate handler = m_onLiveSessionBegin;
            if (handler != null)
            {
                handler(timeStr);
            }
        }

        /// <summary>
        /// Parameterless close of the live phase; time updates stop only if the source stops
        /// sending them.
        /// </summary>
        public virtual event IInmeetingViewModel.OnLiveSessionEndDelegate OnLiveSessionEnd
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onLiveSessionEnd = (IInmeetingViewModel.OnLiveSessionEndDelegate)Delegate.Combine(m_onLiveSessionEnd, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onLiveSessionEnd = (IInmeetingViewModel.OnLiveSessionEndDelegate)Delegate.Remove(m_onLiveSessionEnd, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnLiveSessionEnd()
        {
            IInmeetingViewModel.OnLiveSessionEndDelegate handler = m_onLiveSessionEnd;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Fires once for each time update the source sends; the string is passed on without
        /// parsing, so its format is whatever the source produces.
        /// </summary>
        public virtual event IInmeetingViewModel.OnLiveTimeUpdatedDelegate OnLiveTimeUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onLiveTimeUpdated = (IInmeetingViewModel.OnLiveTimeUpdatedDelegate)Delegate.Combine(m_onLiveTimeUpdated, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onLiveTimeUpdated = (IInmeetingViewModel.OnLiveTimeUpdatedDelegate)Delegate.Remove(m_onLiveTimeUpdated, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnLiveTimeUpdated(string timeStr)
        {
            IInmeetingViewModel.OnLiveTimeUpdatedDelegate handler = m_onLiveTimeUpdated;
            if (handler != null)
            {
                handler(timeStr);
            }
        }

        /// <summary>
        /// Parameterless start of the debrief phase, relayed as received.
        /// </summary>
        public virtual event IInmeetingViewModel.OnDebriefSessionBeginDelegate OnDebriefSessionBegin
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onDebriefSessionBegin = (IInmeetingViewModel.OnDebriefSessionBeginDelegate)Delegate.Combine(m_onDebriefSessionBegin, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onDebriefSessionBegin = (IInmeetingViewModel.OnDebriefSessionBeginDelegate)Delegate.Remove(m_onDebriefSessionBegin, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnDebriefSessionBegin()
        {
            IInmeetingViewModel.OnDebriefSessionBeginDelegate handler = m_onDebriefSessionBegin;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Parameterless end of the debrief phase, relayed as received.
        /// </summary>
        public virtual event IInmeetingViewModel.OnDebriefSessionEndDelegate OnDebriefSessionEnd
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onDebriefSessionEnd = (IInmeetingViewModel.OnDebriefSessionEndDelegate)Delegate.Combine(m_onDebriefSessionEnd, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onDebriefSessionEnd = (IInmeetingViewModel.OnDebriefSessionEndDelegate)Delegate.Remove(m_onDebriefSessionEnd, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnDebriefSessionEnd()
        {
            IInmeetingViewModel.OnDebriefSessionEndDelegate handler = m_onDebriefSessionEnd;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Handlers receive the error enum value unchanged; no exception is thrown by the
        /// view-model for any error code.
        /// </summary>
        public virtual event IInmeetingViewModel.OnWebinarErrorDelegate OnWebinarError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onWebinarError = (IInmeetingViewModel.OnWebinarErrorDelegate)Delegate.Combine(m_onWebinarError, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onWebinarError = (IInmeetingViewModel.OnWebinarErrorDelegate)Delegate.Remove(m_onWebinarError, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnWebinarError(EWebinarError errorCode)
        {
            IInmeetingViewModel.OnWebinarErrorDelegate handler = m_onWebinarError;
            if (handler != null)
            {
                handler(errorCode);
            }
        }

        /// <summary>
        /// Parameterless notice relayed from onLeaveMeetingErrorPage; leaveMeeting is not called as
        /// a result of it.
        /// </summary>
        public virtual event IInmeetingViewModel.OnLeaveMeetingErrorPageDelegate OnLeaveMeetingErrorPage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onLeaveMeetingErrorPage = (IInmeetingViewModel.OnLeaveMeetingErrorPageDelegate)Delegate.Combine(m_onLeaveMeetingErrorPage, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onLeaveMeetingErrorPage = (IInmeetingViewModel.OnLeaveMeetingErrorPageDelegate)Delegate.Remove(m_onLeaveMeetingErrorPage, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnLeaveMeetingErrorPage()
        {
            IInmeetingViewModel.OnLeaveMeetingErrorPageDelegate handler = m_onLeaveMeetingErrorPage;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Delivers all three counts in one call; for example a summary of 3, 0, 1 reaches handlers
        /// as raiseHandCount 3, speedUpCount 0, slowDownCount 1.
        /// </summary>
        public virtual event IInmeetingViewModel.OnReactionSummaryDelegate OnReactionSummary
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onReactionSummary = (IInmeetingViewModel.OnReactionSummaryDelegate)Delegate.Combine(m_onReactionSummary, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onReactionSummary = (IInmeetingViewModel.OnReactionSummaryDelegate)Delegate.Remove(m_onReactionSummary, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnReactionSummary(int raiseHandCount, int speedUpCount, int slowDownCount)
        {
            IInmeetingViewModel.OnReactionSummaryDelegate handler = m_onReactionSummary;
            if (handler != null)
            {
                handler(raiseHandCount, speedUpCount, slowDownCount);
            }
        }

        /// <summary>
        /// The event object and its hidden flag are delivered together, so handlers can decide in
        /// one place whether to show it.
        /// </summary>
        public virtual event IInmeetingViewModel.OnReactionNotificationDelegate OnReactionNotification
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onReactionNotification = (IInmeetingViewModel.OnReactionNotificationDelegate)Delegate.Combine(m_onReactionNotification, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onReactionNotification = (IInmeetingViewModel.OnReactionNotificationDelegate)Delegate.Remove(m_onReactionNotification, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnReactionNotification(RoomsUiEvent uiEvent, [MarshalAs(UnmanagedType.U1)] bool isHidden)
        {
            IInmeetingViewModel.OnReactionNotificationDelegate handler = m_onReactionNotification;
            if (handler != null)
            {
                handler(uiEvent, isHidden);
            }
        }

        /// <summary>
        /// Relays the end-to-end encryption flag; dynamicE2ee is the separate call that asks the
        /// source to change it.
        /// </summary>
        public virtual event IInmeetingViewModel.OnE2eeUpdateDelegate OnE2eeUpdate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onE2eeUpdate = (IInmeetingViewModel.OnE2eeUpdateDelegate)Delegate.Combine(m_onE2eeUpdate, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onE2eeUpdate = (IInmeetingViewModel.OnE2eeUpdateDelegate)Delegate.Remove(m_onE2eeUpdate, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnE2eeUpdate([MarshalAs(UnmanagedType.U1)] bool isE2eeEnabled)
        {
            IInmeetingViewModel.OnE2eeUpdateDelegate handler = m_onE2eeUpdate;
            if (handler != null)
            {
                handler(isE2eeEnabled);
            }
        }

        /// <summary>
        /// Relays the caption enable flag; getCcEnabled reads the same setting from the source on
        /// demand.
        /// </summary>
        public virtual event IInmeetingViewModel.OnEnableCcDelegate OnEnableCc
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onEnableCc = (IInmeetingViewModel.OnEnableCcDelegate)Delegate.Combine(m_onEnableCc, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onEnableCc = (IInmeetingViewModel.OnEnableCcDelegate)Delegate.Remove(m_onEnableCc, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnEnableCc([MarshalAs(UnmanagedType.U1)] bool isCcEnabled)
        {
            IInmeetingViewModel.OnEnableCcDelegate handler = m_onEnableCc;
            if (handler != null)
            {
                handler(isCcEnabled);
            }
        }

        /// <summary>
        /// Handlers all share the single list instance supplied by the source; getCcEvent fetches a
        /// list from the source independently of this event.
        /// </summary>
        public virtual event IInmeetingViewModel.OnCcEventDelegate OnCcEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onCcEvent = (IInmeetingViewModel.OnCcEventDelegate)Delegate.Combine(m_onCcEvent, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onCcEvent = (IInmeetingViewModel.OnCcEventDelegate)Delegate.Remove(m_onCcEvent, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnCcEvent(List<TranscriptEventItem> eventData)
        {
            IInmeetingViewModel.OnCcEventDelegate handler = m_onCcEvent;
            if (handler != null)
            {
                handler(eventData);
            }
        }

        /// <summary>
        /// Layout and text size arrive as one update, so a handler never sees one changed without
        /// the other.
        /// </summary>
        public virtual event IInmeetingViewModel.OnCcSettingUpdateDelegate OnCcSettingUpdate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onCcSettingUpdate = (IInmeetingViewModel.OnCcSettingUpdateDelegate)Delegate.Combine(m_onCcSettingUpdate, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onCcSettingUpdate = (IInmeetingViewModel.OnCcSettingUpdateDelegate)Delegate.Remove(m_onCcSettingUpdate, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnCcSettingUpdate(ClosedCaptionsLayoutType layout, ClosedCaptionsTextSize textSize)
        {
            IInmeetingViewModel.OnCcSettingUpdateDelegate handler = m_onCcSettingUpdate;
            if (handler != null)
            {
                handler(layout, textSize);
            }
        }

        /// <summary>
        /// Relays the cable flag as received; no HDMI state is kept in the view-model itself.
        /// </summary>
        public virtual event IInmeetingViewModel.OnNoHdmiCableDelegate OnNoHdmiCable
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onNoHdmiCable = (IInmeetingViewModel.OnNoHdmiCableDelegate)Delegate.Combine(m_onNoHdmiCable, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onNoHdmiCable = (IInmeetingViewModel.OnNoHdmiCableDelegate)Delegate.Remove(m_onNoHdmiCable, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnNoHdmiCable([MarshalAs(UnmanagedType.U1)] bool isNoHdmiCable)
        {
            IInmeetingViewModel.OnNoHdmiCableDelegate handler = m_onNoHdmiCable;
            if (handler != null)
            {
                handler(isNoHdmiCable);
            }
        }

        /// <summary>
        /// Relays the audio-share flag; isEnableShareHDMIAudio reads the current value from the
        /// source.
        /// </summary>
        public virtual event IInmeetingViewModel.OnEnableShareHDMIAudioUpdatedDelegate OnEnableShareHDMIAudioUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onEnableShareHDMIAudioUpdated = (IInmeetingViewModel.OnEnableShareHDMIAudioUpdatedDelegate)Delegate.Combine(m_onEnableShareHDMIAudioUpdated, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onEnableShareHDMIAudioUpdated = (IInmeetingViewModel.OnEnableShareHDMIAudioUpdatedDelegate)Delegate.Remove(m_onEnableShareHDMIAudioUpdated, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnEnableShareHDMIAudioUpdated([MarshalAs(UnmanagedType.U1)] bool isEnable)
        {
            IInmeetingViewModel.OnEnableShareHDMIAudioUpdatedDelegate handler = m_onEnableShareHDMIAudioUpdated;
            if (handler != null)
            {
                handler(isEnable);
            }
        }

        /// <summary>
        /// Three flags in one call; handlers must take them in the order signaled, manual support,
        /// then auto.
        /// </summary>
        public virtual event IInmeetingViewModel.OnHdmiCaptureVideoDeviceStatusChangedDelegate OnHdmiCaptureVideoDeviceStatusChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onHdmiCaptureVideoDeviceStatusChanged = (IInmeetingViewModel.OnHdmiCaptureVideoDeviceStatusChangedDelegate)Delegate.Combine(m_onHdmiCaptureVideoDeviceStatusChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onHdmiCaptureVideoDeviceStatusChanged = (IInmeetingViewModel.OnHdmiCaptureVideoDeviceStatusChangedDelegate)Delegate.Remove(m_onHdmiCaptureVideoDeviceStatusChanged, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnHdmiCaptureVideoDeviceStatusChanged([MarshalAs(UnmanagedType.U1)] bool isHDMICaptureDeviceSignaled, [MarshalAs(UnmanagedType.U1)] bool isSupportManualHdmi, [MarshalAs(UnmanagedType.U1)] bool isAutoHdmi)
        {
            IInmeetingViewModel.OnHdmiCaptureVideoDeviceStatusChangedDelegate handler = m_onHdmiCaptureVideoDeviceStatusChanged;
            if (handler != null)
            {
                handler(isHDMICaptureDeviceSignaled, isSupportManualHdmi, isAutoHdmi);
            }
        }

        /// <summary>
        /// Relays the connection status enum; repeated values reach handlers each time because
        /// nothing here compares them.
        /// </summary>
        public virtual event IInmeetingViewModel.OnRoomConnectionStatusUpdateDelegate OnRoomConnectionStatusUpdate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onRoomConnectionStatusUpdate = (IInmeetingViewModel.OnRoomConnectionStatusUpdateDelegate)Delegate.Combine(m_onRoomConnectionStatusUpdate, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onRoomConnectionStatusUpdate = (IInmeetingViewModel.OnRoomConnectionStatusUpdateDelegate)Delegate.Remove(m_onRoomConnectionStatusUpdate, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnRoomConnectionStatusUpdate(EMeetingRoomConnectionStatus status)
        {
            IInmeetingViewModel.OnRoomConnectionStatusUpdateDelegate handler = m_onRoomConnectionStatusUpdate;
            if (handler != null)
            {
                handler(status);
            }
        }

        /// <summary>
        /// Handlers receive the speaker reference from the source; it may differ from a later
        /// getCurrentSpeakingParticipant result if the speaker changes in between.
        /// </summary>
        public virtual event IInmeetingViewModel.OnSpeakingParticipantUpdateDelegate OnSpeakingParticipantUpdate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onSpeakingParticipantUpdate = (IInmeetingViewModel.OnSpeakingParticipantUpdateDelegate)Delegate.Combine(m_onSpeakingParticipantUpdate, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onSpeakingParticipantUpdate = (IInmeetingViewModel.OnSpeakingParticipantUpdateDelegate)Delegate.Remove(m_onSpeakingParticipantUpdate, value);
                GC.KeepAlive(this);
            }
        }
        

        [SpecialName]
        protected virtual void raise_OnSpeakingParticipantUpdate(DranoNex.IParticipantViewModel speaker)
        {
            IInmeetingViewModel.OnSpeakingParticipantUpdateDelegate handler = m_onSpeakingParticipantUpdate;
            if (handler != null)
            {
                // Same synchronous, in-order invocation as every other raise method above; an
                // exception here propagates back into the sink callback.
                handler(speaker);
            }
        }

        #endregion

        #region CPPMethodGenerator Method Definitions


        /// <summary>
        /// Lowercase twin of Init; every method from here on is a direct call on m_source followed
        /// by GC.KeepAlive.
        /// </summary>
        public virtual void init()
        {
            m_source.init();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Cleans the source without detaching the sink, the same as Clean; only Dispose also
        /// removes the sink and drops the source.
        /// </summary>
        public virtual void clean()
        {
            m_source.clean();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Passes an outside sink straight to the source; it is not stored in m_delegate, so
        /// neither ReleaseSource nor SetViewModelSource will remove it.
        /// </summary>
        public virtual void addSink(IInmeetingViewModelSink sink)
        {
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards removal of any sink to the source; how an unknown sink is handled is decided by
        /// the source.
        /// </summary>
        public virtual void removeSink(IInmeetingViewModelSink sink)
        {
            m_source.removeSink(sink);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The id is forwarded unchanged; the outcome arrives later as callbacks relayed through
        /// the sink, such as OnMeetingConnecting or OnMeetingState.
        /// </summary>
        public virtual void joinMeeting(string meetingId)
        {
            m_source.joinMeeting(meetingId);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwarded with no arguments; any resulting state changes come back through the sink's
        /// callbacks.
        /// </summary>
        public virtual void recoverMeeting()
        {
            m_source.recoverMeeting();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Queries the source each time; nothing from OnMuteUpdated is cached here to answer from.
        /// </summary>
        public virtual bool isMute()
        {
            bool result = m_source.isMute();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Same direct query as isMute, for the video flag.
        /// </summary>
        public virtual bool isVideoOn()
        {
            bool result = m_source.isVideoOn();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Reads the status from the source; the value may have changed since the last
        /// OnRecordingStatus event.
        /// </summary>
        public virtual ERecordingStatus getRecordingStatus()
        {
            ERecordingStatus result = m_source.getRecordingStatus();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Returns the source's value as a long without conversion; the unit is whatever the source
        /// uses.
        /// </summary>
        public virtual long getRecordingDuration()
        {
            long result = m_source.getRecordingDuration();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Backs the ParticipantCount getter, which calls this and stores the result in
        /// m_participantCount.
        /// </summary>
        public virtual int getParticipantCount()
        {
            int result = m_source.getParticipantCount();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// A separate query from getParticipantCount; its result is not written to ParticipantCount
        /// or its backing field.
        /// </summary>
        public virtual int getDisplayParticipantCount()
        {
            int result = m_source.getDisplayParticipantCount();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Forwards the requested audio state; confirmation, if any, comes back as OnMuteUpdated.
        /// </summary>
        public virtual void setAudioMuteStatus(bool status)
        {
            m_source.setAudioMuteStatus(status);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Forwards the requested video state; confirmation, if any, comes back as OnVideoUpdate.
        /// </summary>
        public virtual void setVideoMuteStatus(bool status)
        {
            m_source.setVideoMuteStatus(status);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the source's string as is, so null or empty values pass straight through.
        /// </summary>
        public virtual String getMeetingId()
        {
            string result = m_source.getMeetingId();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Only forwards the request; the sink stays registered, so events the source sends while
        /// leaving are still relayed.
        /// </summary>
        public virtual void leaveMeeting()
        {
            m_source.leaveMeeting();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The id is forwarded unchanged and no result is returned.
        /// </summary>
        public virtual void bindDisplayInfo(String id)
        {
            m_source.bindDisplayInfo(id);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the room type enum directly from the source.
        /// </summary>
        public virtual ERoomType getCurrentRoomType()
        {
            ERoomType result = m_source.getCurrentRoomType();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Returns the source's string as is, with no default for a missing name.
        /// </summary>
        public virtual string getBreakoutRoomName()
        {
            string result = m_source.getBreakoutRoomName();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Both flags are bool, video first then mute; swapping the arguments at a call site
        /// compiles but sets the wrong states.
        /// </summary>
        public virtual void setMediaStatus(bool isVideo, bool isMute)
        {
            m_source.setMediaStatus(isVideo, isMute);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the count for one reaction kind; OnReactionSummary delivers three such counts
        /// together.
        /// </summary>
        public virtual int getReactionSummary(EReactionAction reaction)
        {
            int result = m_source.getReactionSummary(reaction);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Returns the source's chat object directly; it is not wrapped or cached by this
        /// view-model.
        /// </summary>
        public virtual DranoNex.IChatViewModel getChatViewModel()
        {
            DranoNex.IChatViewModel result = m_source.getChatViewModel();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Forwards the requested switch status; the resulting state is reported through
        /// OnE2eeUpdate.
        /// </summary>
        public virtual void dynamicE2ee(EE2eeSwitchStatus e2eeStatus)
        {
            m_source.dynamicE2ee(e2eeStatus);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Reads the caption flag from the source rather than from the last OnEnableCc value.
        /// </summary>
        public virtual bool getCcEnabled()
        {
            bool result = m_source.getCcEnabled();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Returns the list obtained from the source; the caller gets that reference, not a copy
        /// made here.
        /// </summary>
        public virtual List<TranscriptEventItem> getCcEvent()
        {
            List<TranscriptEventItem> result = m_source.getCcEvent();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Direct read of the caption layout, matching the first value carried by
        /// OnCcSettingUpdate.
        /// </summary>
        public virtual ClosedCaptionsLayoutType getCcLayoutType()
        {
            ClosedCaptionsLayoutType result = m_source.getCcLayoutType();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Direct read of the caption text size, matching the second value carried by
        /// OnCcSettingUpdate.
        /// </summary>
        public virtual ClosedCaptionsTextSize getCcTextSize()
        {
            ClosedCaptionsTextSize result = m_source.getCcTextSize();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Direct read of the HDMI audio-share flag reported by OnEnableShareHDMIAudioUpdated.
        /// </summary>
        public virtual bool isEnableShareHDMIAudio()
        {
            bool result = m_source.isEnableShareHDMIAudio();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Queried fresh from the source on every call; no sharing state is kept here.
        /// </summary>
        public virtual bool isLocalSharing()
        {
            bool result = m_source.isLocalSharing();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Returns the source's current speaker, which can be newer than the last
        /// OnSpeakingParticipantUpdate delivered.
        /// </summary>
        public virtual DranoNex.IParticipantViewModel getCurrentSpeakingParticipant()
        {
            DranoNex.IParticipantViewModel result = m_source.getCurrentSpeakingParticipant();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Used only by the parameterless constructor; the engine object comes from the interface's
        /// static factory.
        /// </summary>
        private DranoNex.IInmeetingViewModel CreateTargetInstance()
        {
            DranoNex.IInmeetingViewModel result = DranoNex.IInmeetingViewModel.createInstance();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Standard dispose pattern. When disposing is true (explicit Dispose), the engine source is
        /// detached and cleaned. When it is false, nothing is released, because the source is a
        /// managed reference whose lifetime is not decided here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // ReleaseSource drops the source's registration of the sink, but the sink itself
                // is not disposed, so its back-reference to this view-model remains set.
                ReleaseSource();
            }
        }

        public void Dispose()
        {
            // Runs the release path first; a repeated Dispose reaches ReleaseSource again, which
            // returns at its null test.
            Dispose(true);
            // The class declares no finalizer; the call keeps the standard pattern for derived
            // types that might add one.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }


        #endregion

    }

}

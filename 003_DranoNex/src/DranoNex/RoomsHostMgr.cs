/*
 * Declares the managed contracts between UI code and the native room-host view models, plus the
 * calendar-event objects those models return. Each view model comes as a pair: a Native interface
 * with init, clean, addSink and removeSink plus its queries and commands, and a Sink interface of
 * callbacks registered through that addSink and removed through removeSink. Many commands return
 * void, and their results surface as sink callbacks rather than return values. Booleans cross the
 * interop boundary as single bytes through MarshalAs U1. The internal 16-byte structs marked
 * NativeCppClassAttribute give managed code an opaque handle-sized view of native C++ types.
 */
namespace DranoNex
{
    using System.Runtime.InteropServices;
    
    
    #region Interface Definitions
    
    
    /// <summary>
    /// A calendar event as handed to the UI by IRoomHomeViewModelNative.getCardViewEvent. Most
    /// fields come as get/set pairs, while several flags such as getIsCurrentHourEvent and
    /// getIsMultipleDaysEvent have no setter, so their values come only from the implementation.
    /// Attendees and join actions are reached through the IJoinNowEventAttendee and
    /// IJoinNowEventAction objects it returns.
    /// </summary>
    public interface IJoinNowEvent
    {
        
        /// <summary>
        /// Each attendee is an interface object with its own setters, so attendee details can be
        /// changed without replacing this list.
        /// </summary>
        System.Collections.Generic.List<IJoinNowEventAttendee> getAttendees();
        
        void setAttendees(System.Collections.Generic.List<IJoinNowEventAttendee> attendees);
        
        /// <summary>
        /// The event identifier and the instance identifier below are separate values, so matching
        /// code has to pick the one it needs.
        /// </summary>
        string getEventIdentifier();
        
        void setEventIdentifier(string eventIdentifier);
        
        string getEventInstanceIdentifier();
        
        void setEventInstanceIdentifier(string eventInstanceIdentifier);
        
        /// <summary>
        /// No setter exists, so the event type is whatever the implementation assigned when it
        /// built the event.
        /// </summary>
        EJoinNowEventType getEventType();
        
        string getTitle();
        
        void setTitle(string eventTitle);
        
        string getLocation();
        
        void setLocation(string eventLocation);
        
        void setConferenceData(string conferenceData);
        
        string getConferenceData();
        
        string getNotes();
        
        void setNotes(string eventNotes);
        
        string getColor();
        
        void setColor(string eventColor);
        
        /// <summary>
        /// Times are plain long values. The contract fixes no unit or epoch, so compare them only
        /// with times taken from events of the same source.
        /// </summary>
        long getStartTime();
        
        void setStartTime(long startTime);
        
        long getEndTime();
        
        void setEndTime(long endTime);
        
        /// <summary>
        /// This split start/end pair is declared apart from getStartTime/getEndTime, and the
        /// contract does not link setting one pair to the other.
        /// </summary>
        long getSplitStartTime();
        
        void setSplitStartTime(long startTime);
        
        long getSplitEndTime();
        
        void setSplitEndTime(long endTime);
        
        /// <summary>
        /// MarshalAs U1 makes the bool cross the boundary as one byte, zero meaning false, instead
        /// of the default four-byte form. The same attribute appears on every bool in this file.
        /// This flag is kept apart from getIsAllDay, so an event can carry both a directly set
        /// all-day flag and one set from its times.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isAllDayCalculatedByTime();
        
        void setIsAllDayCalculatedByTime([MarshalAs(UnmanagedType.U1)] bool isAllDay);
        
        /// <summary>
        /// The full list of join actions. getEventActionByType is the lookup for a single action of
        /// a given type.
        /// </summary>
        System.Collections.Generic.List<IJoinNowEventAction> getEventActions();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsAllDay();
        
        void setIsAllDay([MarshalAs(UnmanagedType.U1)] bool isAllDay);
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsCurrentHourEvent();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsMultipleDaysEvent();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsUserAcceptedEvent();
        
        void setIsUserAcceptedEvent([MarshalAs(UnmanagedType.U1)] bool userAcceptEvent);
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getHasMultiAttendees();
        
        void setHasMultiAttendees([MarshalAs(UnmanagedType.U1)] bool multiAttendees);
        
        long getAlertTime();
        
        void setAlertTime(long alertTime);
        
        /// <summary>
        /// Returns one action for the requested type instead of a list. What a missing type yields
        /// is left to the implementation.
        /// </summary>
        IJoinNowEventAction getEventActionByType(EJoinNowEventActionType actionType);
        
        /// <summary>
        /// The setter stores a plain list, but this getter takes a filterMe flag, so what a caller
        /// reads back can depend on that flag as well as on getMyEmail.
        /// </summary>
        System.Collections.Generic.List<string> getReplyEmails([MarshalAs(UnmanagedType.U1)] bool filterMe);
        
        void setReplyEmails(System.Collections.Generic.List<string> replyEmails);
        
        string getMyEmail();
        
        void setMyEmail(string email);
        
        void setEventStatus(EJoinNowEventStatus status);
        
        EJoinNowEventStatus getEventStatus();
        
        void setIsCurrentUserOrganizer([MarshalAs(UnmanagedType.U1)] bool organizer);
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsCurrentUserOrganizer();
        
        void setOrganizer(string organizer);
        
        string getOrganizer();
        
        void setOrganizerName(string organizerName);
        
        string getOrganizerName();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsHighLight();
        
        void setIsHighLight([MarshalAs(UnmanagedType.U1)] bool isHighLight);
        
        void setIsRepeated([MarshalAs(UnmanagedType.U1)] bool repeated);
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsRepeated();
        
        /// <summary>
        /// The contact accessors below take a long index, and getContactSize reports the contact
        /// count. The contract states no behaviour for an index outside that count.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isDeviceContact(long index);
        
        string getContactRawId(long index);
        
        string getContactInitialsAvatarName(long index);
        
        /// <summary>
        /// The colour comes back as a long whose encoding is not stated here.
        /// </summary>
        long getContactHeadshotColor(long index);
        
        /// <summary>
        /// The size argument selects the photo variant. This name, like every member name here,
        /// must be used exactly as declared by implementers and callers.
        /// </summary>
        string getConstactPhotoUriWithSize(long index, int size);
        
        long getContactSize();
        
        ECalendarProviderId getCalendarProvider();
        
        void setCalendarProvider(ECalendarProviderId provider);
        
        string getCalendarId();
        
        void setCalendarId(string calendarId);
        
        string getExternalEventIdentifier();
        
        void setExternalEventIdentifier(string eventIdentifier);
        
        /// <summary>
        /// This getter has no "get" prefix, but it pairs with setMeetingDisplayStyle below.
        /// </summary>
        EMeetingDisplayStyle meetingDisplayStyle();
        
        void setMeetingDisplayStyle(EMeetingDisplayStyle displayStyle);
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isRecurringMeeting();
        
        string getHostId();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isOtherBrandMeeting();
        
        EEventMeetingType meetingType();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isPrivateMeeting();
        
        /// <summary>
        /// The ETag is an opaque string set and returned as-is through this pair.
        /// </summary>
        void setETag(string etag);
        
        string getETag();
    }
    
    /// <summary>
    /// A read-only description of one way to join an event's meeting. Every member is a
    /// parameterless getter except getDialinURLScheme, which builds a string from the phone number
    /// and meeting code the caller passes.
    /// </summary>
    public interface IJoinNowEventAction
    {
        
        EJoinNowEventActionType getActionType();
        
        string getActionName();
        
        string getMeetingAppName();
        
        string getDialinPostfix();
        
        string getMeetingCode();
        
        string getMeetingTypeName();
        
        string getMeetingPassword();
        
        string getMeetingPasswordPstn();
        
        string getMeetingToken();
        
        string getMeetingBrandId();
        
        string getOriginalMeetingURL();
        
        /// <summary>
        /// This list and the three after it describe the same action for different uses: display,
        /// SIP, display for the current country, and execution. Their element order and format are
        /// set by the implementation.
        /// </summary>
        System.Collections.Generic.List<string> getActionDisplayInfo();
        
        System.Collections.Generic.List<string> getActionSIPInfo();
        
        System.Collections.Generic.List<string> getCurrentCountryActionDisplayInfo();
        
        System.Collections.Generic.List<string> getActionExecuteInfo();
        
        /// <summary>
        /// Takes the number and code from the caller rather than from getMeetingCode, so a caller
        /// can build a scheme for any listed dial-in number.
        /// </summary>
        string getDialinURLScheme(string phoneNumber, string meetingCode);
        
        string getMeetingUUID();
        
        string getSipProvider();
    }
    
    /// <summary>
    /// One attendee of an IJoinNowEvent, holding email, name and acceptance as mutable strings.
    /// </summary>
    public interface IJoinNowEventAttendee
    {
        
        void setEmail(string email);
        
        string getEmail();
        
        void setName(string name);
        
        string getName();
        
        /// <summary>
        /// Acceptance is a free-form string rather than an enum, so any comparison against it must
        /// use the implementation's exact text.
        /// </summary>
        void setAcceptance(string acceptance);
        
        string getAcceptance();
    }
    
    /// <summary>
    /// Drives the local camera preview. Frames and camera state reach the UI through
    /// ILocalParticipantViewModelSink.
    /// </summary>
    public interface ILocalParticipantViewModelNative
    {
        
        void init();
        
        void clean();
        
        void addSink(ILocalParticipantViewModelSink sink);
        
        void removeSink(ILocalParticipantViewModelSink sink);
        
        void startLocalCameraPreview();
        
        void stopLocalCameraPreview();
        
        /// <summary>
        /// Declared apart from stopLocalCameraPreview, so the contract lets rendering be stopped as
        /// a step of its own.
        /// </summary>
        void stopLocalCameraRendering();
        
        /// <summary>
        /// The preview is exposed through an IViewPortViewModel rather than as raw frames. Raw
        /// frames arrive through the sink's onLocalVideoframeUpdated.
        /// </summary>
        IViewPortViewModel getLocalPreviewViewPort();
    }
    
    public interface ILocalParticipantViewModelSink
    {
        
        /// <summary>
        /// A frame arrives as three planes, each given as a 64-bit value with its stride, plus the
        /// frame width and height. The plane values are plain longs, so the receiver has to
        /// interpret them itself.
        /// </summary>
        void onLocalVideoframeUpdated(long yptr, int yStride, long uptr, int uStride, long v, int vStride, int width, int height);
        
        void onCameraState(CameraState state);
    }
    
    /// <summary>
    /// Size=16 fixes the managed view of this native object at 16 bytes. The single long gives it
    /// 8-byte alignment, and nothing in the struct reads it, so managed code treats the struct as
    /// opaque. The other structs marked NativeCppClassAttribute below use the same layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=16)]
    [System.Runtime.CompilerServices.NativeCppClassAttribute()]
    internal struct ILocalParticipantViewModelSinkCsCppImpl
    {
        
        private long alignment;
    }
    
    /// <summary>
    /// Resolves a UI string from a key. What an unknown key returns is up to the implementation.
    /// </summary>
    public interface ILocalizationProvider
    {
        
        string getLocaleString(string key);
    }
    
    [StructLayout(LayoutKind.Sequential, Size=16)]
    [System.Runtime.CompilerServices.NativeCppClassAttribute()]
    internal struct ILocalizationProviderCsCppImpl
    {
        
        private long alignment;
    }
    
    public partial interface INativeProviderCenter
    {
        
        /// <summary>
        /// Hands out the device-info provider. Callers must use the member name exactly as
        /// declared.
        /// </summary>
        IDeviceInfoProvider getDeivceInfoProvider();
        
        IHostIpcProvider getHostIpcProvider();
    }
    
    /// <summary>
    /// Per-participant state for an operation panel, read through many boolean getters. Its sink
    /// carries only two callbacks, so most changes have to be picked up by re-reading these
    /// getters.
    /// </summary>
    public interface IParticipantOperationViewModelNative
    {
        
        void init();
        
        void clean();
        
        void addSink(IParticipantOperationViewModelSink sink);
        
        void removeSink(IParticipantOperationViewModelSink sink);
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isMe();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isHost();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isModerator();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isGuest();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isOnHold();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isScreenSharing();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isWhiteBoardSharing();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isAudioLocked();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isVideoLocked();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isVideoMute();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isAudioMute();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isVideoDeviceDisconnected();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isAudioDeviceDisconnected();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isDailIn();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isRoomExtension();
        
        string getPid();
        
        string getName();
        
        string getHeadshotUrl();
        
        /// <summary>
        /// A sized variant of getHeadshotUrl. The int size is passed straight to the
        /// implementation.
        /// </summary>
        string getHeadshotUrlWithSize(int size);
        
        string getInitialsAvatarName();
        
        long getHeadshotColor();
        
        ENqiStatus getNqiStatus();
    }
    
    /// <summary>
    /// Only the headshot URL change carries a value. onParticipantUpdate carries none, so a
    /// listener must re-read the getters it needs whenever that callback arrives.
    /// </summary>
    public interface IParticipantOperationViewModelSink
    {
        
        void onHeadShotUrlUpdated(string headurl);
        
        void onParticipantUpdate();
    }
    
    [StructLayout(LayoutKind.Sequential, Size=16)]
    [System.Runtime.CompilerServices.NativeCppClassAttribute()]
    internal struct IParticipantOperationViewModelSinkCsCppImpl
    {
        
        private long alignment;
    }
    
    /// <summary>
    /// Participant state for a tile or list entry. Unlike the operation view model, its sink
    /// reports most changes with the new value attached.
    /// </summary>
    public interface IParticipantViewModelNative
    {
        
        void init();
        
        void clean();
        
        void addSink(IParticipantViewModelSink sink);
        
        void removeSink(IParticipantViewModelSink sink);
        
        string getName();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isAvaDelegate();
        
        /// <summary>
        /// The model id is a long, separate from the string pid returned by getPid.
        /// </summary>
        long getModelId();
        
        string getPid();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isMute();
        
        EAudioStatus getAudioStatus();
        
        EAudioConnectionState getAudioConnectionState();
        
        string getHeadshotUrl();
        
        long getHeadshotColor();
        
        string getInitialsAvatarName();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isMe();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isWebinarSpeaker();
        
        EReactionAction getReactionFeedback();
        
        string getReactionFeeling();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isRoomExtension();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isDailIn();
        
        ENqiStatus getNqiStatus();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isScreenSharing();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isWhiteboardSharing();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsMobileUser();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getMediaReconnection();
    }
    
    /// <summary>
    /// Each callback here carries the new value. Mute, screen-sharing, whiteboard and
    /// media-reconnection state have no callback, so they have to be read through
    /// IParticipantViewModelNative's getters.
    /// </summary>
    public interface IParticipantViewModelSink
    {
        
        void onNameUpdated(string name);
        
        void onAudioUpdate(EAudioStatus audioStatus);
        
        void onAudioConnectionStateUpdate(EAudioConnectionState state);
        
        void onHeadShotUrlUpdated(string headurl);
        
        void onInitialsAvatarNameUpdated(string avatarName);
        
        void onNqiDataUpdate(ENqiStatus status);
        
        void onUpdateReactionFeedback(EReactionAction feedback);
        
        void onUpdateReactionFeeling(string feeling);
        
        void onIsMobileUserUpdated([MarshalAs(UnmanagedType.U1)] bool isMobileUser);
        
        void onIsRoomExtensionUpdated([MarshalAs(UnmanagedType.U1)] bool isRoomExtension);
    }
    
    [StructLayout(LayoutKind.Sequential, Size=16)]
    [System.Runtime.CompilerServices.NativeCppClassAttribute()]
    internal struct IParticipantViewModelSinkCsCppImpl
    {
        
        private long alignment;
    }
    
    /// <summary>
    /// Application-wide room state and commands, covering display info, dimming and attract mode,
    /// branding, screen mirroring, regional settings, feature flags, digital signage, session and
    /// call ids, and restart. Its sink reports many of these changes back.
    /// </summary>
    public interface IRoomApplicationViewModelNative
    {
        
        void addSink(IRoomApplicationViewModelSink sink);
        
        void removeSink(IRoomApplicationViewModelSink sink);
        
        void init();
        
        void clean();
        
        string getUserDisplayName();
        
        string getUserEmail();
        
        string getHostAppVersionCode();
        
        string getIpAddressType();
        
        string getMircophoneModel();
        
        string getSpeakersModel();
        
        string getCameraModel();
        
        string getSpeakersConnectionType();
        
        string getMircophoneConnectionType();
        
        LoginStatus getLoginStatus();
        
        /// <summary>
        /// The current list of monitors. Later changes arrive through the sink's
        /// onChangeDisplayInfo with a fresh list of the same element type.
        /// </summary>
        System.Collections.Generic.List<RoomsMonitorInfo> getDisplayInfo();
        
        string getApplicationDir();
        
        void doDisplayNumChanged();
        
        void setKeepAwake([MarshalAs(UnmanagedType.U1)] bool isOn);
        
        void active();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isDim();
        
        /// <summary>
        /// The timeout is given as a long count of seconds.
        /// </summary>
        void setAttractModeTimer(long seconds);
        
        string getUserBrandId();
        
        string getMeetingBrandId();
        
        string getUiResourcePathById(string brandId);
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isRcBrand(string brandId);
        
        string getBrandDomainShareUrl();
        
        string getMeetingShareUrl();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isAttractModeEnable();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isDsModeEnabledBySw();
        
        /// <summary>
        /// Takes a device name and a list of long values named lstHwnd. The bool result reports
        /// whether the mirror started, and stopScreenMirror below is the matching stop call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool startScreenMirror(string deviceName, System.Collections.Generic.List<long> lstHwnd);
        
        void stopScreenMirror();
        
        void setDefaultMeetingName(string name);
        
        void setMeetingTonesPath(EToneType toneType, string tonePath);
        
        void setDSMode([MarshalAs(UnmanagedType.U1)] bool isDSMode);
        
        string getCurrentBgImage();
        
        void setControllerMaskInfo([MarshalAs(UnmanagedType.U1)] bool enable, string content, string title);
        
        void setAppLanguage(string appLanguage);
        
        /// <summary>
        /// Sets a participant count for the gallery that is separate from
        /// getGalleryMaxParticipantCount, which only reads a limit back.
        /// </summary>
        void setGalleryMockParticipantCount(int mockCount);
        
        int getGalleryMaxParticipantCount();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isWebinarMeeting(string meetingid);
        
        int getFilmstripMaxParticipantCount();
        
        void setRegionalSettingAcceptable([MarshalAs(UnmanagedType.U1)] bool isAcceptable);
        
        void setCurrentRegionalInfo(RegionalInfo info);
        
        RegionalInfo getCurrentRegionalInfo();
        
        string getDigitalSignageMediaUrl();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isDigitalSignageOnlyRoom();
        
        /// <summary>
        /// Takes a default flag alongside the key. Later changes to such keys are reported through
        /// the sink's onLdFeatureUpdate.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isTargetLdFeatureEnabled(string key, [MarshalAs(UnmanagedType.U1)] bool defualtvalue);
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isTouchRoomsModel();
        
        void setSharingPriority(ESharingPriority priority);
        
        void checkDsModeNeedForceUpgrade();
        
        string getSegmentUserId();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getNetworkStatus();
        
        /// <summary>
        /// Despite its name this returns void. The trait data is carried by the sink's
        /// onRoomsUserTraitUpdate as an identifier and a string dictionary.
        /// </summary>
        void getRoomsUserTrait();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isSensitiveLogEnabled();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isPersonalRoom();
        
        /// <summary>
        /// Current and last ids are kept as separate getters here, and again below for phone calls
        /// and sessions, so a finished call or session stays reachable after the current one is
        /// cleared.
        /// </summary>
        string getCurrentBeldavoCallId();
        
        string getLastBeldavoCallId();
        
        string getCurrentPhoneCallId();
        
        string getLastPhoneCallId();
        
        AttractStatus getAttractStatus();
        
        void setDigtialSignageError(string errorMsg);
        
        void leaveDigitalSignageErrorBanner();
        
        int getMaxLiveSessionDuration();
        
        string getWebinarMeetingTypeByUrl(string meetingUrl);
        
        string getDsWindowInfo();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isDsAudioOn();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool syncTouchMode();
        
        /// <summary>
        /// The argument is a delay before restart, in seconds. The sink's onExitBeforeReboot is the
        /// declared notice for the exit.
        /// </summary>
        void restartRooms(int afterSeconds);
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isFeatureCompatible(string featureCode);
        
        string getCurrentSessionId();
        
        string getLastSessionId();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isPowerSavingEnable();
    }
    
    /// <summary>
    /// Callbacks from the application view model, covering logout, display and background changes,
    /// dim/awake, digital-signage mode, regional info, feature flags, network state, power saving
    /// and stream-info display.
    /// </summary>
    public interface IRoomApplicationViewModelSink
    {
        
        /// <summary>
        /// isForce tells the listener whether the logout was forced, so it can react differently
        /// from a normal logout.
        /// </summary>
        void onLoggedOut([MarshalAs(UnmanagedType.U1)] bool isForce);
        
        void onUserDisplayNameUpdated(string name);
        
        void onAudioProcessingUpdate([MarshalAs(UnmanagedType.U1)] bool isEnabled);
        
        void onChangeDisplayInfo(System.Collections.Generic.List<RoomsMonitorInfo> items);
        
        void onBgImageChanged(string imageLocation);
        
        void onAwake();
        
        void onDim();
        
        void onDS();
        
        void onEnterDigtialsignageMode(string url);
        
        void onLeaveDigtialsignageMode();
        
        void onShowDigitalSignageError();
        
        void onUpdateDsModelEnableStateBySw([MarshalAs(UnmanagedType.U1)] bool isDsEnabledBySw);
        
        void onDigtialSignageModeUpdate(string url);
        
        void onRegionalInfoChanged(RegionalInfo info);
        
        void onShowFeedBackAlert([MarshalAs(UnmanagedType.U1)] bool isLocalShare);
        
        void onLdFeatureUpdate(string key, [MarshalAs(UnmanagedType.U1)] bool isEnable);
        
        void onRoomsModelUpdate([MarshalAs(UnmanagedType.U1)] bool isTouchModel);
        
        /// <summary>
        /// Answers getRoomsUserTrait: the identifier comes with a dictionary of string traits keyed
        /// by name.
        /// </summary>
        void onRoomsUserTraitUpdate(string identify, System.Collections.Generic.Dictionary<string, string> userTraits);
        
        void onNetworkUpdate([MarshalAs(UnmanagedType.U1)] bool isAvaiable);
        
        void onApplicationEventLog(ApplicationEventLogType eventType, string eventMessage);
        
        void onUpdateDsWindowInfo(string windowInfo);
        
        void onDsAudioChanged([MarshalAs(UnmanagedType.U1)] bool on);
        
        void onExitBeforeReboot();
        
        void onBeforeSendFeedback(EFeedbackSendSourceType type);
        
        void onExchangedFeatureList();
        
        void onEnterPowerSavingMode();
        
        void onLeavePowerSavingMode();
        
        void onShowStreamInfo(EMediaInfoDisplayMode mode);
    }
    
    [StructLayout(LayoutKind.Sequential, Size=16)]
    [System.Runtime.CompilerServices.NativeCppClassAttribute()]
    internal struct IRoomApplicationViewModelSinkCsCppImpl
    {
        
        private long alignment;
    }
    
    /// <summary>
    /// Home-screen model exposing the card-view event, passcode check, share-guide setup,
    /// HDMI-audio and auto-feedback switches, and in-call state.
    /// </summary>
    public interface IRoomHomeViewModelNative
    {
        
        void addSink(IRoomHomeViewModelSink sink);
        
        void removeSink(IRoomHomeViewModelSink sink);
        
        void init();
        
        void clean();
        
        IJoinNowEvent getCardViewEvent();
        
        void logOut();
        
        void loadData();
        
        /// <summary>
        /// When this reports true, the UI is expected to call verifyPassCode. The outcome comes
        /// back only through the sink's onVerfyResult, since verifyPassCode returns void.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isShouldPassCode();
        
        void verifyPassCode(string code);
        
        /// <summary>
        /// Takes a display id string. IRoomSplashViewModelNative declares the same method.
        /// </summary>
        void bindDisplayInfo(string id);
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isInCall();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsHideCardView();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isWebinarAttendeeNeedRecover();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isEnableShareHDMIAudio();
        
        /// <summary>
        /// Paired with getAutoFeedbackSwitch, so the switch state can be read back after setting
        /// it.
        /// </summary>
        void setAutoFeedbackSwitch([MarshalAs(UnmanagedType.U1)] bool isOn);
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getAutoFeedbackSwitch();
        
        void initShareGuide();
    }
    
    public interface IRoomHomeViewModelSink
    {
        
        /// <summary>
        /// Carries everything needed to render the share guide in one call, including two separate
        /// pair codes for the main and wireless paths and flags for which tabs to show.
        /// onHideShareGuide is the matching hide call.
        /// </summary>
        void onShowShareGuide(string meetingId, string paircode, [MarshalAs(UnmanagedType.U1)] bool istab, ShareGuideType guideType, string meetingPassword, [MarshalAs(UnmanagedType.U1)] bool isShowHDMITab, [MarshalAs(UnmanagedType.U1)] bool isShowWirelessly, string wirelessPaircode);
        
        void onHideShareGuide();
        
        void onMeetingJoin(string id);
        
        void onMeetingRecover();
        
        void onSimSignOut();
        
        void onNetworkAvailableChanged([MarshalAs(UnmanagedType.U1)] bool available);
        
        void onVerfyResult([MarshalAs(UnmanagedType.U1)] bool isSuccess);
        
        void onEnterView();
        
        void onLeaveView();
        
        void onSwap();
        
        void onJoinWebinar();
        
        void onJoinSipMeeting(string meetId);
        
        void onWebinarError(EHomeviewWebinarError errorCode);
        
        void onLeaveMeetingErrorPage();
        
        /// <summary>
        /// The same incoming and managed call signals also appear on IRoomSoftphoneViewModelSink,
        /// so home-screen listeners can react without registering with the softphone model.
        /// </summary>
        void onIncomingCallUpdate([MarshalAs(UnmanagedType.U1)] bool isIncomingCalling);
        
        void onManagedCallUpdate([MarshalAs(UnmanagedType.U1)] bool isManagedCalling);
        
        void onVideoCallRinging();
        
        void onIsHideCardViewUpdated([MarshalAs(UnmanagedType.U1)] bool isHide);
        
        void onNoHdmiCable([MarshalAs(UnmanagedType.U1)] bool isNoHdmiCable);
        
        void onCameraPreview([MarshalAs(UnmanagedType.U1)] bool isShow);
        
        void onEnableShareHDMIAudioUpdated([MarshalAs(UnmanagedType.U1)] bool isEnable);
        
        /// <summary>
        /// The three flags come together in one call, so a listener gets capture-signal,
        /// manual-HDMI support and auto-HDMI state as one consistent set.
        /// </summary>
        void onHdmiCaptureVideoDeviceStatusChanged([MarshalAs(UnmanagedType.U1)] bool isHDMICaptureDeviceSignaled, [MarshalAs(UnmanagedType.U1)] bool isSupportManualHdmi, [MarshalAs(UnmanagedType.U1)] bool isAutoHdmi);
    }
    
    [StructLayout(LayoutKind.Sequential, Size=16)]
    [System.Runtime.CompilerServices.NativeCppClassAttribute()]
    internal struct IRoomHomeViewModelSinkCsCppImpl
    {
        
        private long alignment;
    }
    
    /// <summary>
    /// Exposes two independent pairing codes plus two feature checks. Each code has its own update
    /// callback on the sink.
    /// </summary>
    public interface IRoomHostPairingCodeViewModelNative
    {
        
        void addSink(IRoomHostPairingCodeViewModelSink sink);
        
        void removeSink(IRoomHostPairingCodeViewModelSink sink);
        
        void init();
        
        void clean();
        
        string getPACPairingCode();
        
        string getAirplayPairingCode();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool enableOutOfMeetingAirplayFC();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool enableAirplayBetaLabelFC();
    }
    
    /// <summary>
    /// Each callback carries the new code, so a listener can show it without calling back into the
    /// Native interface.
    /// </summary>
    public interface IRoomHostPairingCodeViewModelSink
    {
        
        void onPACPairingCodeUpdated(string code);
        
        void onAirplayPairingCodeUpdated(string code);
    }
    
    [StructLayout(LayoutKind.Sequential, Size=16)]
    [System.Runtime.CompilerServices.NativeCppClassAttribute()]
    internal struct IRoomHostPairingCodeViewModelSinkCsCppImpl
    {
        
        private long alignment;
    }
    
    /// <summary>
    /// Softphone call state. Each getter from getIsIncomingCalling to getIsCallConnected has a
    /// matching sink callback that carries the new value.
    /// </summary>
    public interface IRoomSoftphoneViewModelNative
    {
        
        void addSink(IRoomSoftphoneViewModelSink sink);
        
        void removeSink(IRoomSoftphoneViewModelSink sink);
        
        void init();
        
        void clean();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsIncomingCalling();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsManagedCalling();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsMute();
        
        string getCalleeName();
        
        string getPhoneNumber();
        
        string getAvatarUrl();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsRoomExtension();
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsCallConnected();
        
        /// <summary>
        /// Sets the file path of the tone audio to play as a plain string. No playback result is
        /// returned.
        /// </summary>
        void setPlayToneAudio(string tonePath);
    }
    
    /// <summary>
    /// Mirrors IRoomSoftphoneViewModelNative's getters one-to-one, plus onDebugTextUpdate, which
    /// has no matching getter.
    /// </summary>
    public interface IRoomSoftphoneViewModelSink
    {
        
        void onIncomingCallUpdate([MarshalAs(UnmanagedType.U1)] bool isIncomingCalling);
        
        void onManagedCallUpdate([MarshalAs(UnmanagedType.U1)] bool isManagedCalling);
        
        void onMuteUpdate([MarshalAs(UnmanagedType.U1)] bool isMute);
        
        void onCalleeNameUpdate(string name);
        
        void onPhoneNumberUpdate(string phoneNumber);
        
        void onAvatarUrlUpdate(string avatarUrl);
        
        void onRoomExtensionUpdate([MarshalAs(UnmanagedType.U1)] bool isRoomExtension);
        
        void onCallConnectStateUpdate([MarshalAs(UnmanagedType.U1)] bool isCallConnected);
        
        void onDebugTextUpdate(string info);
    }
    
    [StructLayout(LayoutKind.Sequential, Size=16)]
    [System.Runtime.CompilerServices.NativeCppClassAttribute()]
    internal struct IRoomSoftphoneViewModelSinkCsCppImpl
    {
        
        private long alignment;
    }
    
    /// <summary>
    /// Startup routing model. checkNextStep returns void, and the chosen screen is reported through
    /// one of the sink's onShow callbacks.
    /// </summary>
    public interface IRoomSplashViewModelNative
    {
        
        void addSink(IRoomSplashViewModelSink sink);
        
        void removeSink(IRoomSplashViewModelSink sink);
        
        void init();
        
        void clean();
        
        void checkNextStep();
        
        void bindDisplayInfo(string id);
        
        [return: MarshalAs(UnmanagedType.U1)]
        bool isLoadingWebinarPanelist();
    }
    
    public interface IRoomSplashViewModelSink
    {
        
        void onShowPairUi();
        
        void onShowSelectRoomUi();
        
        void onShowHomeUi();
        
        void onShowRecoverMeetingUi();
        
        /// <summary>
        /// Unlike IRoomHomeViewModelSink.onJoinWebinar, this overload-free variant passes a long
        /// named hwnd to the listener.
        /// </summary>
        void onJoinWebinar(long hwnd);
        
        /// <summary>
        /// Paired with onHideWebinarLoadingPage, and isLoadingWebinarPanelist on the Native
        /// interface lets a caller query the same state.
        /// </summary>
        void onShowWebinarLoadingPage();
        
        void onHideWebinarLoadingPage();
    }
    
    [StructLayout(LayoutKind.Sequential, Size=16)]
    [System.Runtime.CompilerServices.NativeCppClassAttribute()]
    internal struct IRoomSplashViewModelSinkCsCppImpl
    {
        
        private long alignment;
    }
    
    /// <summary>
    /// Upcoming-meetings list. loadUpcomingInfo returns void, so the loaded list is read through
    /// getUpcomingInfoList or received through the sink.
    /// </summary>
    public interface IRoomUpcomingInfoViewModelNative
    {
        
        void addSink(IRoomUpcomingInfoViewModelSink sink);
        
        void removeSink(IRoomUpcomingInfoViewModelSink sink);
        
        void init();
        
        void clean();
        
        void loadUpcomingInfo();
        
        System.Collections.Generic.List<RoomUpcomingInfoSource> getUpcomingInfoList();
        
        /// <summary>
        /// Joins by a meeting id string, such as one taken from an entry of the upcoming list.
        /// </summary>
        void joinScheduledMeetingById(string meetingId);
    }
    
    public interface IRoomUpcomingInfoViewModelSink
    {
        
        /// <summary>
        /// Delivers the whole list at once, with the same element type as getUpcomingInfoList, so a
        /// listener can replace its copy instead of merging changes.
        /// </summary>
        void onUpcomingInfoListUpdated(System.Collections.Generic.List<RoomUpcomingInfoSource> upcomingInfoList);
    }
    #endregion
}

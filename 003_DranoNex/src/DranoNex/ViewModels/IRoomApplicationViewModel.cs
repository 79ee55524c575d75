/*
 * Application-wide contract for the room device. The UI reads account, device-model, display,
 * brand, regional, digital-signage and id information through getters and changes settings through
 * setters. Events tell it about logout, display changes, dimming and waking, signage mode, power
 * saving, network and feature-flag updates. Collection data crosses as List and Dictionary types,
 * and every bool parameter or return is marked for one-byte marshalling.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex
{
    public partial interface IRoomApplicationViewModel : ViewModels.IViewModel, IRoomApplicationViewModelNative, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// The display name is exposed three ways: this property, the OnUserDisplayName event
        /// carrying the new value, and getUserDisplayName.
        /// </summary>
        string                          UserDisplayName { get; }
        delegate void                   OnUserDisplayNameDelegate(string userDisplayName);
        event OnUserDisplayNameDelegate OnUserDisplayName;

        /// <summary>
        /// The flag tells listeners whether the logout was forced; like the other bool parameters
        /// here, it crosses interop as one byte.
        /// </summary>
        delegate void                   OnLoggedOutDelegate([MarshalAs(UnmanagedType.U1)] bool isForce);
        event OnLoggedOutDelegate       OnLoggedOut;

        delegate void                   OnAudioProcessingUpdateDelegate([MarshalAs(UnmanagedType.U1)] bool isEnabled);
        event OnAudioProcessingUpdateDelegate OnAudioProcessingUpdate;

        /// <summary>
        /// Hands listeners a List&lt;RoomsMonitorInfo&gt;, the same type getDisplayInfo returns, so
        /// either source can be used to rebuild the view of the displays.
        /// </summary>
        delegate void                   OnChangeDisplayInfoDelegate(List<RoomsMonitorInfo> items);
        event OnChangeDisplayInfoDelegate OnChangeDisplayInfo;

        delegate void                   OnBgImageChangedDelegate(string imageLocation);
        /// <summary>
        /// From this event to the end of the list, each event is declared nullable, so the compiler
        /// treats it as possibly empty and raising code needs a null check.
        /// </summary>
        event OnBgImageChangedDelegate? OnBgImageChanged;

        delegate void                   OnAwakeDelegate();
        event OnAwakeDelegate?          OnAwake;

        delegate void                   OnDimDelegate();
        event OnDimDelegate?            OnDim;

        delegate void                   OnDSDelegate();
        event OnDSDelegate?             OnDS;

        /// <summary>
        /// Entering signage mode hands over a URL and leaving carries none.
        /// OnDigtialSignageModeUpdate carries a URL of its own, and getDigitalSignageMediaUrl reads
        /// one on demand.
        /// </summary>
        delegate void                   OnEnterDigtialsignageModeDelegate(string url);
        event OnEnterDigtialsignageModeDelegate? OnEnterDigtialsignageMode;

        delegate void                   OnLeaveDigtialsignageModeDelegate();
        event OnLeaveDigtialsignageModeDelegate? OnLeaveDigtialsignageMode;

        delegate void                   OnShowDigitalSignageErrorDelegate();
        event OnShowDigitalSignageErrorDelegate? OnShowDigitalSignageError;

        delegate void                   OnUpdateDsModelEnableStateBySwDelegate([MarshalAs(UnmanagedType.U1)] bool isDsEnabledBySw);
        event OnUpdateDsModelEnableStateBySwDelegate? OnUpdateDsModelEnableStateBySw;

        delegate void                   OnDigtialSignageModeUpdateDelegate(string url);
        event OnDigtialSignageModeUpdateDelegate? OnDigtialSignageModeUpdate;

        delegate void                   OnRegionalInfoChangedDelegate(RegionalInfo info);
        event OnRegionalInfoChangedDelegate? OnRegionalInfoChanged;

        delegate void                   OnShowFeedBackAlertDelegate([MarshalAs(UnmanagedType.U1)] bool isLocalShare);
        event OnShowFeedBackAlertDelegate? OnShowFeedBackAlert;

        /// <summary>
        /// Reports one feature key with its new on/off state; isTargetLdFeatureEnabled takes the
        /// same kind of string key plus a fallback bool.
        /// </summary>
        delegate void                   OnLdFeatureUpdateDelegate(string key, [MarshalAs(UnmanagedType.U1)] bool isEnable);
        event OnLdFeatureUpdateDelegate? OnLdFeatureUpdate;

        delegate void                     OnRoomsModelUpdateDelegate([MarshalAs(UnmanagedType.U1)] bool isTouchModel);
        event OnRoomsModelUpdateDelegate? OnRoomsModelUpdate;

        /// <summary>
        /// Gives listeners an identifier string plus a string-to-string dictionary of traits.
        /// </summary>
        delegate void                     OnRoomsUserTraitUpdateDelegate(string identify, Dictionary<string, string> userTraits);
        event OnRoomsUserTraitUpdateDelegate? OnRoomsUserTraitUpdate;

        delegate void                     OnNetworkUpdateDelegate([MarshalAs(UnmanagedType.U1)] bool isAvaiable);
        event OnNetworkUpdateDelegate? OnNetworkUpdate;
        /// <summary>
        /// Passes a typed log entry up to the UI as an ApplicationEventLogType paired with its
        /// message text.
        /// </summary>
        delegate void                     OnApplicationEventLogDelegate(ApplicationEventLogType eventType, string eventMessage);
        event OnApplicationEventLogDelegate? OnApplicationEventLog;

        delegate void                     OnUpdateDsWindowInfoDelegate(string windowInfo);
        event OnUpdateDsWindowInfoDelegate? OnUpdateDsWindowInfo;

        delegate void                     OnDsAudioChangedDelegate([MarshalAs(UnmanagedType.U1)] bool on);
        event OnDsAudioChangedDelegate? OnDsAudioChanged;

        delegate void                     OnExitBeforeRebootDelegate();
        event OnExitBeforeRebootDelegate? OnExitBeforeReboot;

        delegate void                     OnBeforeSendFeedbackDelegate(EFeedbackSendSourceType type);
        event OnBeforeSendFeedbackDelegate? OnBeforeSendFeedback;

        delegate void                     OnExchangedFeatureListDelegate();
        event OnExchangedFeatureListDelegate? OnExchangedFeatureList;

        delegate void                     OnEnterPowerSavingModeDelegate();
        event OnEnterPowerSavingModeDelegate? OnEnterPowerSavingMode;

        delegate void                     OnLeavePowerSavingModeDelegate();
        event OnLeavePowerSavingModeDelegate? OnLeavePowerSavingMode;

        delegate void                     OnShowStreamInfoDelegate(EMediaInfoDisplayMode mode);
        event OnShowStreamInfoDelegate?   OnShowStreamInfo;

        void                        addSink(IRoomApplicationViewModelSink sink);
        void                        removeSink(IRoomApplicationViewModelSink sink);
        void                        init();
        void                        clean();
        string                      getUserDisplayName();
        string                      getUserEmail();
        string                      getHostAppVersionCode();
        string                      getIpAddressType();
        string                      getMircophoneModel();
        string                      getSpeakersModel();
        string                      getCameraModel();
        string                      getSpeakersConnectionType();
        string                      getMircophoneConnectionType();
        LoginStatus                 getLoginStatus();
        List<RoomsMonitorInfo>      getDisplayInfo();
        string                      getApplicationDir();
        void                        doDisplayNumChanged();

        void                        setKeepAwake([MarshalAs(UnmanagedType.U1)] bool isOn);

        void                        active();

        [return: MarshalAs(UnmanagedType.U1)] bool isDim();
        /// <summary>
        /// Takes the timer length as a 64-bit long, wider than the int used by restartRooms and
        /// returned by getMaxLiveSessionDuration.
        /// </summary>
        void                        setAttractModeTimer(long seconds);
        string                      getUserBrandId();
        string                      getMeetingBrandId();
        string                      getUiResourcePathById(string brandId);
        [return: MarshalAs(UnmanagedType.U1)] bool isRcBrand(string brandId);
        string                      getBrandDomainShareUrl();
        string                      getMeetingShareUrl();
        [return: MarshalAs(UnmanagedType.U1)] bool isAttractModeEnable();
        [return: MarshalAs(UnmanagedType.U1)] bool isDsModeEnabledBySw();
        /// <summary>
        /// Returns a bool marshalled as one byte and takes deviceName together with lstHwnd, a
        /// List&lt;long&gt;; the matching stopScreenMirror takes no arguments.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)] bool
        startScreenMirror(string deviceName, List<long> lstHwnd);
        void                                  stopScreenMirror();
        void                                  setDefaultMeetingName(string name);
        /// <summary>
        /// Sets one path per EToneType value, so each tone kind needs its own call.
        /// </summary>
        void                                  setMeetingTonesPath(EToneType toneType, string tonePath);
        void                                  setDSMode([MarshalAs(UnmanagedType.U1)] bool isDSMode);
        string                                getCurrentBgImage();
        void                                  setControllerMaskInfo([MarshalAs(UnmanagedType.U1)] bool enable, string content, string title);

        void                                  setAppLanguage(string appLanguage);

        /// <summary>
        /// Takes the count as an int, the same type that the gallery and filmstrip maximum getters
        /// return.
        /// </summary>
        void                                  setGalleryMockParticipantCount(int mockCount);
        int                                   getGalleryMaxParticipantCount();
        [return: MarshalAs(UnmanagedType.U1)] bool isWebinarMeeting(string meetingid);
        int                                   getFilmstripMaxParticipantCount();
        /// <summary>
        /// The regional setters and getter work with the same RegionalInfo type that
        /// OnRegionalInfoChanged delivers.
        /// </summary>
        void                                  setRegionalSettingAcceptable([MarshalAs(UnmanagedType.U1)] bool isAcceptable);
        void                                  setCurrentRegionalInfo(RegionalInfo info);
        RegionalInfo                          getCurrentRegionalInfo();

        string                                getDigitalSignageMediaUrl();
        [return: MarshalAs(UnmanagedType.U1)] bool isDigitalSignageOnlyRoom();

        /// <summary>
        /// Takes a feature key and defualtvalue, a bool supplied by the caller; that argument and
        /// the result both cross as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)] bool isTargetLdFeatureEnabled(string key, [MarshalAs(UnmanagedType.U1)] bool defualtvalue);

        [return: MarshalAs(UnmanagedType.U1)] bool isTouchRoomsModel();

        void                                  setSharingPriority(ESharingPriority priority);
        void                                  checkDsModeNeedForceUpgrade();
        string                                getSegmentUserId();
        [return: MarshalAs(UnmanagedType.U1)] bool getNetworkStatus();
        /// <summary>
        /// Declared void, so calling it yields no traits directly; OnRoomsUserTraitUpdate is the
        /// member in this contract that carries trait data.
        /// </summary>
        void                                  getRoomsUserTrait();
        [return: MarshalAs(UnmanagedType.U1)] bool   isSensitiveLogEnabled();
        [return: MarshalAs(UnmanagedType.U1)] bool   isPersonalRoom();

        /// <summary>
        /// Ids come in current and last pairs, here for the two call kinds and further down for
        /// sessions, all as strings.
        /// </summary>
        string                                getCurrentBeldavoCallId();
        string                                getLastBeldavoCallId();
        string                                getCurrentPhoneCallId();
        string                                getLastPhoneCallId();

        AttractStatus                         getAttractStatus();
        /// <summary>
        /// The error text is passed in here, while leaveDigitalSignageErrorBanner takes none and
        /// OnShowDigitalSignageError carries no text.
        /// </summary>
        void                                  setDigtialSignageError(string errorMsg);
        void                                  leaveDigitalSignageErrorBanner();
        int                                   getMaxLiveSessionDuration();
        string                                getWebinarMeetingTypeByUrl(string meetingUrl);
        string                                getDsWindowInfo();
        [return: MarshalAs(UnmanagedType.U1)] bool isDsAudioOn();
        [return: MarshalAs(UnmanagedType.U1)] bool syncTouchMode();
        void                                  restartRooms(int afterSeconds);
        /// <summary>
        /// Checks a string featureCode and returns a one-byte bool, while OnExchangedFeatureList
        /// signals with no data.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)] bool isFeatureCompatible(string featureCode);
        string                                getCurrentSessionId();
        string                                getLastSessionId();
        [return: MarshalAs(UnmanagedType.U1)] bool isPowerSavingEnable();
    }
}

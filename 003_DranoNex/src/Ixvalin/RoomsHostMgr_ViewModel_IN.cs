/*
 * Declares the contracts between the room host UI and its controllers. Most features pair a
 * controller (initialize, clean, setDelegate) with a delegate interface whose callbacks carry
 * results back; many controller methods return void, so the delegate is often the only path for an
 * outcome. Providers go the other way: they are handed in through setter methods on
 * ICommonProviderController and IApplicationController. IControllerFactory creates the
 * controllers. bool parameters and returns are marked MarshalAs U1, so each crosses as one byte
 * instead of the four-byte default for bool marshaling.
 */
using System.Runtime.InteropServices;

namespace Ixvalin
{
    #region DeclareInterface

    /// <summary>
    /// Every method here returns void. The sign-in URL, progress, success, error code and
    /// existing-rooms alert can reach the UI only through the
    /// IActivationCodeViewModelControllerDelegate given to setDelegate.
    /// </summary>
    public interface IActivationCodeViewModelController
    {
        void initialize();
        void clean();
        void setDelegate(IActivationCodeViewModelControllerDelegate @delegate);
        void requestSigninUrl();
        /// <summary>
        /// The code and both URIs go in one call, and the signature returns nothing. Success or an
        /// ESignInoutErrorCode is visible only through the delegate callbacks.
        /// </summary>
        void loginViaAuthcode(string code, string externDiscoveryUri, string tokenUri);
        void continueToSignIn();
        /// <summary>
        /// continueToSignIn and cancelToSignIn have the same signatures on
        /// IConnectorPaircodeViewModelController, so a class implementing both interfaces can
        /// satisfy each pair with one method.
        /// </summary>
        void cancelToSignIn();
    }


        // ------------------------------------------------
        // ----------------- Delegate_Out Interface
    public interface IActivationCodeViewModelControllerDelegate
    {
        // -- Interface declaration: onSigninProcess
        void onSigninProcess();
        // -- Interface declaration: onSigninSuccess
        void onSigninSuccess();
        // -- Interface declaration: onSigninError
        void onSigninError(ESignInoutErrorCode errorcode);
        // -- Interface declaration: onActiveCodeUrlUpdate
        void onActiveCodeUrlUpdate(string url);
        // -- Interface declaration: onShowExistRoomsAlert
        void onShowExistRoomsAlert(EShowExistRoomsAlertType alertType);
    }
    

    
    /// <summary>
    /// This controller exposes only track, screen, flush and reset. identify, group, alias and the
    /// super-property calls exist only on IAnalyticsProvider.
    /// </summary>
    public interface IAnalyticsController
    {
        void initialize();
        void clean();
        /// <summary>
        /// IAnalyticsControllerDelegate declares no members, so any class can be passed here just
        /// by naming that interface.
        /// </summary>
        void setDelegate(IAnalyticsControllerDelegate @delegate);
        /// <summary>
        /// Properties are Dictionary&lt;string, string&gt;, so numeric or boolean values must be
        /// turned into strings before the call.
        /// </summary>
        void track(string name, System.Collections.Generic.Dictionary<string, string> properties);
        void screen(string name, System.Collections.Generic.Dictionary<string, string> properties);
        void flush();
        void reset();
    }


        // ------------------------------------------------
        // ----------------- Delegate_Out Interface
    public interface IAnalyticsControllerDelegate
    {
    }
    

    
    /// <summary>
    /// Returns device details as plain strings, one bool and a list of MonitorInfo, the
    /// sequential-layout class with name, connection interface, connection status and resolution
    /// strings.
    /// </summary>
    public interface IAnalyticsDataProvider
    {
        // -- Interface declaration: getFirmwareOrOsVersion
        string getFirmwareOrOsVersion();
        // -- Interface declaration: getMonitorInfo
        System.Collections.Generic.List<Ixvalin.MonitorInfo> getMonitorInfo();
        // -- Interface declaration: getAudioInputConnectionType
        string getAudioInputConnectionType();
        // -- Interface declaration: getAudioOutputConnectionType
        string getAudioOutputConnectionType();
        // -- Interface declaration: getEnableAutoSystemUpdate
        [return: MarshalAs(UnmanagedType.U1)]
        bool getEnableAutoSystemUpdate();
    }
    

    
    /// <summary>
    /// identify and group take traits, while track, screen and registerSuperProperties take
    /// properties. All of them use the same string-to-string dictionary type.
    /// </summary>
    public interface IAnalyticsProvider
    {
        // -- Interface declaration: identify
        void identify(string identity, System.Collections.Generic.Dictionary<string, string> traits);
        // -- Interface declaration: track
        void track(string name, System.Collections.Generic.Dictionary<string, string> properties);
        // -- Interface declaration: screen
        void screen(string name, System.Collections.Generic.Dictionary<string, string> properties);
        // -- Interface declaration: group
        void group(string groupId, System.Collections.Generic.Dictionary<string, string> traits);
        // -- Interface declaration: registerSuperProperties
        void registerSuperProperties(System.Collections.Generic.Dictionary<string, string> properties);
        // -- Interface declaration: unregisterSuperProperty
        void unregisterSuperProperty(string key);
        // -- Interface declaration: alias
        void @alias(string newId);
        // -- Interface declaration: flush
        void flush();
        // -- Interface declaration: reset
        void reset();
    }
    

    
    /// <summary>
    /// traceFpsValue takes an int, while traceResolutionValue takes long width and height. Both tag
    /// the sample with a participateId string, and resolution samples also carry the one-byte
    /// fromMe flag.
    /// </summary>
    public interface IAndonTraceController
    {
        void initialize();
        void clean();
        void setContextId(string contextId);
        void startTrace();
        void stopTrace();
        void traceFpsValue(int fps, string participateId);
        void traceResolutionValue(long width, long height, [MarshalAs(UnmanagedType.U1)] bool fromMe, string participateId);
        void setDataValid([MarshalAs(UnmanagedType.U1)] bool valid);
        /// <summary>
        /// The matching delegate has a single callback, onIntervalTimesUp, which carries no data.
        /// </summary>
        void setDelegate(IAndonTraceControllerDelegate @delegate);
    }


        // ------------------------------------------------
        // ----------------- Delegate_Out Interface
    public interface IAndonTraceControllerDelegate
    {
        // -- Interface declaration: onIntervalTimesUp
        void onIntervalTimesUp();
    }
    

    
    /// <summary>
    /// The AT mock lookup comes in string, bool and int forms, each with a defaultValue of the same
    /// type. Of the three status getters, only the connection and partner-connect values have
    /// change callbacks on IApplicationControllerDelegate; network status has none.
    /// </summary>
    public interface IApplicationController
    {
        // -- Function: initialize
        void initialize();
        // -- Function: clean
        void clean();
        // -- Function: getRedirectUri
        string getRedirectUri();
        // -- Function: setDelegate
        void setDelegate(IApplicationControllerDelegate @delegate);
        // -- Function: handleATEventRequest
        string handleATEventRequest(string uri);
        // -- Function: getATMockDataByKey
        string getATMockDataByKey(string key, string defaultValue);
        // -- Function: getBoolATMockDataByKey
        [return: MarshalAs(UnmanagedType.U1)]
        bool getBoolATMockDataByKey(string key, [MarshalAs(UnmanagedType.U1)] bool defaultValue);
        // -- Function: getIntATMockDataByKey
        int getIntATMockDataByKey(string key, int defaultValue);
        // -- Function: setHttpServerProvider
        void setHttpServerProvider(Ixvalin.IAtHttpServerProvider provider);
        // -- Function: pushATMockEvent
        void pushATMockEvent(System.Collections.Generic.Dictionary<string, string> @params);
        // -- Function: replyATMockRequest
        void replyATMockRequest(System.Collections.Generic.Dictionary<string, string> @params);
        // -- Function: getConnectionStatus
        [return: MarshalAs(UnmanagedType.U1)]
        bool getConnectionStatus();
        // -- Function: getIPAddress
        string getIPAddress();
        // -- Function: getUserAgent
        string getUserAgent();
        // -- Function: getHostAppVersion
        string getHostAppVersion();
        // -- Function: getControllerAppVersion
        string getControllerAppVersion();
        // -- Function: getPartnerConnectStatus
        [return: MarshalAs(UnmanagedType.U1)]
        bool getPartnerConnectStatus();
        // -- Function: getNetworkStatus
        [return: MarshalAs(UnmanagedType.U1)]
        bool getNetworkStatus();
    }

    
    /// <summary>
    /// Its replyATMockRequest has exactly the same signature as the one on IApplicationController.
    /// An instance reaches the application controller through setHttpServerProvider.
    /// </summary>
    public interface IAtHttpServerProvider
    {
        // -- Interface declaration: replyATMockRequest
        void replyATMockRequest(System.Collections.Generic.Dictionary<string, string> @params);
    }
    
    
    /// <summary>
    /// Enabling and its timestamp are keyed by ERseMeetingType, while the save path and file
    /// keywords are single values with no meeting type. The timestamp comes back as a long, and the
    /// delegate interface declares no members.
    /// </summary>
    public interface IAudioDumpController
    {
        // -- Function: initialize
        void initialize();
        // -- Function: clean
        void clean();
        // -- Function: setDelegate
        void setDelegate(IAudioDumpControllerDelegate @delegate);
        // -- Function: setAudioDumpEnable
        void setAudioDumpEnable(ERseMeetingType meetingType, [MarshalAs(UnmanagedType.U1)] bool isEnable);
        // -- Function: getAudioDumpEnableTimestamp
        long getAudioDumpEnableTimestamp(ERseMeetingType meetingType);
        // -- Function: getAudioDumpSavePath
        string getAudioDumpSavePath();
        // -- Function: getAudioDumpFileKeywords
        string getAudioDumpFileKeywords();
    }


        // ------------------------------------------------
        // ----------------- Delegate_Out Interface
    public interface IAudioDumpControllerDelegate
    {
    }
    

    
    /// <summary>
    /// onConnectionChanged delivers the connection flag and IP address together, which the
    /// controller otherwise exposes through two separate getters.
    /// </summary>
    public interface IApplicationControllerDelegate
    {
        // -- Interface declaration: onATDataUpdated
        void onATDataUpdated(string host, System.Collections.Generic.Dictionary<string, string> @params);
        // -- Interface declaration: onConnectionChanged
        void onConnectionChanged([MarshalAs(UnmanagedType.U1)] bool connected, string ipAddress);
        // -- Interface declaration: onAppVersionUpdated
        void onAppVersionUpdated();
        // -- Interface declaration: onPartnerConnectStatusUpdated
        void onPartnerConnectStatusUpdated([MarshalAs(UnmanagedType.U1)] bool connected);
    }

    /// <summary>
    /// IBleQrConnector and IBleQrController are unrelated interfaces that share three members with
    /// identical signatures. A class implementing both satisfies each shared member with a single
    /// method unless it uses explicit interface implementation.
    /// </summary>
    public interface IBleQrConnector
    {
        void initialize();
        void clean();
        void setDelegate(IBleQrConnectorDelegate @delegate);
        [return: MarshalAs(UnmanagedType.U1)]
        bool isSmartQrJoinEnabled();
        void setSmartQrJoinEnabled([MarshalAs(UnmanagedType.U1)] bool enabled);
        [return: MarshalAs(UnmanagedType.U1)]
        bool isSmartQrJoinFeatureEnabled();
        /// <summary>
        /// This returns nothing. The refreshed value can be read back with
        /// isSmartQrJoinFeatureEnabled or received through onSmartQrJoinFeatureEnabledChanged.
        /// </summary>
        void refreshSmartQrJoinFeature();
    }

    /// <summary>
    /// onSmartQrJoinEnabledChanged and onSmartQrJoinEnabled differ only in their parameter name
    /// (enabled versus success). Implementers must route them to separate handlers because they are
    /// distinct members.
    /// </summary>
    public interface IBleQrConnectorDelegate
    {
        // -- Interface declaration: onSmartQrJoinEnabledChanged
        void onSmartQrJoinEnabledChanged([MarshalAs(UnmanagedType.U1)] bool enabled);
        // -- Interface declaration: onSmartQrJoinFeatureEnabledChanged
        void onSmartQrJoinFeatureEnabledChanged([MarshalAs(UnmanagedType.U1)] bool enabled);
        // -- Interface declaration: onSmartQrJoinEnabled
        void onSmartQrJoinEnabled([MarshalAs(UnmanagedType.U1)] bool success);
    }

    /// <summary>
    /// getBleQrRid returns the rid synchronously, and onBleQrRidReady also pushes it. A caller may
    /// read it either way, but before the push the getter gives no readiness signal.
    /// </summary>
    public interface IBleQrController
    {
        void initialize();
        void clean();
        void setDelegate(IBleQrControllerDelegate @delegate);
        [return: MarshalAs(UnmanagedType.U1)]
        bool isSmartQrJoinEnabled();
        void setSmartQrJoinEnabled([MarshalAs(UnmanagedType.U1)] bool enabled);
        [return: MarshalAs(UnmanagedType.U1)]
        bool isSmartQrJoinFeatureEnabled();
        string getBleQrRid();
        string getAdvertisingDeviceId();
        /// <summary>
        /// notifySmartQrJoinStartResult carries a result into the controller, the opposite
        /// direction from the delegate callbacks.
        /// </summary>
        void notifySmartQrJoinStartResult([MarshalAs(UnmanagedType.U1)] bool success);
    }

    /// <summary>
    /// Two of its three callbacks repeat IBleQrConnectorDelegate signatures exactly; only
    /// onBleQrRidReady is unique to it.
    /// </summary>
    public interface IBleQrControllerDelegate
    {
        // -- Interface declaration: onBleQrRidReady
        void onBleQrRidReady(string rid);
        // -- Interface declaration: onSmartQrJoinEnabledChanged
        void onSmartQrJoinEnabledChanged([MarshalAs(UnmanagedType.U1)] bool enabled);
        // -- Interface declaration: onSmartQrJoinFeatureEnabledChanged
        void onSmartQrJoinFeatureEnabledChanged([MarshalAs(UnmanagedType.U1)] bool enabled);
    }
    
    
    /// <summary>
    /// This model is read-only: four getters, with no setters, initialize or delegate.
    /// </summary>
    public interface IBreakoutRoomModel
    {
        // -- Function: getBreakoutRoomEventType
        Ixvalin.EBreakoutRoomsEventType getBreakoutRoomEventType();
        // -- Function: getBreakoutRoomName
        string getBreakoutRoomName();
        // -- Function: getBreakoutRoomId
        string getBreakoutRoomId();
        // -- Function: getNewBreakoutRoomName
        string getNewBreakoutRoomName();
    }

    
    /// <summary>
    /// getBRAutoCloseData returns the same AutoCloseDataOfBR type that onBRAutoCloseDataUpdated
    /// pushes. The UI can pull the current value once and then follow updates.
    /// </summary>
    public interface IBreakoutRoomViewModelController
    {
        // -- Function: initialize
        void initialize();
        // -- Function: clean
        void clean();
        // -- Function: setDelegate
        void setDelegate(Ixvalin.IBreakoutRoomViewModelControllerDelegate @delegate);
        // -- Function: enableBRAutoClose
        [return: MarshalAs(UnmanagedType.U1)]
        bool enableBRAutoClose();
        // -- Function: enableBRCountDown
        [return: MarshalAs(UnmanagedType.U1)]
        bool enableBRCountDown();
        // -- Function: getBRAutoCloseData
        Ixvalin.AutoCloseDataOfBR getBRAutoCloseData();
    }


        // ------------------------------------------------
        // ----------------- Delegate_Out Interface
    public interface IBreakoutRoomViewModelControllerDelegate
    {
        // -- Interface declaration: onBRAutoCloseDataUpdated
        void onBRAutoCloseDataUpdated(Ixvalin.AutoCloseDataOfBR data);
    }
    

    
    /// <summary>
    /// The upcoming-localization and platform-communication providers each have a setter and a
    /// getter, while the two analytics providers have setters only. Code that needs an analytics
    /// provider back cannot get it from here.
    /// </summary>
    public interface ICommonProviderController
    {
        void initialize();
        void clean();
        void setDelegate(ICommonProviderControllerDelegate @delegate);
        void setUpcomingProvider(IUpcomingLocalizationProvider provider);
        IUpcomingLocalizationProvider getUpcomingProvider();
        void setPlatformCommunicationProvider(IPlatformCommunicationProvider provider);
        IPlatformCommunicationProvider getPlatformCommunicationProvider();
        void setAnalyticsProvider(IAnalyticsProvider provider);
        void setAnalyticsDataProvider(IAnalyticsDataProvider provider);
    }


        // ------------------------------------------------
        // ----------------- Delegate_Out Interface
    public interface ICommonProviderControllerDelegate
    {
    }
    
    
    /// <summary>
    /// checkRoomDeviceExist and deleteRoomDevice report through callback objects passed per call,
    /// not through the delegate. Each call therefore carries its own result sink.
    /// </summary>
    public interface IConnectorPaircodeViewModelController
    {
        void initialize();
        void clean();
        void setDelegate(IConnectorPaircodeViewModelControllerDelegate @delegate);
        void unPair();
        void inputPaircode(string code);
        /// <summary>
        /// isPaired and isAccountEqual answer synchronously. inputPaircode, unPair and the sign-in
        /// calls return void and leave their results to the delegate callbacks.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isPaired();
        void continueToSignIn();
        void cancelToSignIn();
        [return: MarshalAs(UnmanagedType.U1)]
        bool isAccountEqual();
        void checkRoomDeviceExist(ERoomsMode mode, IRoomsExistCheckCallback callback);
        void deleteRoomDevice(string deviceId, IRoomsDeleteCallback callback);
    }


        // ------------------------------------------------
        // ----------------- Delegate_Out Interface
    public interface IConnectorPaircodeViewModelControllerDelegate
    {
        // -- Interface declaration: onPaired
        void onPaired([MarshalAs(UnmanagedType.U1)] bool result);
        // -- Interface declaration: onUnpair
        void onUnpair();
        // -- Interface declaration: onHostSignin
        void onHostSignin([MarshalAs(UnmanagedType.U1)] bool result);
        // -- Interface declaration: onSigninError
        void onSigninError(ESignInoutErrorCode errorcode);
        // -- Interface declaration: onHostSignoutAccident
        void onHostSignoutAccident();
        // -- Interface declaration: onShowExistRoomsAlert
        void onShowExistRoomsAlert(EShowExistRoomsAlertType alertType);
        // -- Interface declaration: onShowAccountNotEqualAlert
        void onShowAccountNotEqualAlert();
    }
    

    
    /// <summary>
    /// askStart and askStop return nothing. Samples arrive as StatisticsData through onDataUpdate,
    /// carrying audio and video entries plus round-trip and packet-loss figures.
    /// </summary>
    public interface IConnectorStatisticsController
    {
        void initialize();
        void clean();
        void setDelegate(IConnectorStatisticsControllerDelegate @delegate);
        void askStart();
        void askStop();
    }


        // ------------------------------------------------
        // ----------------- Delegate_Out Interface
    public interface IConnectorStatisticsControllerDelegate
    {
        // -- Interface declaration: onDataUpdate
        void onDataUpdate(Ixvalin.StatisticsData data);
    }
    

    
    public partial interface IControllerFactory
    {
        // -- Function: createApplicationController
        Ixvalin.IApplicationController createApplicationController();
        // -- Function: createRoomsFeatureFlagController
        Ixvalin.IRoomsFeatureFlagController createRoomsFeatureFlagController();
        // -- Function: createAndonTraceController
        Ixvalin.IAndonTraceController createAndonTraceController();
        // -- Function: createKibanaReportController
        Ixvalin.IKibanaReportController createKibanaReportController();
        // -- Function: createDynamicBrandController
        Ixvalin.IDynamicBrandController createDynamicBrandController();
        // -- Function: createRebootConnector
        Ixvalin.IRebootConnector createRebootConnector();
        // -- Function: createRoomsBeldavoMeetingController
        Ixvalin.IRoomsBeldavoMeetingController createRoomsBeldavoMeetingController();
        // -- Function: createWebinarAttendeeController
        Ixvalin.IWebinarAttendeeController createWebinarAttendeeController();
        // -- Function: createAudioDumpController
        Ixvalin.IAudioDumpController createAudioDumpController();
        // -- Function: createLcMonitorController
        Ixvalin.ILcMonitorController createLcMonitorController();
        // -- Function: createConnectorStatisticsController
        Ixvalin.IConnectorStatisticsController createConnectorStatisticsController();
        // -- Function: createHostStatisticsController
        Ixvalin.IHostStatisticsController createHostStatisticsController();
        // -- Function: createTrackingModeConnector
        Ixvalin.ITrackingModeConnector createTrackingModeConnector();
        // -- Function: createTrackingModeController
        Ixvalin.ITrackingModeController createTrackingModeController();
        // -- Function: createShareActionUiController
        Ixvalin.IShareActionUiController createShareActionUiController();
        // -- Function: createShareActionUiConnector
        Ixvalin.IShareActionUiConnector createShareActionUiConnector();
        // -- Function: createUpgradeStatusController
        Ixvalin.IUpgradeStatusController createUpgradeStatusController();
        // -- Function: createUpgradeStatusConnector
        Ixvalin.IUpgradeStatusConnector createUpgradeStatusConnector();
        // -- Function: createRoomsUserGuideController
        Ixvalin.IRoomsUserGuideController createRoomsUserGuideController();
        // -- Function: getCommonProviderController
        Ixvalin.ICommonProviderController getCommonProviderController();
        // -- Function: createAnalyticsController
        Ixvalin.IAnalyticsController createAnalyticsController();
        // -- Function: createHostPacController
        Ixvalin.IHostPacController createHostPacController();
        // -- Function: createLayoutModeSettingController
        Ixvalin.ILayoutModeSettingController createLayoutModeSettingController();
        // -- Function: createLayoutModeSettingConnector
        Ixvalin.ILayoutModeSettingConnector createLayoutModeSettingConnector();
        // -- Function: createSpringThemeController
        Ixvalin.ISpringThemeController createSpringThemeController();
        // -- Function: createScheduleCheckInController
        Ixvalin.IScheduleCheckInController createScheduleCheckInController();
        // -- Function: createScheduleCheckInConnector
        Ixvalin.IScheduleCheckInConnector createScheduleCheckInConnector();
        // -- Function: createBleQrController
        Ixvalin.IBleQrController createBleQrController();
        // -- Function: createBleQrConnector
        Ixvalin.IBleQrConnector createBleQrConnector();
        // -- Function: createUltrasonicController
        Ixvalin.IUltrasonicController createUltrasonicController();
        // -- Function: createVoiceInputController
        Ixvalin.IVoiceInputController createVoiceInputController();
        // -- Function: createVoiceInputConnector
        Ixvalin.IVoiceInputConnector createVoiceInputConnector();
    }

    
    /// <summary>
    /// Settings come as getter/setter pairs of different widths. Sensitive-log, feedback and
    /// webinar-banner intervals are long, while the schedule upgrade, schedule reboot and CustomLc
    /// check intervals are int.
    /// </summary>
    public interface IDebugSettingViewModelController
    {
        void initialize();
        void clean();
        void setDelegate(IDebugSettingViewModelControllerDelegate @delegate);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getSensitiveLogEnabled();
        void setSensitiveLogEnabled([MarshalAs(UnmanagedType.U1)] bool enable);
        long getSensitiveLogActiveInterval();
        void setSensitiveLogActiveInterval(long interval);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getCustomFeedbackIntervalEnable();
        void setCustomFeedbackIntervalEnable([MarshalAs(UnmanagedType.U1)] bool enable);
        long getCustomFeedbackInterval();
        void setCustomFeedbackInterval(long interval);
        int getScheduleUpgradeInterval();
        void setScheduleUpgradeInterval(int interval);
        int getScheduleRebootInterval();
        void setScheduleRebootInterval(int interval);
        int getMockIssueReportCount();
        void setMockIssueReportCount(int count);
        long getWebinarQualityBannerInterval();
        void setWebinarQualityBannerInterval(long interval);
        int getCustomLcCheckInterval();
        void setCustomLcCheckInterval(int interval);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getSuperResolutionDebugMode();
        void setSuperResolutionDebugMode([MarshalAs(UnmanagedType.U1)] bool enable);
    }

    
    /// <summary>
    /// Each callback uses the same type as its setter. No callback exists for the schedule upgrade
    /// interval, the schedule reboot interval or the super-resolution debug mode, so changes to
    /// those are seen only by calling the getters.
    /// </summary>
    public interface IDebugSettingViewModelControllerDelegate
    {
        // -- Interface declaration: onSensitiveLogEnabledUpdated
        void onSensitiveLogEnabledUpdated([MarshalAs(UnmanagedType.U1)] bool enable);
        // -- Interface declaration: onSensitiveLogActiveIntervalUpdated
        void onSensitiveLogActiveIntervalUpdated(long interval);
        // -- Interface declaration: onCustomFeedbackIntervalEnableUpdated
        void onCustomFeedbackIntervalEnableUpdated([MarshalAs(UnmanagedType.U1)] bool enable);
        // -- Interface declaration: onCustomFeedbackIntervalUpdated
        void onCustomFeedbackIntervalUpdated(long interval);
        // -- Interface declaration: onWebinarQualityBannerIntervalUpdated
        void onWebinarQualityBannerIntervalUpdated(long interval);
        // -- Interface declaration: onMockIssueReportCountUpdated
        void onMockIssueReportCountUpdated(int count);
        // -- Interface declaration: onCustomLcCheckIntervalUpdated
        void onCustomLcCheckIntervalUpdated(int interval);
    }

    
    /// <summary>
    /// getMeetingName, getBrandName and getTermOfServiceLink take a localCode, while
    /// getPrivacyNoticeLink takes none. isRcBrand checks whatever brand id string it is given, for
    /// example the result of getMeetingBrandId or getAccountBrandId.
    /// </summary>
    public interface IDynamicBrandController
    {
        string getDebrandResourcePath();
        string getBrandUiResourcePath();
        string getMeetingName(string localCode);
        string getBrandName(string localCode);
        string getPrivacyNoticeLink();
        string getTermOfServiceLink(string localCode);
        string getMeetingBrandId();
        string getAccountBrandId();
        [return: MarshalAs(UnmanagedType.U1)]
        bool isRcBrand(string brandId);
        [return: MarshalAs(UnmanagedType.U1)]
        bool isSupportFeedback();
        [return: MarshalAs(UnmanagedType.U1)]
        bool isBizAccount();
        void initialize();
        void clean();
        /// <summary>
        /// The delegate's only callback, onBrandUiResourcePathChange, carries no argument, so the
        /// new path must be fetched again with getBrandUiResourcePath.
        /// </summary>
        void setDelegate(IDynamicBrandControllerDelegate @delegate);
    }


        // ------------------------------------------------
        // ----------------- Delegate_Out Interface
    public interface IDynamicBrandControllerDelegate
    {
        // -- Interface declaration: onBrandUiResourcePathChange
        void onBrandUiResourcePathChange();
    }
    

    

    
    /// <summary>
    /// Every lookup also takes the category, so emojiIndex is relative to a category and the same
    /// index refers to different entries in different categories. getEmoji takes a colorIndex for
    /// the same emoji and category that getEmojiColorCount and getEmojiLastColorIndex describe.
    /// isDataLoaded and onDataLoadComplete(isSuccess) let callers wait for the data before
    /// indexing.
    /// </summary>
    public interface IEmojiPickerViewModelController
    {
        // -- Function: initialize
        void initialize();
        // -- Function: clean
        void clean();
        // -- Function: setDelegate
        void setDelegate(Ixvalin.IEmojiPickerViewModelControllerDelegate @delegate);
        // -- Function: isDataLoaded
        [return: MarshalAs(UnmanagedType.U1)]
        bool isDataLoaded();
        // -- Function: getCategories
        System.Collections.Generic.List<Ixvalin.EEmojiCategory> getCategories();
        // -- Function: getEmojiCount
        int getEmojiCount(Ixvalin.EEmojiCategory category);
        // -- Function: getEmojiColorCount
        int getEmojiColorCount(int emojiIndex, Ixvalin.EEmojiCategory category);
        // -- Function: getEmojiLastColorIndex
        int getEmojiLastColorIndex(int emojiIndex, Ixvalin.EEmojiCategory category);
        // -- Function: getEmojiColorNameByShortName
        string getEmojiColorNameByShortName(string shortName);
        // -- Function: getEmoji
        Ixvalin.Emoji getEmoji(int emojiIndex, int colorIndex, Ixvalin.EEmojiCategory category);
        // -- Function: setFrequentlyUsedEmoji
        void setFrequentlyUsedEmoji(string shortName, string label, string emojiCode, string fullEmojiCode);
    }


        // ------------------------------------------------
        // ----------------- Delegate_Out Interface
    public interface IEmojiPickerViewModelControllerDelegate
    {
        // -- Interface declaration: onDataLoadComplete
        void onDataLoadComplete([MarshalAs(UnmanagedType.U1)] bool isSuccess);
    }
    

    
    /// <summary>
    /// sendCurrentMeetingInfo takes no arguments, while sendMeetingInfo passes the brand, meeting
    /// link and meeting name explicitly as strings.
    /// </summary>
    public interface IHostPacController
    {
        void initialize();
        void clean();
        void setDelegate(IHostPacControllerDelegate @delegate);
        void sendCurrentMeetingInfo();
        void sendMeetingInfo(string brand, string meetLink, string meetName);
    }
    #endregion // DeclareInterface
}

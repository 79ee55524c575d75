using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DranoNex
{
    /// <summary>
    /// This is a debug surface; most members are paired setters and getters of one flag each, with
    /// bool marshalled as U1.
    /// </summary>
    public partial interface IDebugPanelViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IDebugPanelViewModelNative
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Media Info Debug Delegate
        /// </summary>
        /// <param name="mode"></param>
        public delegate void OnShowMediaInfoDelegate(EMediaInfoDisplayMode mode);
        /// <summary>
        /// Support to syn mediaInfo visibility
        /// </summary>
        public event OnShowMediaInfoDelegate? OnShowMediaInfo;

        /// <summary>
        /// init
        /// </summary>
        void init();

        /// <summary>
        /// Clean 
        /// </summary>
        void clean();

        /// <summary>
        /// addSink and removeSink take the same sink type, so a handler is removed by passing the
        /// instance that was registered.
        /// </summary>
        void addSink(IDebugPanelViewModelSink sink);

        void removeSink(IDebugPanelViewModelSink sink);

        /// <summary>
        /// get host env types
        /// </summary>
        /// <returns></returns>
        List<RoomsEnvironmentItem> getEnvironmentTypes();

        /// <summary>
        /// set environment by type
        /// </summary>
        /// <param name="envType"></param>
        /// <param name="selectedItem"></param>
        void setEnvironmentSelectedItem(EEnvType envType, string selectedItem);

        /// <summary>
        /// add an environment
        /// </summary>
        /// <param name="strJson"></param>
        void addEnvironment(string strJson);

        /// <summary>
        /// get CodeBranch Name
        /// </summary>
        /// <returns></returns>
        string getCodeBranch();

        /// <summary>
        /// get host version
        /// </summary>
        /// <returns></returns>
        string getHostVersion();

        /// <summary>
        /// Set Avatar Cache
        /// </summary>
        /// <param name="count"></param>
        void setAvatarCache(int count);

        /// <summary>
        /// send log via filestack
        /// </summary>
        public void sendLogViaFileStack();

        /// <summary>
        /// send log via email
        /// </summary>
        public void sendLogViaEmail();

        /// <summary>
        /// show log folder
        /// </summary>
        public void showLogFolder();

        /// <summary>
        /// send audio files via email
        /// </summary>
        public void sendAudioFiles();

        /// <summary>
        /// The failure to simulate is chosen by ECrashType; simulationAnr takes no arguments.
        /// </summary>
        void simulationCrash(ECrashType crashType);

        void simulationAnr();

        /// <summary>
        /// The name and its parameter are used as spelled.
        /// </summary>
        void enableSenstive([MarshalAs(UnmanagedType.U1)] bool issenstive);

        /// <summary>
        /// sendFeedBackCustomMsg: Send custom message to feedback log module
        /// </summary>
        /// <param name="strMsg"> custom msg string</param>
        void sendFeedBackCustomMsg(string strMsg);
        /// <summary>
        /// send report issue to bugsnag
        /// </summary>
        /// <param name="strMsg"></param>
        void sendReportIssue(string strMsg, EReportIssueType reportType);
        /// <summary>
        /// The argument is a count of minutes, as the parameter name shows.
        /// </summary>
        void setUpdatePasscode(int nMinute);

        /// <summary>
        /// The meeting id is passed as a string, not a number.
        /// </summary>
        void joinMeeting(string strMeetingID);
        void leaveMeeting();
        void startHDMISharing();

        /// <summary>
        /// setPtzMockEnable : 配置mock的PTZ功能打开或关闭
        /// </summary>
        /// <param name="enable"> 是否开启</param>
        void setPtzMockEnable([MarshalAs(UnmanagedType.U1)] bool enable);

        /// <summary>
        /// setPtzPanEnable : 配置PTZ水平值生效或失效
        /// </summary>
        /// <param name="enable"> 是否开启</param>
        void setPtzPanEnable([MarshalAs(UnmanagedType.U1)] bool enable);

        /// <summary>
        /// setPtzTiltEnable : 配置PTZ垂直值生效或失效
        /// </summary>
        /// <param name="enable"> 是否开启</param>
        void setPtzTiltEnable([MarshalAs(UnmanagedType.U1)] bool enable);

        /// <summary>
        /// setPtzZoomEnable : 配置PTZ焦距值生效或失效
        /// </summary>
        /// <param name="enable"> 是否开启</param>
        void setPtzZoomEnable([MarshalAs(UnmanagedType.U1)] bool enable);

        /// <summary>
        /// set auto framing enable
        /// </summary>
        void setAutoFrameEnable([MarshalAs(UnmanagedType.U1)] bool enable);

        /// <summary>
        /// dump log: whether current is prodcution server or not.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isProductionEnv();
        /// <summary>
        /// Unlike joinMeeting, this takes no meeting id.
        /// </summary>
        void joinWebinar();

        /// <summary>
        /// setAecDumpEnable: 是否开启保存AecDump,类型为bool，默认为false
        /// </summary>
        /// <param name="enable"> 是否保存</param>
        void setAecDumpEnable([MarshalAs(UnmanagedType.U1)] bool enable);

        /// <summary>
        /// getIsEnableAutoAdjustResolution():  whether enable auto adjust resolution
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsEnableAutoAdjustResolution();

        /// <summary>
        /// setIsEnableAutoAdjustResolution:  whether enable auto adjust resolution.
        /// </summary>
        /// <param name="enable"> true，不自动调节设备分辨率 false：自动调节设备分辨率</param>
        void setIsEnableAutoAdjustResolution([MarshalAs(UnmanagedType.U1)] bool enable);

        /// <summary>
        /// set the visibility of the SoftPhone debug info
        /// </summary>
        /// <param name="show"></param>
        void setIsShowSoftPhoneDebugInfo([MarshalAs(UnmanagedType.U1)] bool show);

        /// <summary>
        /// get the visibility of the SoftPhone debug info
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIsShowSoftPhoneDebugInfo();

        /// <summary>
        /// switch  rooms displays model
        /// </summary>
        /// <param name="model"></param>
        void switchRoomsDisplaysModel(ERoomsModelType model);

        /// <summary>
        /// The configuration is passed as a JSON string, the same format addEnvironment takes.
        /// </summary>
        void edrSaveTestConfig(string strJson);
        void sendCcError();
        /// <summary>
        /// The size is given in megabytes; a value of 10 means 10 MB volumes.
        /// </summary>
        void setZipPackageVolumesSize(int volumesSizeInMB);
        /// <summary>
        /// From here on, each setX(bool) is paired with a getX() that reads the same flag back.
        /// </summary>
        void setTreatNoiseAsEcho([MarshalAs(UnmanagedType.U1)] bool noiseAsEcho);
        void setSfuAgcEnable([MarshalAs(UnmanagedType.U1)] bool enable);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getSfuAgcEnable();
        void setSfuNsEnable([MarshalAs(UnmanagedType.U1)] bool enable);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getSfuNsEnable();

        /// <summary>
        /// setKrispEnable: 设置是否开启Krisp降噪
        /// </summary>
        /// <param name="enable">是否开启</param>
        void setKrispEnable([MarshalAs(UnmanagedType.U1)] bool enable);

        /// <summary>
        /// getKrispEnable 获取Krisp是否开启状态
        /// </summary>
        /// <returns>开启状态</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool getKrispEnable();

        void setWebrtcNsEnable([MarshalAs(UnmanagedType.U1)] bool enable);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getWebrtcNsEnable();

        void setWebrtcAecEnable([MarshalAs(UnmanagedType.U1)] bool enable);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getWebrtcAecEnable();


        void setWebrtcAgcEnable([MarshalAs(UnmanagedType.U1)] bool enable);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getWebrtcAgcEnable();


        void setWebrtcEqEnable([MarshalAs(UnmanagedType.U1)] bool enable);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getWebrtcEqEnable();

        void setIgnoreCloudConfig([MarshalAs(UnmanagedType.U1)] bool enable);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getIgnoreCloudConfig();

        void setEnableVideoShare([MarshalAs(UnmanagedType.U1)] bool enable);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getEnableVideoShare();

        /// <summary>
        /// The context id is set separately from starting the trace, so it has to be set before
        /// startAndonTrace.
        /// </summary>
        void setAndonContextId(string contextId);
        void startAndonTrace();
        void stopAndonTrace();
        void setAndonDataValid([MarshalAs(UnmanagedType.U1)] bool valid);

        void webinarStatusChange4Debug(string status);

        void setSharedAudioWithBeldavoMusicAttr([MarshalAs(UnmanagedType.U1)] bool enable);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getSharedAudioWithBeldavoMusicAttr();

        void setSharedAudioWithRnNoiseAttr([MarshalAs(UnmanagedType.U1)] bool enable);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getSharedAudioWithRnNoiseAttr();

        void setEchoLeakEnable([MarshalAs(UnmanagedType.U1)] bool enable);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getEchoLeakEnable();
        /// <summary>
        /// This only takes a flag, with no matching getter.
        /// </summary>
        void setHardwareNetworkStatusMockForAt([MarshalAs(UnmanagedType.U1)] bool isMock);
        void setFullHdVideoEnable([MarshalAs(UnmanagedType.U1)] bool enable);
        [return: MarshalAs(UnmanagedType.U1)]
        bool getFullHdVideoEnable();
        /// <summary>
        /// The mode is a plain int, and getAutoMakeEchoMode returns that same int, not an enum.
        /// </summary>
        void setAutoMakeEchoMode(int mode);
        int getAutoMakeEchoMode();
        void mockRebootOS ();
    }
}

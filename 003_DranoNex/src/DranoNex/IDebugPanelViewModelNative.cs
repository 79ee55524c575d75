/*
 * Debug panel contract covering environment selection, log and audio collection, simulated
 * crashes, meeting control, pan-tilt-zoom mocks and many audio toggles. Most toggles are a bool
 * setter, some with a matching getter, and each bool is marshalled as a single byte to match a
 * native one-byte bool. Callers init the model and add an IDebugPanelViewModelSink before use,
 * then clean it afterwards.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IDebugPanelViewModelNative
{
  void init();
  void clean();
  void addSink(IDebugPanelViewModelSink sink);
  void removeSink(IDebugPanelViewModelSink sink);
  /// <summary>
  /// Lists environment items; setEnvironmentSelectedItem picks one per EEnvType by its string, and
  /// addEnvironment takes a JSON string.
  /// </summary>
  List<RoomsEnvironmentItem> getEnvironmentTypes();
  void setEnvironmentSelectedItem(EEnvType envType, string selectedItem);
  void addEnvironment(string strJson);
  string getCodeBranch();
  string getHostVersion();
  void setAvatarCache(int count);
  void sendLogViaFileStack();
  void sendLogViaEmail();
  void showLogFolder();
  void sendAudioFiles();
  /// <summary>
  /// The crash kind is chosen by ECrashType, while simulationAnr takes no parameter.
  /// </summary>
  void simulationCrash(ECrashType crashType);
  void simulationAnr();
  void enableSenstive([MarshalAs(UnmanagedType.U1)] bool issenstive);
  void sendFeedBackCustomMsg(string strMsg);
  void sendReportIssue(string strMsg, EReportIssueType reportType);
  void setUpdatePasscode(int nMinute);
  void joinMeeting(string strMeetingID);
  void leaveMeeting();
  void startHDMISharing();
  /// <summary>
  /// Pan-tilt-zoom flags: one switch for the mock and one per axis, each a bool setter with no
  /// getter in this interface.
  /// </summary>
  void setPtzMockEnable([MarshalAs(UnmanagedType.U1)] bool enable);
  void setPtzPanEnable([MarshalAs(UnmanagedType.U1)] bool enable);
  void setPtzTiltEnable([MarshalAs(UnmanagedType.U1)] bool enable);
  void setPtzZoomEnable([MarshalAs(UnmanagedType.U1)] bool enable);
  void setAutoFrameEnable([MarshalAs(UnmanagedType.U1)] bool enable);
  [return: MarshalAs(UnmanagedType.U1)]
  bool isProductionEnv();
  void joinWebinar();
  void setAecDumpEnable([MarshalAs(UnmanagedType.U1)] bool enable);
  /** adjust CSPA setting for XSM 
   */
  [return: MarshalAs(UnmanagedType.U1)]
  bool getIsEnableAutoAdjustResolution();
  void setIsEnableAutoAdjustResolution([MarshalAs(UnmanagedType.U1)] bool enable);
  void setIsShowSoftPhoneDebugInfo([MarshalAs(UnmanagedType.U1)] bool show);
  [return: MarshalAs(UnmanagedType.U1)]
  bool getIsShowSoftPhoneDebugInfo();
  void switchRoomsDisplaysModel(ERoomsModelType model);
  /// <summary>
  /// Takes a test configuration as a JSON string, like addEnvironment.
  /// </summary>
  void edrSaveTestConfig(string strJson);
  void sendCcError();
  void setZipPackageVolumesSize(int volumesSizeInMB);
  /// <summary>
  /// This flag has no getter here, unlike the switches that follow.
  /// </summary>
  void setTreatNoiseAsEcho([MarshalAs(UnmanagedType.U1)] bool noiseAsEcho);
  /// <summary>
  /// From here to setEnableVideoShare, every setter has a paired getter right after it.
  /// </summary>
  void setSfuAgcEnable([MarshalAs(UnmanagedType.U1)] bool enable);
  [return: MarshalAs(UnmanagedType.U1)]
  bool getSfuAgcEnable();
  void setSfuNsEnable([MarshalAs(UnmanagedType.U1)] bool enable);
  [return: MarshalAs(UnmanagedType.U1)]
  bool getSfuNsEnable();
  void setKrispEnable([MarshalAs(UnmanagedType.U1)] bool enable);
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
  /// setAndonContextId takes a string context id; tracing has separate start and stop calls and a
  /// data-valid flag.
  /// </summary>
  void setAndonContextId(string contextId);
  void startAndonTrace();
  void stopAndonTrace();
  void setAndonDataValid([MarshalAs(UnmanagedType.U1)] bool valid);
  /// <summary>
  /// Takes the webinar status as a free-form string, not an enum.
  /// </summary>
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
  /// A mock switch with no getter, like the pan-tilt-zoom mocks.
  /// </summary>
  void setHardwareNetworkStatusMockForAt([MarshalAs(UnmanagedType.U1)] bool isMock);
  void setFullHdVideoEnable([MarshalAs(UnmanagedType.U1)] bool enable);
  [return: MarshalAs(UnmanagedType.U1)]
  bool getFullHdVideoEnable();
  /// <summary>
  /// The echo mode is a plain int read back by getAutoMakeEchoMode; the signature sets no range on
  /// it.
  /// </summary>
  void setAutoMakeEchoMode(int mode);
  int getAutoMakeEchoMode();
  /// <summary>
  /// Like simulationCrash and simulationAnr, a trigger with no argument and no result.
  /// </summary>
  void mockRebootOS();
}
}

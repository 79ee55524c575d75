/*
 * Declares the debug settings contract. Most settings appear twice: once as a property and once as
 * a get/set method pair. Several of them also have a change event that carries the new value.
 * Boolean members are marshalled as one-byte values (UnmanagedType.U1) so they line up with a
 * single-byte native bool across interop. Integer settings keep the same width in every place they
 * appear.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Ixvalin.ViewModels;
public partial interface IDebugSettingViewModel : INotifyPropertyChanged, IModel
{
    /// <summary>
    /// The U1 attributes make the getter return, and the setter accept, a one-byte bool. The same
    /// marshalling is used by getSensitiveLogEnabled, setSensitiveLogEnabled and the
    /// OnSensitiveLogEnabled payload.
    /// </summary>
    bool SensitiveLogEnabled { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    public delegate void OnCustomFeedbackIntervalDelegate(Int64 customFeedbackInterval);
    public delegate void OnCustomFeedbackIntervalEnableDelegate([MarshalAs(UnmanagedType.U1)] Boolean customFeedbackIntervalEnable);
    /// <summary>
    /// The Int32 payload matches CustomLcCheckInterval, while the feedback, sensitive log and
    /// webinar banner interval delegates carry Int64.
    /// </summary>
    public delegate void OnCustomLcCheckIntervalDelegate(Int32 customLcCheckInterval);
    public delegate void OnMockIssueReportCountDelegate(Int32 mockIssueReportCount);
    public delegate void OnSensitiveLogActiveIntervalDelegate(Int64 sensitiveLogActiveInterval);
    public delegate void OnSensitiveLogEnabledDelegate([MarshalAs(UnmanagedType.U1)] Boolean sensitiveLogEnabled);
    public delegate void OnWebinarQualityBannerIntervalDelegate(Int64 webinarQualityBannerInterval);
    /// <summary>
    /// Typed long to match the Int64 used by getSensitiveLogActiveInterval and its change delegate.
    /// The setter's parameter doc gives the unit as minutes.
    /// </summary>
    long SensitiveLogActiveInterval { get; set; }
    bool CustomFeedbackIntervalEnable { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    long CustomFeedbackInterval { get; set; }
    int MockIssueReportCount { get; set; }

    long WebinarQualityBannerInterval { get; set; }

    int CustomLcCheckInterval { get; set; } // in minutes

    /// <summary>
    /// Notify that customized feedback interval switch is updated.
    /// </summary>
    event OnCustomFeedbackIntervalEnableDelegate OnCustomFeedbackIntervalEnable;
    /// <summary>
    /// Notify that customized feedback interval (minutes) is updated.
    /// </summary>
    event OnCustomFeedbackIntervalDelegate OnCustomFeedbackInterval;
    event OnMockIssueReportCountDelegate OnMockIssueReportCount;

    /// <summary>
    /// Notify that custom LC check interval setting is updated.
    /// </summary>
    event OnCustomLcCheckIntervalDelegate OnCustomLcCheckInterval;

    event OnWebinarQualityBannerIntervalDelegate OnWebinarQualityBannerInterval;
    /// <summary>
    /// Notify that sensitive log status is updated.
    /// </summary>
    event OnSensitiveLogEnabledDelegate OnSensitiveLogEnabled;
    /// <summary>
    /// Notify that sensitive log active interval (minutes) is updated.
    /// </summary>
    event OnSensitiveLogActiveIntervalDelegate OnSensitiveLogActiveInterval;

    /// <summary>
    /// The new modifier redeclares PropertyChanged from INotifyPropertyChanged on this interface,
    /// so handlers attached through an IDebugSettingViewModel reference bind to this declaration.
    /// </summary>
    new event PropertyChangedEventHandler PropertyChanged;

    void initialize();
    void clean();
    void setDelegate(IDebugSettingViewModelControllerDelegate @delegate);

    [return: MarshalAs(UnmanagedType.U1)]
    Boolean getSensitiveLogEnabled();
    void setSensitiveLogEnabled([MarshalAs(UnmanagedType.U1)] Boolean enable);
    Int64 getSensitiveLogActiveInterval();
    /// <param name="interval">Sensitive log active interval, in minutes</param>
    void setSensitiveLogActiveInterval(Int64 interval);

    [return: MarshalAs(UnmanagedType.U1)]
    Boolean getCustomFeedbackIntervalEnable();
    void setCustomFeedbackIntervalEnable([MarshalAs(UnmanagedType.U1)] Boolean enable);
    Int64 getCustomFeedbackInterval();
    void setCustomFeedbackInterval(Int64 interval);

    /// <summary>
    /// The schedule upgrade and reboot intervals have Int32 getters and setters only. Unlike most
    /// settings here, they have no property and no change event.
    /// </summary>
    Int32 getScheduleUpgradeInterval();
    void setScheduleUpgradeInterval(Int32 interval);

    Int32 getScheduleRebootInterval();
    void setScheduleRebootInterval(Int32 interval);

    Int32 getMockIssueReportCount();
    void setMockIssueReportCount(Int32 count);

    Int64 getWebinarQualityBannerInterval();
    void setWebinarQualityBannerInterval(Int64 interval);

    Int32 getCustomLcCheckInterval();
    void setCustomLcCheckInterval(Int32 interval);

    /// <summary>
    /// Super resolution debug mode likewise exposes only a method pair, with no property or event,
    /// marshalled as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean getSuperResolutionDebugMode();
    void setSuperResolutionDebugMode([MarshalAs(UnmanagedType.U1)] Boolean enable);
}

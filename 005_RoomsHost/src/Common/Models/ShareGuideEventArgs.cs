/*
 * Carries the meeting details and display switches that a share-guide view needs when a meeting is
 * created or joined, passed as event arguments. The parameterized constructor fills the type,
 * meeting ID, pair code, password, tab flag and wireless share code. BrandShareUrl and the
 * Show/Enable flags keep their defaults, empty and false, until they are set through the
 * properties. ToString builds a one-line log description.
 */
using RoomsHost.Common.Extensions;

namespace RoomsHost.Common.Models;

/// <summary>
/// 新建或加入会议事件参数
/// </summary>
public class ShareGuideEventArgs : EventArgs
{
    // 会议ID
    public string MeetingId { get; set; } = string.Empty;

    // 配对码
    public string PairCode { get; set; } = string.Empty;

    // 会议密码
    public string MeetingPassword { get; set; } = string.Empty;

    public string BrandShareUrl { get; set; } = string.Empty;

    public string WirelessShareCode { get; set; } = string.Empty;

    // 是否显示tab
    public bool IsTab { get; set; }

    // 类型
    public UIShareGuideType ShareGuideType { get; set; }

    // 是否显示 摄像头入会共享
    public bool ShowCameraTab { get; set; }

    // 是否显示 HDMI 入会共享
    public bool ShowHdmiTab { get; set; }

    // 是否显示 无线入会共享
    public bool ShowWirelesslyTab { get; set; }

    // HDMI 入会共享是否有Audio共享
    public bool EnableHdmiShareAudio { get; set; }

    public ShareGuideEventArgs() { }

    public ShareGuideEventArgs(UIShareGuideType shareGuideType, string meetingId, string pairCode, string password,
        bool isTab, string wirelessShareCode)
    {
        ShareGuideType = shareGuideType;
        MeetingId = meetingId;
        PairCode = pairCode;
        MeetingPassword = password;
        IsTab = isTab;
        WirelessShareCode = wirelessShareCode;
    }

    public override string ToString()
    {
        // GetHashCode() lets log lines from the same instance be matched; the password goes
        // through SensitiveDesensitization instead of being written as is, while every other
        // field, WirelessShareCode included, is written verbatim.
        return $"[ShareGuideEventArgs]<{GetHashCode()}> " +
               $"MeetingId:{MeetingId}," +
               $"PairCode:{PairCode}," +
               $"IsTab:{IsTab}," +
               $"ShareGuideType:{ShareGuideType}," +
               $"MeetingPassword:{MeetingPassword.SensitiveDesensitization()}," +
               $"ShowCameraTab:{ShowCameraTab}," +
               $"ShowHdmiTab:{ShowHdmiTab}," +
               $"ShowWirelesslyTab:{ShowWirelesslyTab}," +
               $"EnableHdmiShareAudio:{EnableHdmiShareAudio}," +
               $"BrandShareUrl:{BrandShareUrl}, " +
               $"WirelessShareCode:{WirelessShareCode}";
    }
}

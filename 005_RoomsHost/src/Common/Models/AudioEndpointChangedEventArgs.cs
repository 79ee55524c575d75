using RoomsHost.Common.Helpers;

namespace RoomsHost.Common.Models;

/// <summary>
/// 音频端点设备变更事件参数。
/// </summary>
public sealed class AudioEndpointChangedEventArgs : EventArgs
{
    /// <summary>
    /// 事件唯一标识（同一平台内输出设备、麦克风设备、默认设备三类事件共用全局递增序号）。
    /// </summary>
    public long EventId { get; internal set; }

    /// <summary>
    /// 设备 ID 的明文哈希（当 ChangeType 为 DefaultChanged 时为空字符串）。
    /// </summary>
    public string DeviceIdHash { get; init; }

    /// <summary>
    /// 变更类型。
    /// </summary>
    public AudioEndpointChangeType ChangeType { get; init; }

    /// <summary>
    /// 数据流方向（"Render"=扬声器/输出设备，"Capture"=麦克风/输入设备）。仅 Added/Removed/StateChanged 时有效。
    /// </summary>
    public string DataFlow { get; init; }

    /// <summary>
    /// 设备角色（"Console"、"Multimedia"、"Communications"，或 "All" 表示全类别）。仅 DefaultChanged 时有效。
    /// </summary>
    public string Role { get; init; }

    /// <summary>
    /// 当 ChangeType 为 DefaultChanged 时，指示当前&quot;默认设备&quot;是否存在可用设备。
    /// </summary>
    public bool DefaultDeviceAvailable { get; init; }

    /// <summary>
    /// 设备当前的新状态（仅当 ChangeType 为 StateChanged 时有效）。
    /// </summary>
    public uint State { get; init; }
}

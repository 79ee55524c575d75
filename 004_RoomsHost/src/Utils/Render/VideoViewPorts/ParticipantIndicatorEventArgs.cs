/*
 * Carries the state of a participant's indicator: display name, network quality, reconnect and
 * room connecting flags, audio status and connection state, and the local and share flags.
 * Equality compares all eight values, and the hash adds up their hashes, so equal instances always
 * hash alike.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Extensions;
using static RoomsHost.UserControls.AudioIndicator;

namespace RoomsHost.Utils.Render.VideoViewPorts;

public class ParticipantIndicatorEventArgs : EventArgs
{
    public ParticipantIndicatorEventArgs()
    {
    }

    public string DisplayName { get; set; } = string.Empty;
    /// <summary>
    /// Masked form of the name, for use in logs.
    /// </summary>
    public string DisplayName4Log => DisplayName.SensitiveDesensitization();
    public NqiStatus NqiStatus { get; set; } = NqiStatus.None;

    public bool ShowReconnecting { get; set; }

    /// <summary>
    /// 音视频建连中
    /// </summary>

    public bool ShowRoomConnecting { get; set; }

    public AudioStatus AudioStatus { get; set; }
    public AudioConnectionState AudioConnectionState { get; set; }
    public bool IsLocal { get; set; }

    public bool IsShare { get; set; }

    /// <summary>
    /// Passing false suppresses the network quality indicator and returns NqiStatus.None whatever
    /// the stored status.
    /// </summary>
    public NqiStatus GetSpeakingIndicatorNQI(bool needShowNqi = true)
    {
        if (!needShowNqi)
            return NqiStatus.None;
        return NqiStatus;
    }

    /// <summary>
    /// Two instances are equal only when all eight properties match; DisplayName is compared by
    /// ordinal string equality.
    /// </summary>
    public override bool Equals(object obj)
    {
        return obj is ParticipantIndicatorEventArgs indicatorEventArgs && indicatorEventArgs.DisplayName == DisplayName && indicatorEventArgs.NqiStatus == NqiStatus &&
               indicatorEventArgs.ShowReconnecting == ShowReconnecting && indicatorEventArgs.ShowRoomConnecting == ShowRoomConnecting &&
               indicatorEventArgs.AudioStatus == AudioStatus && indicatorEventArgs.AudioConnectionState == AudioConnectionState &&
               indicatorEventArgs.IsLocal == IsLocal && indicatorEventArgs.IsShare == IsShare;
    }

    /// <summary>
    /// Adding the hashes is order-insensitive, so some instances that are not equal produce the
    /// same value; that is allowed, because only equal instances must hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return DisplayName.GetHashCode() + NqiStatus.GetHashCode() + ShowReconnecting.GetHashCode() +
               ShowRoomConnecting.GetHashCode() + AudioStatus.GetHashCode() + AudioConnectionState.GetHashCode() +
               IsLocal.GetHashCode() + IsShare.GetHashCode();
    }
}

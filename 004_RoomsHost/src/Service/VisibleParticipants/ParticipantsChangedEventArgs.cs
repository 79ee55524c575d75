using System;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Service.VisibleParticipants;

/// <summary>
/// Payload for <see cref="VisibleParticipantsService.ParticipantsChanged"/>.
/// </summary>
/// <remarks>
/// Two production shapes:
///   - <b>Reset / force</b> (<see cref="IsReset"/> = true, <see cref="Data"/> set to empty):
///     emitted on canvas reset or device-removed events. Subscribers must drop
///     any prior state for this device and start greenfield.
///   - <b>Segment update</b> (<see cref="IsReset"/> = false): the payload carries
///     the new <see cref="SegmentData"/>. Subscribers
///     compare against their last-applied snapshot to react precisely.
/// </remarks>
public sealed class ParticipantsChangedEventArgs : EventArgs
{
    /// <summary>
    /// True for reset/force emissions, false for incremental segment updates.
    /// </summary>
    public bool IsReset { get; init; }

    /// <summary>
    /// Segment payload. Always <see cref="SegmentData.Empty"/> when
    /// <see cref="IsReset"/> is true.
    /// </summary>
    public SegmentData Data { get; init; }

    /// <summary>
    /// Convenience factory for the reset/force shape.
    /// </summary>
    public static ParticipantsChangedEventArgs CreateReset(string deviceId)
        => new()
        {
            DeviceId = deviceId,
            IsReset = true,
            Data = SegmentData.Empty,
        };

    /// <summary>
    /// Convenience factory for the incremental-update shape.
    /// </summary>
    public static ParticipantsChangedEventArgs CreateUpdate(
        string deviceId, SegmentData data)
        => new()
        {
            DeviceId = deviceId,
            IsReset = false,
            Data = data,
        };

    /// <summary>
    /// Device the change applies to.
    /// </summary>
    public string DeviceId { get; init; } = string.Empty;
}

namespace RoomsHost.Common.Models;

/// <summary>
/// Value type, so copies do not share changes made to their fields.
/// </summary>
public struct SpeakerDeviceInfo
{
    /// <summary>
    /// device id
    /// </summary>
    public string DeviceId { get; set; }

    /// <summary>
    /// EndPoint firendlyname
    /// </summary>
    public string DeviceName { get; set; }

    /// <summary>
    /// DeviceSampleRate
    /// </summary>
    public int SampleRate { get; set; }

    /// <summary>
    /// SystemVolume
    /// </summary>
    public int SystemVolume { get; set; }
}

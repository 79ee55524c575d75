using System.Collections.Generic;

namespace Ixvalin
{
    // Data the native core and the host pass to each other through the Ixvalin interfaces.

    public class StatisticsCpuData
    {
        public string cpuDescription;
        public float appUsedPercent;
        public float sysUsedPercent;
    }

    public class StatisticsNetworkSpeed
    {
        /// <summary>
        /// Byte counts are 64-bit, so totals past 2 GB do not wrap as an int would.
        /// </summary>
        public long sentInBytes;
        public long receivedInBytes;
    }

    public class StatisticsNetworkData
    {
        public ENetworkType type;
        /// <summary>
        /// Reference fields start null, so a new instance has no speeds until both are assigned;
        /// readers should handle null.
        /// </summary>
        public StatisticsNetworkSpeed sysSpeed;
        public StatisticsNetworkSpeed appSpeed;
    }

    public class StatisticsMeetingPair
    {
        /// <summary>
        /// Values are held as text, so numbers arrive already formatted and must be parsed before
        /// any arithmetic.
        /// </summary>
        public string sendValue;
        public string receiveValue;
    }

    public class StatisticsMeetingData
    {
        /// <summary>
        /// Each metric is its own object and stays null until set.
        /// </summary>
        public StatisticsMeetingPair packetLoss;
        public StatisticsMeetingPair latency;
        public StatisticsMeetingPair jitter;
        public StatisticsMeetingPair bitrate;
        public StatisticsMeetingPair resolution;
        public StatisticsMeetingPair fps;
    }

    public class StatisticsMemoryData
    {
    }

    public class StatisticsParticipantData
    {
        public string resolution;
        public string bitrate;
        public string fps;
    }

    /// <summary>
    /// Public fields rather than properties, so binding frameworks that look only at properties
    /// will not see them.
    /// </summary>
    public class RoomInfo
    {
        public long id;
        public string displayName;
        public bool isDigital;
    }

    public class TimeSlot
    {
        public long startTime;
        public long endTime;
    }

    public class UpcomingInfoViewModel
    {
    }

    public class UserGuide
    {
        public string id;
    }

    public class WebinarMeetingInfo
    {
        public string title;
        public string broadcastingStartTime;
        public string scheduledStartTime;
        public string sessionId;
        public string des;
    }

    public class IxvalinBrandLobbyInfo
    {
        public bool isBrandLobby;
        public string bannerImageInfo;
        public string logoInfo;
        public string themeColor;
    }

    public class IxvalinXCdnsInfo
    {
    }

    public class LayoutModeInfo
    {
        public ELayoutMode mode;
        public bool thumbnailEnabled;
        public bool thumbnailVisible;
        public EIconPosition thumbnailPosition;
        public EIconSize thumbnailSize;
    }

    public class RSpringColor
    {
        public string hex;
    }

    public class RSpringColorLoadResult
    {
        public bool success;
        public ESpringThemeMode mode;
    }

    public class UltrasonicPlaybackDeviceInfo
    {
        public string deviceId;
        public string deviceName;
        public int sampleRate;
        public int systemVolume;
    }

    public class UltrasonicPlaybackConfig
    {
        public double transmitAmplitude;
        public double gain;
        public int outputChannel;
    }

    public class Emoji
    {
        public string shortName;
        public string label;
        public string emojiCode;
        public string fullEmojiCode;
    }

    public class XVoiceAvailability
    {
    }
}

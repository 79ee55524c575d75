/*
 * Declares data classes for connection statistics and display details, each with sequential layout
 * and ANSI strings so they can be marshaled. StatisticsData groups per-flow audio and video
 * entries with network round-trip and packet-loss figures. It reaches the UI through
 * IConnectorStatisticsControllerDelegate.onDataUpdate, and MonitorInfo lists come from
 * IAnalyticsDataProvider.getMonitorInfo. Field order is the layout, so reordering, inserting or
 * retyping a field changes what a marshaled block maps onto.
 */
using System.Runtime.InteropServices;

namespace Ixvalin
{
    #region INOUT_Structure

    // -----------------------------------------------------
    // ------------- About Connector Statistics Controller -------
    // -----------------------------------------------------

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class NetworkRttStatistics
    {
        public int jitterAvg;
        public int jitterMin;
        public int jitterMax;
        public int rtt_avg;
        public int rtt_min;
        public int rtt_max;
        public int audioRtt;
        public int videoRtt;
        public int contentRtt;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class NetworkLostPacketStatistics
    {
        public int lostPackets;
        public int lostAudioPackets;
        public int lostVideoPackets;
        public int lostContentPackets;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class AudioStatistics
    {
        public string mediaFlowId;
        public string direction;
        public bool mute;
        /// <summary>
        /// The @ prefix is not part of the name; the field is named codec.
        /// </summary>
        public string @codec;
        /// <summary>
        /// jitter is a long here, while the network-level jitter fields in NetworkRttStatistics are
        /// int.
        /// </summary>
        public long jitter;
        public int pktCount;
        public int pktLost;
        public int pktFOC;
        public int discardedNetWorkDelay;
        public int discardedDeviceDelay;
        public int delayedPacket;
        public float avgPlayoutDelay;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class VideoStatistics
    {
        public string mediaFlowId;
        public string direction;
        public string @codec;
        public long jitter;
        public int pktCount;
        public int pktLost;
        public int pktFOC;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class StatisticsData
    {
        /// <summary>
        /// The full and display lists use the same element types, so an entry can be copied between
        /// them without conversion.
        /// </summary>
        public AudioStatistics[] audioStatsList;
        public VideoStatistics[] videoStatsList;
        public AudioStatistics[] audioStatsDisplayList;
        public VideoStatistics[] videoStatsDisplayList;
        public NetworkRttStatistics networkRttStatistics;
        public NetworkLostPacketStatistics networkLostPacketStatistics;
        public string recommendMediaFlowId;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class MonitorInfo
    {
        public string name;
        public string connectionInterface;
        public string connectionStatus;
        public string resolution;
    }
    #endregion // INOUT_Structure
}

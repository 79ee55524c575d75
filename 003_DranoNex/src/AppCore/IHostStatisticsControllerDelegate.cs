/*
 * Callbacks that hand back statistics when asked. Each onProvide method returns one snapshot: CPU,
 * memory, network, meeting video, audio, sharing or participant data. onTriggerUpdated passes a
 * one-byte stop flag.
 */
using System.Runtime;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin {
  public interface IHostStatisticsControllerDelegate
  {
    StatisticsCpuData onProvideCpuData();
    StatisticsMemoryData onProvideMemoryData();
    /// <summary>
    /// The timer interval is passed in milliseconds as a 64-bit value.
    /// </summary>
    StatisticsNetworkData onProvideNetworkData(long timerIntervalMs);
    StatisticsMeetingData onProvideMeetingVideoData();
    StatisticsMeetingData onProvideMeetingAudioData();
    StatisticsMeetingData onProvideMeetingSharingData();
    List<StatisticsParticipantData> onProvideParticipantData();
    void onTriggerUpdated( [MarshalAs(UnmanagedType.U1)] bool isStoped);
  }
}

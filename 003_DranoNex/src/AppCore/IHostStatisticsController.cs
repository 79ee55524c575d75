/*
 * Returns built-in statistics snapshots for memory, SIP and Beldavo video and audio, Beldavo
 * sharing, and participants. The delegate interface set by setDelegate also returns statistics,
 * through its onProvide methods.
 */
using System.Runtime;
using System.Collections.Generic;

namespace Ixvalin {
  public interface IHostStatisticsController
  {
    void initialize();
    void clean();
    void setDelegate(IHostStatisticsControllerDelegate @delegate);
    StatisticsMemoryData provideBuiltInMemoryData();
    StatisticsMeetingData provideBuiltInSipVideoData();
    StatisticsMeetingData provideBuiltInSipAudioData();
    StatisticsMeetingData provideBuiltInBeldavoVideoData();
    StatisticsMeetingData provideBuiltInBeldavoAudioData();
    StatisticsMeetingData provideBuiltInBeldavoSharingData();
    /// <summary>
    /// The model ids choose which participants the returned list describes.
    /// </summary>
    List<StatisticsParticipantData> provideBuiltInParticipantData(List<long> modelIds);
  }
}

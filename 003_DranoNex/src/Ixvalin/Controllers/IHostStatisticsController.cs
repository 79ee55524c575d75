/*
 * Declares a statistics model that pulls data through events. Each OnProvide delegate returns a
 * data object, so a subscriber supplies CPU, memory, network, meeting video, audio, sharing or
 * participant figures on demand. Built-in provide methods return memory figures, SIP and Beldavo
 * meeting figures, and participant data for given model ids. OnTriggerUpdated carries a stopped
 * flag marshalled as one byte.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;

public interface IHostStatisticsController : IModel
{
    /// <summary>
    /// These delegates return values, and invoking a multicast delegate with several handlers
    /// yields only the last handler's result.
    /// </summary>
    public delegate StatisticsCpuData OnProvideCpuDataDelegate();
    event OnProvideCpuDataDelegate? OnProvideCpuData;

    public delegate StatisticsMemoryData OnProvideMemoryDataDelegate();
    event OnProvideMemoryDataDelegate? OnProvideMemoryData;

    /// <summary>
    /// Receives the timer interval in milliseconds; it is the only provide delegate that takes an
    /// argument.
    /// </summary>
    public delegate StatisticsNetworkData OnProvideNetworkDataDelegate(long timerIntervalMs);
    event OnProvideNetworkDataDelegate? OnProvideNetworkData;

    public delegate StatisticsMeetingData OnProvideMeetingVideoDataDelegate();
    event OnProvideMeetingVideoDataDelegate? OnProvideMeetingVideoData;

    public delegate StatisticsMeetingData OnProvideMeetingAudioDataDelegate();
    event OnProvideMeetingAudioDataDelegate? OnProvideMeetingAudioData;

    public delegate StatisticsMeetingData OnProvideMeetingSharingDataDelegate();
    event OnProvideMeetingSharingDataDelegate? OnProvideMeetingSharingData;

    public delegate List<StatisticsParticipantData> OnProvideParticipantDataDelegate();
    event OnProvideParticipantDataDelegate? OnProvideParticipantData;

    public delegate void OnTriggerUpdatedDelegate([MarshalAs(UnmanagedType.U1)] bool isStoped);
    event OnTriggerUpdatedDelegate? OnTriggerUpdated;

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
    /// Takes a list of model ids and returns a list of participant data.
    /// </summary>
    List<StatisticsParticipantData> provideBuiltInParticipantData(List<long> modelIds);
}

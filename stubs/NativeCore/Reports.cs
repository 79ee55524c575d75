// Stands in for the native meeting core, which cannot be had: what the core reports (Kibana
// events, analytics through the host's provider, statistics pulled from the host).
using DranoNex;
using Ixvalin;

namespace NativeCore;

[NativeBehaviour(typeof(IKibanaReportController))]
internal class KibanaReportController : NativeObject
{
    public bool reportEvent(KibanaEventType eventType, string eventBody) => Report(eventType.ToString(), eventBody);

    public bool reportEventOrginal(string eventType, string eventBody) => Report(eventType, eventBody);

    /// <summary>An event needs a type and a body; the core writes what it reports to the host log.</summary>
    private static bool Report(string eventType, string eventBody)
    {
        if (string.IsNullOrWhiteSpace(eventType) || string.IsNullOrWhiteSpace(eventBody))
            return false;
        Core.Instance<IHostLoggingManager>().writeLog("KibanaReport", ELoggingType.Service, $"[{eventType}] {eventBody}", "", nameof(Report), 0);
        return true;
    }
}

/// <summary>Hands analytics to the provider the host set on the common provider controller.</summary>
[NativeBehaviour(typeof(IAnalyticsController))]
internal class AnalyticsController : NativeObject
{
    private static IAnalyticsProvider Provider
        => ((NativeObject)Core.Instance<IControllerFactory>().getCommonProviderController()).Kept<IAnalyticsProvider>("AnalyticsProvider");

    public void track(string name, Dictionary<string, string> properties) => Provider?.track(name, properties ?? new());

    public void screen(string name, Dictionary<string, string> properties) => Provider?.screen(name, properties ?? new());

    public void flush() => Provider?.flush();

    public void reset() => Provider?.reset();
}

/// <summary>
/// Between initialize and clean the core pulls the host's statistics through its delegate every
/// PullIntervalMs; its own (built-in) figures come from the meeting it runs, which has no media.
/// </summary>
[NativeBehaviour(typeof(IHostStatisticsController))]
internal class HostStatisticsController : NativeObject
{
    private const int PullIntervalMs = 2000;
    private Timer _timer;

    public void initialize()
    {
        Core.Post(() => Notify<IHostStatisticsControllerDelegate>(d => d.onTriggerUpdated(false)));
        Interlocked.Exchange(ref _timer, new Timer(_ => Core.Post(Pull), null, 0, PullIntervalMs))?.Dispose();
    }

    public void clean()
    {
        Timer timer = Interlocked.Exchange(ref _timer, null);
        if (timer == null)
            return;
        timer.Dispose();
        Core.Post(() => Notify<IHostStatisticsControllerDelegate>(d => d.onTriggerUpdated(true)));
    }

    private void Pull() => Notify<IHostStatisticsControllerDelegate>(d =>
    {
        if (_timer == null)
            return;
        _ = (d.onProvideCpuData(), d.onProvideMemoryData(), d.onProvideNetworkData(PullIntervalMs), d.onProvideMeetingVideoData(),
            d.onProvideMeetingAudioData(), d.onProvideMeetingSharingData(), d.onProvideParticipantData());
    });

    /// <summary>Figures for a stream: "-" while it runs (nothing measured), "" when there is none.</summary>
    private static StatisticsMeetingData MeetingData(bool running)
    {
        string value = running ? "-" : "";
        StatisticsMeetingPair Pair() => new() { sendValue = value, receiveValue = value };
        return new() { packetLoss = Pair(), latency = Pair(), jitter = Pair(), bitrate = Pair(), resolution = Pair(), fps = Pair() };
    }

    private static bool InMeeting => Meeting.MainStage == EAppMainStage.K_IN_MEETING;

    public StatisticsMemoryData provideBuiltInMemoryData() => new();

    public StatisticsMeetingData provideBuiltInSipVideoData() => MeetingData(false);

    public StatisticsMeetingData provideBuiltInSipAudioData() => MeetingData(false);

    public StatisticsMeetingData provideBuiltInBeldavoVideoData() => MeetingData(InMeeting && !Meeting.VideoMuted);

    public StatisticsMeetingData provideBuiltInBeldavoAudioData() => MeetingData(InMeeting && !Meeting.Muted);

    public StatisticsMeetingData provideBuiltInBeldavoSharingData() => MeetingData(InMeeting && Meeting.Sharing);

    public List<StatisticsParticipantData> provideBuiltInParticipantData(List<long> modelIds)
        => (modelIds ?? new()).Select(_ => new StatisticsParticipantData { resolution = "-", bitrate = "-", fps = "-" }).ToList();
}

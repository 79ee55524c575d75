/*
 * Samples host and meeting statistics on demand for UIHostStatisticsController. OnInit subscribes
 * the controller's provider events to the onProvide* methods, and the controller pulls each figure
 * by raising them. CPU and network figures are rates, so each call compares current totals with a
 * baseline kept in fields from the previous call; the first call after ResetSamples therefore
 * reports -1 for app CPU and zero network speed. Meeting figures come from the controller's
 * built-in providers or from the webinar attendee media player, chosen by the current main view.
 * OnClean unsubscribes, disposes the performance counter and clears the baselines.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Ixvalin;
using Ixvalin.Controllers;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Service.VisibleParticipants;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.WebinarAttendee;
using Timer = System.Timers.Timer;

namespace RoomsHost.Service;

public partial class HostStatisticsService : ServiceBase<UIHostStatisticsController>, IHostStatisticsControllerDelegate
{
    /// <summary>
    /// Guards the three network baseline fields, which onProvideNetworkData and ResetSamples both
    /// read and write.
    /// </summary>
    private readonly object _networkLock = new();
    /// <summary>
    /// System-wide processor counter. It is null when it could not be created, and
    /// GetSystemCpuUsage then retries creation on each call.
    /// </summary>
    private PerformanceCounter? _systemCpuCounter;
    /// <summary>
    /// DateTime.MinValue marks that no CPU baseline exists yet, so the next onProvideCpuData
    /// returns -1 for app usage.
    /// </summary>
    private DateTime _lastCpuSampleTime = DateTime.MinValue;
    private TimeSpan _lastCpuTotalProcessorTime = TimeSpan.Zero;
    /// <summary>
    /// Last good system CPU fraction in 0..1, returned when the counter fails; it is -1 until the
    /// first successful read.
    /// </summary>
    private float _lastSystemCpuUsage = -1;
    private long _lastSystemSentBytes;
    private long _lastSystemReceivedBytes;
    /// <summary>
    /// False until the first network reading, so that reading reports zero speed instead of
    /// treating the full cumulative totals as a delta.
    /// </summary>
    private bool _hasNetworkSample;

    /// <summary>
    /// Baselines are reset and the counter primed before subscribing, so the first callback already
    /// has a counter to read.
    /// </summary>
    protected override void OnInit(LogTransInfo logTransInfo)
    {
        ResetSamples();
        InitializeSystemCpuCounter();

        // Without a controller nothing is subscribed; the counter created above still lives until
        // OnClean disposes it.
        if ( Controller is null )
        {
            return;
        }

        Controller.OnProvideCpuData += onProvideCpuData;
        Controller.OnProvideMemoryData += onProvideMemoryData;
        Controller.OnProvideNetworkData += onProvideNetworkData;
        Controller.OnProvideMeetingVideoData += onProvideMeetingVideoData;
        Controller.OnProvideMeetingAudioData += onProvideMeetingAudioData;
        Controller.OnProvideMeetingSharingData += onProvideMeetingSharingData;
        Controller.OnProvideParticipantData += onProvideParticipantData;
        Controller.OnTriggerUpdated += onTriggerUpdated;
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        if ( Controller is not null )
        {
            Controller.OnProvideCpuData -= onProvideCpuData;
            Controller.OnProvideMemoryData -= onProvideMemoryData;
            Controller.OnProvideNetworkData -= onProvideNetworkData;
            Controller.OnProvideMeetingVideoData -= onProvideMeetingVideoData;
            Controller.OnProvideMeetingAudioData -= onProvideMeetingAudioData;
            Controller.OnProvideMeetingSharingData -= onProvideMeetingSharingData;
            Controller.OnProvideParticipantData -= onProvideParticipantData;
            Controller.OnTriggerUpdated -= onTriggerUpdated;
        }

        _systemCpuCounter?.Dispose();
        _systemCpuCounter = null;
        ResetSamples();
    }

    /// <summary>
    /// Returns the process CPU share as a 0..1 fraction of all logical processors, from the growth
    /// of TotalProcessorTime since the previous call. Example: 200 ms of processor time over 1000
    /// ms of wall time on 4 processors gives 200 / (1000 × 4) = 0.05.
    /// </summary>
    public StatisticsCpuData onProvideCpuData()
    {
        Process process = Process.GetCurrentProcess();
        DateTime now = DateTime.UtcNow;
        TimeSpan currentTotalProcessorTime = process.TotalProcessorTime;
        // -1 is kept when there is no baseline yet or when no wall time has passed.
        float appUsedPercent = -1f;

        if ( _lastCpuSampleTime != DateTime.MinValue )
        {
            double elapsedMilliseconds = (now - _lastCpuSampleTime).TotalMilliseconds;

            if ( elapsedMilliseconds > 0 )
            {
                // Clamped so the result stays within 0..1 whatever ratio is measured.
                appUsedPercent = (float)Math.Clamp(
                    (currentTotalProcessorTime - _lastCpuTotalProcessorTime).TotalMilliseconds /
                    ( elapsedMilliseconds * Environment.ProcessorCount ),
                    0d,
                    1d);
            }
        }

        // The baseline advances on every call, including the first, so the next call measures only
        // the interval since this one.
        _lastCpuSampleTime = now;
        _lastCpuTotalProcessorTime = currentTotalProcessorTime;

        return new StatisticsCpuData
        {
            cpuDescription = GetCpuDescription(),
            appUsedPercent = appUsedPercent,
            sysUsedPercent = GetSystemCpuUsage()
        };
    }

    /// <summary>
    /// Memory figures come straight from the controller's built-in provider.
    /// </summary>
    public StatisticsMemoryData onProvideMemoryData()
    {
        return Controller.provideBuiltInMemoryData();
    }

    /// <summary>
    /// Turns growth in cumulative IPv4 byte totals into bytes per second using the caller's timer
    /// interval, not the measured time between calls. Example: a sent total going from 1,000,000 to
    /// 1,250,000 with timerIntervalMs 2000 gives 250,000 / 2 = 125,000 bytes per second.
    /// </summary>
    public StatisticsNetworkData onProvideNetworkData(long timerIntervalMs)
    {
        // The lock makes reading the totals, comparing them and updating the baseline one step
        // with respect to ResetSamples.
        lock ( _networkLock )
        {
            (long sentBytes, long receivedBytes, ENetworkType type) = GetSystemNetworkTotals();
            // A zero or negative interval yields zero speeds rather than a division by zero.
            double intervalSeconds = timerIntervalMs > 0 ? timerIntervalMs / 1000d : 0d;
            // Math.Max keeps a shrinking total, for example when an interface drops out of the
            // sum, from producing a negative speed.
            long sentDelta = _hasNetworkSample ? Math.Max(0, sentBytes - _lastSystemSentBytes) : 0;
            long receivedDelta = _hasNetworkSample ? Math.Max(0, receivedBytes - _lastSystemReceivedBytes) : 0;
            long sentPerSecond = intervalSeconds > 0 ? (long)(sentDelta / intervalSeconds) : 0;
            long receivedPerSecond = intervalSeconds > 0 ? (long)(receivedDelta / intervalSeconds) : 0;

            // The new totals become the baseline even on the first reading, which itself reported
            // zero.
            _lastSystemSentBytes = sentBytes;
            _lastSystemReceivedBytes = receivedBytes;
            _hasNetworkSample = true;

            return new StatisticsNetworkData
            {
                type = type,
                sysSpeed = new StatisticsNetworkSpeed
                {
                    sentInBytes = sentPerSecond,
                    receivedInBytes = receivedPerSecond
                },
                appSpeed = new StatisticsNetworkSpeed
                {
                    sentInBytes = -1,
                    receivedInBytes = -1
                }
            };
        }
    }

    /// <summary>
    /// Video, audio and sharing figures all go through GetMeetingData, which invokes only the
    /// provider for the current main view.
    /// </summary>
    public StatisticsMeetingData onProvideMeetingVideoData()
    {
        return GetMeetingData(Controller.provideBuiltInBeldavoVideoData, Controller.provideBuiltInSipVideoData, GetWebinarAttendeeVideoData);
    }

    public StatisticsMeetingData onProvideMeetingAudioData()
    {
        return GetMeetingData(Controller.provideBuiltInBeldavoAudioData, Controller.provideBuiltInSipAudioData, GetWebinarAttendeeAudioData);
    }

    public StatisticsMeetingData onProvideMeetingSharingData()
    {
        // The native core keeps no SIP sharing statistics.
        return GetMeetingData(Controller.provideBuiltInBeldavoSharingData, CreateEmptyMeetingData, GetWebinarAttendeeSharingData);
    }

    /// <summary>
    /// Fetches figures for the visible participant model ids and keeps only non-null entries with a
    /// valid resolution, bitrate or fps. An empty visible list returns an empty list without
    /// calling the controller.
    /// </summary>
    public List<StatisticsParticipantData> onProvideParticipantData()
    {
        List<long> visibleParticipantModelIds = VisibleParticipantsService.Instance.GetVisibleParticipantModelIds().ToList();
        if ( visibleParticipantModelIds.Count == 0 ) {
            return new List<StatisticsParticipantData>();
        }

        return Controller.provideBuiltInParticipantData(visibleParticipantModelIds)
            .Where(participant => participant != null &&
                                  ( HasValidResolution(participant.resolution) ||
                                    HasValidBitrate(participant.bitrate) ||
                                    HasValidFps(participant.fps) )).ToList();

    }

    /// <summary>
    /// Only a stop clears the baselines, so the first reading after a restart starts a fresh
    /// interval.
    /// </summary>
    public void onTriggerUpdated(bool isStoped)
    {
        if ( isStoped ) {
            ResetSamples();
        }
    }

    /// <summary>
    /// The providers are passed as delegates so that only the one matching the current view runs.
    /// Any view other than the three listed gets a default StatisticsMeetingData.
    /// </summary>
    private StatisticsMeetingData GetMeetingData(
        Func<StatisticsMeetingData> beldavoProvider,
        Func<StatisticsMeetingData> sipProvider,
        Func<StatisticsMeetingData> attendeeProvider )
    {
        return CommonServiceCenter.RoomsStateService.RoomsStatePrimaryWindow.CurrentRoomsMainView switch
        {
            RoomsHost.Common.Enums.RoomsMainView.BELDAVOWithVideoAudioContent => beldavoProvider(),
            RoomsHost.Common.Enums.RoomsMainView.WebinarAttendeeContent => attendeeProvider(),
            RoomsHost.Common.Enums.RoomsMainView.SipDialingContent => sipProvider(),
            _ => CreateEmptyMeetingData()
        };
    }

    /// <summary>
    /// Builds receive-only video figures from the attendee media player. Only resolution and
    /// latency are measured; the other receive values are "-".
    /// </summary>
    private static StatisticsMeetingData GetWebinarAttendeeVideoData()
    {
        RoomsHost.Common.Helper.ValleFenHelper mediaPlayerHelper =
            WebinarAttendeeMeidaPlayerManager.Instance.MediaPlayerHelper;
        RoomsHost.Common.Helper.ValleFenVideoSize videoSize = mediaPlayerHelper.MediaPlayerVideoSize;
        // Example: a width of 1280 and a height of 720 give "1280×720", and a zero side gives "-".
        // A live offset of 1.5 gives "1500 ms", and a negative offset gives "-".
        string resolution = videoSize.Width > 0 && videoSize.Height > 0
            ? $"{videoSize.Width}×{videoSize.Height}"
            : "-";
        // The value is read from MediaPlayerLiveOffsetSec and converted to milliseconds for the "ms" suffix.
        string receiveLatency = mediaPlayerHelper.MediaPlayerLiveOffsetSec >= 0
            ? $"{mediaPlayerHelper.MediaPlayerLiveOffsetSec * 1000} ms"
            : "-";

        return new StatisticsMeetingData
        {
            packetLoss = CreateEmptyMeetingPair(),
            latency = CreateReceiveOnlyMeetingPair(receiveLatency),
            jitter = CreateEmptyMeetingPair(),
            bitrate = CreateReceiveOnlyMeetingPair("-"),
            resolution = CreateReceiveOnlyMeetingPair(resolution),
            fps = CreateReceiveOnlyMeetingPair("-")
        };
    }

    /// <summary>
    /// Attendee audio has no measured values: bitrate shows "-" on the receive side, and every
    /// other field is an empty pair.
    /// </summary>
    private static StatisticsMeetingData GetWebinarAttendeeAudioData()
    {
        return new StatisticsMeetingData
        {
            packetLoss = CreateEmptyMeetingPair(),
            latency = CreateEmptyMeetingPair(),
            jitter = CreateEmptyMeetingPair(),
            bitrate = CreateReceiveOnlyMeetingPair("-"),
            resolution = CreateEmptyMeetingPair(),
            fps = CreateEmptyMeetingPair()
        };
    }

    private static StatisticsMeetingData GetWebinarAttendeeSharingData()
    {
        return CreateEmptyMeetingData();
    }

    /// <summary>
    /// A default StatisticsMeetingData with no pairs set, used for views and sources that have no
    /// statistics.
    /// </summary>
    private static StatisticsMeetingData CreateEmptyMeetingData()
    {
        return new StatisticsMeetingData();
    }

    /// <summary>
    /// Both sides are empty strings, whereas CreateReceiveOnlyMeetingPair puts "-" on the send
    /// side.
    /// </summary>
    private static StatisticsMeetingPair CreateEmptyMeetingPair()
    {
        return new StatisticsMeetingPair
        {
            sendValue = string.Empty,
            receiveValue = string.Empty
        };
    }

    private static StatisticsMeetingPair CreateReceiveOnlyMeetingPair(string receiveValue)
    {
        return new StatisticsMeetingPair
        {
            sendValue = "-",
            receiveValue = receiveValue
        };
    }

    /// <summary>
    /// Counts a value as valid unless it is blank or a parseable two-part size with a non-positive
    /// side. Spaces are removed and "×" or "X" become "x" first, so "1280 × 720" splits into "1280"
    /// and "720" and passes, while "0x720" fails.
    /// </summary>
    private static bool HasValidResolution(string resolution)
    {
        if ( string.IsNullOrWhiteSpace(resolution) ) {
            return false;
        }

        string[] parts = resolution.Replace(" ", string.Empty)
            .Replace('×', 'x')
            .ToLowerInvariant()
            .Split('x');
        // Text that does not split into exactly two parts, such as "-", counts as valid here.
        if ( parts.Length != 2 ) {
            return true;
        }

        // Two parts that do not both parse as integers fail, for example "axb".
        return int.TryParse(parts[0], out int width) &&
               int.TryParse(parts[1], out int height) &&
               width > 0 &&
               height > 0;
    }

    /// <summary>
    /// Blank and "-" are invalid. Text that does not parse as a float counts as valid, and a parsed
    /// value must be above zero.
    /// </summary>
    private static bool HasValidBitrate(string bitrate)
    {
        if ( string.IsNullOrWhiteSpace(bitrate) || bitrate == "-" ) {
            return false;
        }

        return !float.TryParse(bitrate, out float parsedBitrate) || parsedBitrate > 0;
    }

    /// <summary>
    /// Unlike the bitrate check, fps must parse as a float and be above zero, so "-" fails.
    /// </summary>
    private static bool HasValidFps(string fps)
    {
        if ( string.IsNullOrWhiteSpace(fps) ) {
            return false;
        }

        return float.TryParse(fps, out float parsedFps) && parsedFps > 0;
    }

    /// <summary>
    /// Clears both baselines, so the next CPU reading reports -1 for the app and the next network
    /// reading reports zero speed. The cached system CPU value also returns to -1.
    /// </summary>
    private void ResetSamples()
    {
        _lastCpuSampleTime = DateTime.MinValue;
        _lastCpuTotalProcessorTime = TimeSpan.Zero;
        _lastSystemCpuUsage = -1;

        // Network fields are cleared under the same lock that onProvideNetworkData holds.
        lock ( _networkLock )
        {
            _lastSystemSentBytes = 0;
            _lastSystemReceivedBytes = 0;
            _hasNetworkSample = false;
        }
    }

    /// <summary>
    /// Reads the trimmed processor name from the registry entry for the first processor. Any
    /// exception or a blank value falls back to the PROCESSOR_IDENTIFIER environment variable, and
    /// then to the machine name.
    /// </summary>
    private static string GetCpuDescription()
    {
        try
        {
            using RegistryKey? key = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");
            if ( key?.GetValue("ProcessorNameString") is string cpuName && !string.IsNullOrWhiteSpace(cpuName) )
            {
                return cpuName.Trim();
            }
        }
        catch
        {
        }

        return Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? Environment.MachineName;
    }

    /// <summary>
    /// Replaces any existing counter with a read-only counter for total processor time across all
    /// processors.
    /// </summary>
    private void InitializeSystemCpuCounter()
    {
        try
        {
            _systemCpuCounter?.Dispose();
            _systemCpuCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total", true);
            // Primes the counter: a rate counter's first NextValue has no earlier sample to
            // compare with, so useful values come from later calls.
            _systemCpuCounter.NextValue();
        }
        catch
        {
            // Any failure while creating the counter leaves it null, which GetSystemCpuUsage
            // treats as unavailable.
            _systemCpuCounter = null;
        }
    }

    /// <summary>
    /// Returns system CPU as a 0..1 fraction; for example, a counter value of 37.5 gives 0.375. A
    /// missing counter is recreated first, and a failing read recreates it once and retries. If
    /// that also fails, the last good value, or -1, is returned.
    /// </summary>
    private float GetSystemCpuUsage()
    {
        if ( _systemCpuCounter is null )
        {
            InitializeSystemCpuCounter();
            if ( _systemCpuCounter is null ) {
                return _lastSystemCpuUsage;
            }
        }

        try
        {
            _lastSystemCpuUsage = (float)Math.Clamp(_systemCpuCounter.NextValue() / 100d, 0d, 1d);
            return _lastSystemCpuUsage;
        }
        catch
        {
            InitializeSystemCpuCounter();
            if ( _systemCpuCounter is null ) {
                return _lastSystemCpuUsage;
            }

            try
            {
                _lastSystemCpuUsage = (float)Math.Clamp(_systemCpuCounter.NextValue() / 100d, 0d, 1d);
                return _lastSystemCpuUsage;
            }
            catch
            {
                return _lastSystemCpuUsage;
            }
        }
    }

    /// <summary>
    /// Sums IPv4 bytes sent and received over every interface that is up and not loopback, and
    /// reports the highest-priority type among them. Example: with Wi-Fi and Ethernet both up the
    /// type is Ethernet. With no interface counted, the result is zeros and Invalid.
    /// </summary>
    private static (long sentBytes, long receivedBytes, ENetworkType type) GetSystemNetworkTotals()
    {
        long sentBytes = 0;
        long receivedBytes = 0;
        ENetworkType selectedType = ENetworkType.Invalid;
        int selectedPriority = GetNetworkTypePriority(selectedType);

        foreach ( System.Net.NetworkInformation.NetworkInterface networkInterface in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces() )
        {
            if ( networkInterface.OperationalStatus != System.Net.NetworkInformation.OperationalStatus.Up ||
                 networkInterface.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback )
            {
                continue;
            }

            System.Net.NetworkInformation.IPv4InterfaceStatistics statistics = networkInterface.GetIPv4Statistics();
            sentBytes += statistics.BytesSent;
            receivedBytes += statistics.BytesReceived;

            ENetworkType currentType = MapNetworkType(networkInterface.NetworkInterfaceType);
            int currentPriority = GetNetworkTypePriority(currentType);
            // Strict comparison keeps the first interface seen when two share a priority.
            if ( currentPriority > selectedPriority )
            {
                selectedType = currentType;
                selectedPriority = currentPriority;
            }
        }

        return (sentBytes, receivedBytes, selectedType);
    }

    /// <summary>
    /// Ranks types for selection: Ethernet 4, Wifi 3, Mobile 2, Other 1, and anything else,
    /// including Invalid, 0.
    /// </summary>
    private static int GetNetworkTypePriority(ENetworkType networkType)
    {
        return networkType switch
        {
            ENetworkType.Ethernet => 4,
            ENetworkType.Wifi => 3,
            ENetworkType.Mobile => 2,
            ENetworkType.Other => 1,
            _ => 0
        };
    }

    /// <summary>
    /// Wireless maps to Wifi, the listed Ethernet variants to Ethernet, and PPP and WWAN types to
    /// Mobile. Everything else, such as a tunnel, maps to Other.
    /// </summary>
    private static ENetworkType MapNetworkType(System.Net.NetworkInformation.NetworkInterfaceType networkInterfaceType)
    {
        return networkInterfaceType switch
        {
            System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211 => ENetworkType.Wifi,
            System.Net.NetworkInformation.NetworkInterfaceType.Ethernet or
            System.Net.NetworkInformation.NetworkInterfaceType.Ethernet3Megabit or
            System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetT or
            System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetFx or
            System.Net.NetworkInformation.NetworkInterfaceType.GigabitEthernet => ENetworkType.Ethernet,
            System.Net.NetworkInformation.NetworkInterfaceType.Ppp or
            System.Net.NetworkInformation.NetworkInterfaceType.Wwanpp or
            System.Net.NetworkInformation.NetworkInterfaceType.Wwanpp2 => ENetworkType.Mobile,
            _ => ENetworkType.Other
        };
    }
}

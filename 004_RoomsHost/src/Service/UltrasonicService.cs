/*
 * Runs ultrasonic pairing through the controller, starting and stopping it as config, audio
 * devices and the service lifecycle change. Start subscribes to feature-flag config updates and
 * audio endpoint changes, begins endpoint monitoring, then probes the default speaker
 * asynchronously before asking the controller to start. The nested provider gives the controller
 * the probed device info and decides support from the feature-flag config plus a device-name
 * blacklist. It also tunes playback gain by system volume. A generation counter is bumped by Stop,
 * OnClean, unsupported config updates and each new start attempt, so a pending probe drops itself
 * when it is no longer the latest request.
 */
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Models;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.Utils.Logger;
using Ixvalin;
using Ixvalin.Controllers;
using RoomsHost.Service.Base;
using System;
using System.Threading.Tasks;
using RoomsHost.Utils.Base;

namespace RoomsHost.Service;

public sealed class UltrasonicService : ServiceBase<UIUltrasonicController>
{
    private readonly object _eventSubscriptionLock = new();
    private readonly RoomsUltrasonicProvider _ultrasonicProvider = new();
    /// <summary>
    /// Lets only one speaker probe run at a time; later start attempts queue here and then check
    /// whether they are still current.
    /// </summary>
    private readonly System.Threading.SemaphoreSlim _playbackProbeLock = new(1, 1);
    /// <summary>
    /// A probe slower than this abandons the start attempt; the probe task itself is not cancelled
    /// and keeps running.
    /// </summary>
    private static readonly TimeSpan PlaybackProbeTimeout = TimeSpan.FromSeconds(5);
    /// <summary>
    /// True between Start and Stop; every event handler below checks it first and does nothing when
    /// it is false.
    /// </summary>
    private bool _callStart;
    private Ixvalin.EUltrasonicState _currentUltrasonicState;
    private string _currentUltrasonicRuntimeInfo = "Unset";
    /// <summary>
    /// Each start attempt takes a new value, and anything that should cancel pending starts bumps
    /// it, so older attempts fail IsPlaybackStartCurrent.
    /// </summary>
    private int _playbackStartGeneration;

    private sealed class RoomsUltrasonicProvider : RoomsBaseClass, UltrasonicProvider
    {
        private readonly object _playbackDeviceLock = new();
        /// <summary>
        /// Placeholder until the first successful probe; with SystemVolume -1 the gain rule picks
        /// 0.35, because -1 is not above 80.
        /// </summary>
        private SpeakerDeviceInfo _playbackDeviceInfo = new()
        {
            DeviceId = "unknown",
            DeviceName = "unknown",
            SampleRate = 0,
            SystemVolume = -1
        };

        public event EventHandler<string>? OnRuntimePlaybackConfigApply;

        public void SetPlaybackDeviceInfo(SpeakerDeviceInfo info)
        {
            // Uses the same lock as getPlaybackDeviceInfo, so the reference is swapped and read
            // under one lock.
            lock (_playbackDeviceLock)
            {
                _playbackDeviceInfo = info;
            }
        }

        public UltrasonicPlaybackDeviceInfo getPlaybackDeviceInfo()
        {
            SpeakerDeviceInfo capturedInfo;
            lock (_playbackDeviceLock)
            {
                // Only the reference is taken under the lock; the result is built outside it.
                capturedInfo = _playbackDeviceInfo;
            }

            return new UltrasonicPlaybackDeviceInfo
            {
                deviceId = capturedInfo.DeviceId,
                deviceName = capturedInfo.DeviceName,
                sampleRate = capturedInfo.SampleRate,
                systemVolume = capturedInfo.SystemVolume,
            };
        }

        /// <summary>
        /// Returns true only if the config exists, its host config exists, Home is set, and no
        /// blacklist entry occurs in the device name.
        /// </summary>
        public bool getIsSupport(UltrasonicPlaybackDeviceInfo deviceInfo)
        {
            var supportConfig = CommonServiceCenter.RoomsFeatureFlagService.NearbyUltrasonicConfig;
            if (supportConfig == null)
            {
                LogInfo("Ultrasonic pairing is not supported on this device, config is null");
                return false;
            }

            var hostConfig = supportConfig.GetHostConfig();
            if (hostConfig == null)
            {
                LogInfo("Ultrasonic pairing is not supported on this device, hostConfig is null");
                return false;
            }

            var isSupport = hostConfig.Home;
            if (!isSupport)
            {
                LogInfo($"Ultrasonic pairing is not supported on this device, hostConfig.Home={isSupport}");
                return false;
            }

            var blackList = supportConfig.WinBlackList;
            // A missing or empty blacklist means every device that passed the Home check is
            // supported.
            if (blackList == null || blackList.Length <= 0)
            {
                return true;
            }

            foreach (var device in supportConfig.WinBlackList)
            {
                if (string.IsNullOrEmpty(device))
                {
                    continue;
                }

                // Substring match: an entry "USB" rejects a device named "USB Speaker"; empty
                // entries are skipped above so they never match everything.
                if (deviceInfo.deviceName.Contains(device))
                {
                    LogInfo($"Ultrasonic pairing is not supported on this device, blackDevice={device},deviceName={deviceInfo.deviceName}");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets fields on defaultConfig and returns it. Volume 90 gives gain 0.25, while exactly 80
        /// gives 0.35 because the test is strictly greater.
        /// </summary>
        public UltrasonicPlaybackConfig getRuntimePlaybackConfig(UltrasonicPlaybackDeviceInfo deviceInfo, UltrasonicPlaybackConfig defaultConfig)
        {
            defaultConfig.transmitAmplitude = 0.20;
            if (deviceInfo.systemVolume > 80)
            {
                defaultConfig.gain = 0.25;
            }
            else
            {
                defaultConfig.gain = 0.35;
            }

            // The summary string is what the service stores in CurrentUltrasonicRuntimeInfo.
            OnRuntimePlaybackConfigApply?.Invoke(this, $"deviceName={deviceInfo.deviceName},sampleRate={deviceInfo.sampleRate},systemVolume={deviceInfo.systemVolume},gain={defaultConfig.gain},outputChannel={defaultConfig.outputChannel},transmitAmplitude={defaultConfig.transmitAmplitude}");
            return defaultConfig;
        }
    }

    public Ixvalin.EUltrasonicState CurrentUltrasonicState
    {
        get => _currentUltrasonicState;
        private set => OnPropertyChanged(ref _currentUltrasonicState, value);
    }

    public string CurrentUltrasonicRuntimeInfo { get => _currentUltrasonicRuntimeInfo; private set => OnPropertyChanged(ref _currentUltrasonicRuntimeInfo, value); }

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        // The provider is registered before any start, so the controller can query device info and
        // support when start is called.
        Controller.setUltrasonicProvider(_ultrasonicProvider);
        Controller.OnUltrasonicStateChanged += OnUltrasonicStateChanged;
        Controller.OnUltrasonicError += OnUltrasonicError;
        _ultrasonicProvider.OnRuntimePlaybackConfigApply += OnRuntimePlaybackConfigApply;
    }
    protected override void OnClean(LogTransInfo logTransInfo)
    {
        if (_callStart)
        {
            // Stops only a started session; Stop itself ignores the call otherwise.
            Stop(logTransInfo);
        }
        // Invalidates any probe still in flight even when Stop was skipped, so no controller start
        // happens after cleanup.
        _playbackStartGeneration++;
        Controller.OnUltrasonicStateChanged -= OnUltrasonicStateChanged;
        Controller.OnUltrasonicError -= OnUltrasonicError;
    }

    /// <summary>
    /// Hides the base Start; repeated calls are ignored while already started.
    /// </summary>
    public new void Start(LogTransInfo logTransInfo)
    {
        var transToken = new LogTransInfo(logTransInfo);
        if (_callStart)
        {
            LogInfo("Reuren, but _callStart is true, so ignore", transToken);
            return;
        }
        LogInfo("Start", transToken);
        _callStart = true;
        lock (_eventSubscriptionLock)
        {
            // Removing before adding keeps exactly one subscription even if a handler was left
            // attached.
            CommonServiceCenter.RoomsFeatureFlagService.OnNearbyUltrasonicConfigValueUpdated -= NearbyUltrasonicConfigValueUpdated;
            CommonServiceCenter.RoomsFeatureFlagService.OnNearbyUltrasonicConfigValueUpdated += NearbyUltrasonicConfigValueUpdated;
            SpeakerDeviceHelper.AudioEndpointChanged -= OnAudioEndpointChanged;
            SpeakerDeviceHelper.AudioEndpointChanged += OnAudioEndpointChanged;
        }
        SpeakerDeviceHelper.StartMonitoringAudioEndpoints();
        // Fire-and-forget; StartControllerAsync catches and logs its own failures.
        _ = StartControllerAsync(transToken);
        LogInfo("End", transToken);
    }

    public new void Stop(LogTransInfo logTransInfo)
    {
        var transToken = new LogTransInfo(logTransInfo);
        if (!_callStart)
        {
            LogInfo("Reuren, but _callStart is false, so ignore", transToken);
            return;
        }
        LogInfo("Start", transToken);
        _callStart = false;
        // Any probe queued or running before this point will not start the controller.
        _playbackStartGeneration++;
        lock (_eventSubscriptionLock)
        {
            SpeakerDeviceHelper.AudioEndpointChanged -= OnAudioEndpointChanged;
            CommonServiceCenter.RoomsFeatureFlagService.OnNearbyUltrasonicConfigValueUpdated -= NearbyUltrasonicConfigValueUpdated;
        }
        SpeakerDeviceHelper.StopMonitoringAudioEndpoints();
        Controller.stop();
        LogInfo("End", transToken);
    }

    private async Task StartControllerAsync(LogTransInfo logTransInfo)
    {
        var transToken = new LogTransInfo(logTransInfo);
        // Captures both the generation and the controller so a later Stop, restart or controller
        // swap can be detected after each await.
        var generation = ++_playbackStartGeneration;
        var controller = Controller;
        LogInfo($"Start,generation={generation}", transToken);
        await _playbackProbeLock.WaitAsync();
        try
        {
            // Trace: Start takes generation 1 and probes; an endpoint change takes 2 and waits.
            // When probe 1 finishes, the check below fails (1 is not 2), so only attempt 2 starts
            // the controller.
            if (!IsPlaybackStartCurrent(generation, controller))
            {
                return;
            }

            var probeTask = SpeakerDeviceHelper.GetDefaultSpeakerDeviceInfoAsync();
            var completedTask = await Task.WhenAny(probeTask, Task.Delay(PlaybackProbeTimeout));
            // On timeout the attempt returns without starting the controller.
            if (!ReferenceEquals(completedTask, probeTask))
            {
                LogError($"AudioGraph probe timed out,generation={generation}", transToken);
                return;
            }

            var info = await probeTask;
            // Checked again because Stop, OnClean or a newer start may have happened during the
            // probe.
            if (!IsPlaybackStartCurrent(generation, controller))
            {
                return;
            }

            _ultrasonicProvider.SetPlaybackDeviceInfo(info);
            controller.start();
            LogInfo("End,AudioGraph probe completed and ultrasonic start requested", transToken);
        }
        catch (Exception ex)
        {
            // Only the exception type and HResult are logged.
            LogError($"AudioGraph probe or ultrasonic start failed,Exception={ex.GetType().Name},HResult={ex.HResult}", transToken);
        }
        finally
        {
            // Released in finally so queued attempts proceed even after a timeout, stale return or
            // exception.
            _playbackProbeLock.Release();
        }
    }

    /// <summary>
    /// All four must hold: still started, still the newest attempt, a controller was captured, and
    /// it is still the service's current controller.
    /// </summary>
    private bool IsPlaybackStartCurrent(int generation, UIUltrasonicController controller)
    {
        return _callStart
               && generation == _playbackStartGeneration
               && controller != null
               && ReferenceEquals(controller, Controller);
    }

    /// <summary>
    /// Same config checks as the provider's getIsSupport but without the blacklist, so the handlers
    /// below do not consult device names.
    /// </summary>
    private bool GetIsSupport()
    {
        var supportConfig = CommonServiceCenter.RoomsFeatureFlagService.NearbyUltrasonicConfig;
        var isSupport = false;
        if (supportConfig == null)
        {
            LogInfo("Ultrasonic pairing is not supported on this device, config is null");
            return false;
        }
        var hostConfig = supportConfig.GetHostConfig();
        if (hostConfig == null)
        {
            LogInfo("Ultrasonic pairing is not supported on this device, hostConfig is null");
            return false;
        }
        isSupport = hostConfig.Home;
        if (!isSupport)
        {
            LogInfo($"Ultrasonic pairing is not supported on this device, hostConfig.Home={isSupport}");
            return false;
        }
        return true;
    }

    private void NearbyUltrasonicConfigValueUpdated(object? sender, LogTransInfo logTransInfo)
    {
        var transToken = new LogTransInfo(logTransInfo);
        if (!_callStart)
        {
            LogInfo("NearbyUltrasonicConfigValueUpdated, but _callStart is false, so ignore", transToken);
            return;
        }
        var isSupport = GetIsSupport();
        LogInfo($"Start,isSupport={isSupport},CurrentUltrasonicState={CurrentUltrasonicState}", transToken);
        // Queues a start only when the controller is not already reported as started.
        if (isSupport && CurrentUltrasonicState != Ixvalin.EUltrasonicState.UltrasonicStateStart)
        {
            _ = StartControllerAsync(transToken);
            LogInfo("End,Ultrasonic start queued", transToken);
        }
        if (!isSupport)
        {
            // Cancels pending starts before stopping, so an in-flight probe cannot restart the
            // controller after the config turned support off.
            _playbackStartGeneration++;
            if (CurrentUltrasonicState != Ixvalin.EUltrasonicState.UltrasonicStateStop)
            {
                // Skipped when the controller already reports the stop state.
                Controller.stop();
                LogInfo($"End,Stop Ultrasonic Success", transToken);
            }
        }
    }

    private void OnUltrasonicStateChanged(Ixvalin.EUltrasonicState state)
    {
        // The setter raises property change for bound listeners.
        CurrentUltrasonicState = state;
        LogInfo($"State={CurrentUltrasonicState}");
    }

    private void OnUltrasonicError(string source, EUltrasonicError error)
    {
        LogError($"Ultrasonic error, source={source}, error={error}");
    }
    
    private void OnRuntimePlaybackConfigApply(object? sender, string e)
    {
        CurrentUltrasonicRuntimeInfo = e;
        LogInfo("Ultrasonic RuntimeInfo=" + CurrentUltrasonicRuntimeInfo);
    }

    private void OnAudioEndpointChanged(object? sender, AudioEndpointChangedEventArgs eventArgs)
    {
        // The endpoint event carries no log transaction, so a fresh one is created.
        var transToken = new LogTransInfo();
        if (!_callStart)
        {
            LogInfo("_callStart is false, so ignore", transToken);
            return;
        }
        var isSupport = GetIsSupport();
        if (!isSupport)
        {
            LogInfo("isSupport is false, so ignore", transToken);
            return;
        }
        LogInfo($"Start,isSupport={isSupport},AudioEndpointChanged,eventId={eventArgs.EventId},deviceIdHash={eventArgs.DeviceIdHash},type={eventArgs.ChangeType},flow={eventArgs.DataFlow},role={eventArgs.Role},state={eventArgs.State},defaultAvailable={eventArgs.DefaultDeviceAvailable}", transToken);
        // Stops first and then probes again, so playback restarts with whatever the new default
        // speaker reports.
        Controller.stop();
        _ = StartControllerAsync(transToken);
        LogInfo($"End,AudioEndpointChanged,eventId={eventArgs.EventId},Restart probe queued", transToken);
    }
}

// Stands in for the native meeting core, which cannot be had: the room's devices as the core sees
// them (this machine's microphone for voice input, the ultrasonic playback through the host's
// provider, the audio dump), and the diagnosis of the devices and this machine's network. The
// devices are those the setting ROOMSHOST_DEVICES names.
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using Ixvalin;
using Ixvalin.Windows;
using NAudio.CoreAudioApi;

namespace NativeCore;

/// <summary>
/// A diagnosis run: one progress report per check (the microphone, camera and speaker, ok when the
/// room has them; this machine's network), then the completion with the results; a cancel ends the
/// run with an error.
/// </summary>
[NativeBehaviour(typeof(INativeDiagnosisConnector))]
internal class DiagnosisConnector : NativeObject
{
    private const int Cancelled = 1;
    private WeakReference<Ixvalin.Controllers.DiagnosisIssueConnector> _connector;
    private string _running;

    /// <summary>The connector that receives the reports, held weakly as the delegate block holds it.</summary>
    private Ixvalin.Controllers.DiagnosisIssueConnector Connector => _connector != null && _connector.TryGetTarget(out var connector) ? connector : null;

    public void initialize(Ixvalin.Controllers.DiagnosisIssueConnector connector) => _connector = new(connector);

    public void clean() => cancelDiagnosis();

    /// <summary>Starts a run and answers its request id; none while a run goes on.</summary>
    public string startDiagnosis(DiagnosisType type, bool executeOnRemote)
    {
        string id = Guid.NewGuid().ToString("N");
        if (Interlocked.CompareExchange(ref _running, id, null) != null)
            return "";
        var checks = new List<(string Name, bool Ok)>
        {
            ("microphone", TsInMeetingControlPanelViewModel.HasDevice("mic")),
            ("camera", TsInMeetingControlPanelViewModel.HasDevice("camera")),
            ("speaker", TsInMeetingControlPanelViewModel.HasDevice("speaker")),
            ("network", NetworkInterface.GetIsNetworkAvailable()),
        };
        string where = executeOnRemote ? "remote" : "local";
        foreach ((string name, bool ok) in checks)
            Core.Post(() => { if (_running == id) Connector?.RaiseDiagnosisProgress(id, $"{type} ({where}) {name}: {(ok ? "ok" : "unavailable")}"); });
        Core.Post(() =>
        {
            if (Interlocked.CompareExchange(ref _running, null, id) != id)
                return;
            List<string> failed = checks.Where(c => !c.Ok).Select(c => c.Name).ToList();
            Connector?.RaiseDiagnosisCompleted(id, failed.Count == 0, failed.Count == 0 ? "All checks passed." : "Unavailable: " + string.Join(", ", failed));
        });
        return id;
    }

    public bool isDiagnosisRunning() => _running != null;

    public void cancelDiagnosis()
    {
        string id = Interlocked.Exchange(ref _running, null);
        if (id != null)
            Core.Post(() => Connector?.RaiseDiagnosisError(id, Cancelled, "Diagnosis cancelled."));
    }
}

/// <summary>
/// The microphone for voice input: when the setting names the room's mic, this machine's default
/// capture endpoint (Core Audio, on Windows); none without a capture device or Core Audio.
/// </summary>
[NativeBehaviour(typeof(INativeVoiceInputDevices))]
internal class VoiceInputDevices : NativeObject
{
    public bool initializeDevicesDelegate(VoiceInputDeviceManager manager) => manager != null;

    public bool isActiveMicrophoneAvailable() => Microphone() != null;

    public string getActiveMicrophoneId() => Microphone()?.Id ?? "";

    public string getActiveMicrophoneName() => Microphone()?.Name ?? "";

    private static (string Id, string Name)? Microphone()
    {
        if (!TsInMeetingControlPanelViewModel.HasDevice("mic") || !OperatingSystem.IsWindows())
            return null;
        try
        {
            using var enumerator = new MMDeviceEnumerator();
            if (!enumerator.HasDefaultAudioEndpoint(DataFlow.Capture, Role.Communications))
                return null;
            using MMDevice device = enumerator.GetDefaultAudioEndpoint(DataFlow.Capture, Role.Communications);
            return (device.ID, device.FriendlyName);
        }
        catch (COMException)
        {
            // No Core Audio: its service is not running or not there.
            return null;
        }
    }
}

/// <summary>
/// Ultrasonic playback through the provider the host registered: start asks it for the playback
/// device, whether it is supported and the config to play with; start and stop report each state.
/// </summary>
[NativeBehaviour(typeof(IUltrasonicController))]
internal class UltrasonicController : NativeObject
{
    private EUltrasonicState _state;

    public EUltrasonicState getState() => _state;

    public void start() => Core.Post(() =>
    {
        if (_state is EUltrasonicState.STARTING or EUltrasonicState.PLAYING)
            return;
        UltrasonicProvider provider = Kept<UltrasonicProvider>("UltrasonicProvider");
        UltrasonicPlaybackDeviceInfo device = provider?.getPlaybackDeviceInfo();
        EUltrasonicError? error = provider == null ? EUltrasonicError.NOT_INITIALIZED
            : string.IsNullOrEmpty(device?.deviceId) ? EUltrasonicError.DEVICE_ID_EMPTY
            : !TsInMeetingControlPanelViewModel.HasDevice("speaker") || !provider.getIsSupport(device) ? EUltrasonicError.PLAYBACK_UNAVAILABLE : null;
        if (error != null)
        {
            Notify<IUltrasonicControllerDelegate>(d => d.onUltrasonicError(nameof(start), error.Value));
            MoveTo(EUltrasonicState.FAILED);
            return;
        }
        MoveTo(EUltrasonicState.STARTING);
        Set("PlaybackConfig", provider.getRuntimePlaybackConfig(device, new UltrasonicPlaybackConfig()));
        MoveTo(EUltrasonicState.PLAYING);
    });

    public void stop() => Core.Post(() =>
    {
        if (_state is EUltrasonicState.STOPPED or EUltrasonicState.FAILED)
            return;
        MoveTo(EUltrasonicState.STOPPING);
        MoveTo(EUltrasonicState.STOPPED);
    });

    private void MoveTo(EUltrasonicState state)
    {
        _state = state;
        Notify<IUltrasonicControllerDelegate>(d => d.onUltrasonicStateChanged(state));
    }
}

/// <summary>Audio dump per meeting type: the time it was turned on, the folder it is saved to.</summary>
internal static class AudioDump
{
    private static readonly Dictionary<ERseMeetingType, long> s_enabled = new();

    public static void Set(ERseMeetingType meetingType, bool enable)
    {
        lock (s_enabled)
        {
            if (enable)
                s_enabled[meetingType] = Calendar.Now;
            else
                s_enabled.Remove(meetingType);
        }
    }

    public static long EnabledAt(ERseMeetingType meetingType)
    {
        lock (s_enabled) { return s_enabled.GetValueOrDefault(meetingType); }
    }

    /// <summary>AudioDump under the documents folder while any dump is on, else "".</summary>
    public static string SavePath
    {
        get
        {
            lock (s_enabled) { return s_enabled.Count == 0 ? "" : Directory.CreateDirectory(Path.Combine(Core.DocumentsPath, "AudioDump")).FullName; }
        }
    }
}

[NativeBehaviour(typeof(IAudioDumpController))]
internal class AudioDumpController : NativeObject
{
    public void setAudioDumpEnable(ERseMeetingType meetingType, bool isEnable) => AudioDump.Set(meetingType, isEnable);

    public long getAudioDumpEnableTimestamp(ERseMeetingType meetingType) => AudioDump.EnabledAt(meetingType);

    public string getAudioDumpSavePath() => AudioDump.SavePath;
}

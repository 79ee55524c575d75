// Stands in for the native meeting core, which cannot be had: the host's process-wide services
// (log files, documents folder and environment, the voice-input key, the network state, the
// screen saver's dim and awake).
using System.Net.NetworkInformation;
using System.Text;
using DranoNex;
using Ixvalin;

namespace NativeCore;

/// <summary>
/// Writes the host's log lines to Logs/ under the documents folder: lines below the level are
/// dropped (Service ranks between Info and Warn), a file that would pass maxFileSize bytes is
/// followed by a new one, and files older than maxKeepSeconds or beyond maxTotalSize MB go.
/// </summary>
[NativeBehaviour(typeof(IHostLoggingManager))]
internal class HostLoggingManager : NativeObject
{
    private readonly object _fileLock = new();
    private int _maxKeepSeconds = 1296000, _maxTotalSize = 1024, _maxFileSize = 50000000, _files;
    private ELoggingType _level = ELoggingType.Info;
    private string _folder;
    private StreamWriter _file;

    private static double Rank(ELoggingType type) => type == ELoggingType.Service ? 2.5 : (int)type;

    public void setParameters(int maxKeepSeconds, int maxTotalSize, int maxFileSize, ELoggingType logLevel)
    {
        lock (_fileLock) { (_maxKeepSeconds, _maxTotalSize, _maxFileSize, _level) = (maxKeepSeconds, maxTotalSize, maxFileSize, logLevel); }
    }

    public bool init()
    {
        lock (_fileLock)
        {
            _folder = Directory.CreateDirectory(Path.Combine(Core.DocumentsPath, "Logs")).FullName;
            Prune();
            return true;
        }
    }

    public void clean()
    {
        lock (_fileLock)
        {
            _file?.Dispose();
            (_file, _folder) = (null, null);
        }
    }

    public void writeLog(string moudleName, ELoggingType logType, string message, string fileName, string funcName, int lineNo)
    {
        string level = logType switch
        {
            ELoggingType.LOGGING_TRACE => "TRACE", ELoggingType.LOGGING_DEBUG => "DEBUG", ELoggingType.Info => "INFO",
            ELoggingType.Service => "SERVICE", ELoggingType.Warn => "WARN", _ => "ERROR",
        };
        string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] [{moudleName}] {fileName}:{funcName}:{lineNo} {message}";
        lock (_fileLock)
        {
            if (_folder == null || Rank(logType) < Rank(_level))
                return;
            if (_file == null || _file.BaseStream.Length > 0 && _file.BaseStream.Length + Encoding.UTF8.GetByteCount(line) + 1 > _maxFileSize)
            {
                _file?.Dispose();
                string path = Path.Combine(_folder, $"rooms_{DateTime.Now:yyyyMMdd_HHmmss}_{++_files}.log");
                _file = new StreamWriter(path, false, new UTF8Encoding(false)) { AutoFlush = true };
                Prune();
            }
            _file.WriteLine(line);
        }
    }

    private void Prune()
    {
        string current = (_file?.BaseStream as FileStream)?.Name;
        List<FileInfo> files = new DirectoryInfo(_folder).GetFiles("rooms_*.log").Where(f => f.FullName != current).OrderBy(f => f.LastWriteTimeUtc).ToList();
        foreach (FileInfo old in files.Where(f => f.LastWriteTimeUtc < DateTime.UtcNow.AddSeconds(-_maxKeepSeconds)).ToList())
        {
            old.Delete();
            files.Remove(old);
        }
        long total = files.Sum(f => f.Length) + (_file?.BaseStream.Length ?? 0);
        for (int i = 0; i < files.Count && total > _maxTotalSize * 1024L * 1024L; i++)
        {
            total -= files[i].Length;
            files[i].Delete();
        }
    }
}

[NativeBehaviour(typeof(IRoomsHostManager))]
internal class RoomsHostManager : NativeObject
{
    public bool init(bool isEnvChanged) => true;

    public bool isProduction() => Core.Setting("ROOMSHOST_PRODUCTION") is "1" or "true" or "True";

    public string getDocumentsPath() => Core.DocumentsPath;
}

[NativeBehaviour(typeof(IVoiceInputController))]
internal class VoiceInputController : NativeObject
{
    public string getApiKey() => Core.Setting("ROOMSHOST_VOICE_API_KEY");
}

/// <summary>This machine's network state; its changes reach every view that shows it.</summary>
internal static class Network
{
    static Network() => NetworkChange.NetworkAvailabilityChanged += (_, e) => Core.Post(() =>
    {
        NativeObject.Broadcast<IRoomApplicationViewModelSink>(s => s.onNetworkUpdate(e.IsAvailable));
        NativeObject.Broadcast<ITsHomeSettingViewModelSink>(s => s.onNetworkUpdate(e.IsAvailable));
        NativeObject.Broadcast<IRoomHomeViewModelSink>(s => s.onNetworkAvailableChanged(e.IsAvailable));
        NativeObject.Broadcast<IHostPaircodeViewModelControllerDelegate>(d => { if (e.IsAvailable) d.onNetworkRecover(); else d.onNetworkUnaviable(); });
    });

    public static bool Available => NetworkInterface.GetIsNetworkAvailable();
}

/// <summary>
/// The screen saver: without activity for the idle time (the account's, flags.json's
/// attract_mode_minutes, until another is set; none while kept awake) the screen dims; the next
/// activity awakes it and starts the idle time again. A room signing in starts it.
/// </summary>
internal static class ScreenSaver
{
    private static readonly object s_lock = new();
    private static readonly Timer s_timer = new(_ => Dim());
    private static long s_seconds = (RoomsFeatureFlagController.Flag("attract_mode_minutes")?.GetInt64() ?? 0) * 60, s_due;
    private static bool s_keepAwake;

    public static bool IsDim { get; private set; }

    public static void SetIdleTime(long seconds)
    {
        lock (s_lock) { s_seconds = seconds; }
        Active();
    }

    public static void SetKeepAwake(bool isOn)
    {
        lock (s_lock) { s_keepAwake = isOn; }
        // Keeping awake wakes a dimmed screen; letting go starts the idle time again.
        if (isOn || !IsDim)
            Active();
    }

    public static void Active()
    {
        bool awake;
        lock (s_lock)
        {
            (awake, IsDim) = (IsDim, false);
            bool idle = s_seconds > 0 && !s_keepAwake;
            s_due = Environment.TickCount64 + s_seconds * 1000;
            s_timer.Change(idle ? TimeSpan.FromSeconds(s_seconds) : Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
        }
        if (awake)
            Core.Post(() => NativeObject.Broadcast<IRoomApplicationViewModelSink>(s => s.onAwake()));
    }

    private static void Dim()
    {
        lock (s_lock)
        {
            if (IsDim || s_seconds <= 0 || s_keepAwake)
                return;
            // Activity came after the timer was due: wait for the rest of the idle time.
            if (Environment.TickCount64 < s_due)
            {
                s_timer.Change(s_due - Environment.TickCount64, Timeout.Infinite);
                return;
            }
            IsDim = true;
        }
        Core.Post(() => NativeObject.Broadcast<IRoomApplicationViewModelSink>(s => s.onDim()));
    }
}

/// <summary>
/// The room's application: the screen saver here; the signed-in room's name and signage in
/// SignIn.cs, its compatible features in Settings.cs, the calendar's webinars in Webinar.cs.
/// </summary>
[NativeBehaviour(typeof(IRoomApplicationViewModel))]
internal partial class RoomApplicationViewModel : NativeObject
{
    public bool getNetworkStatus() => Network.Available;

    public void setAttractModeTimer(long seconds) => ScreenSaver.SetIdleTime(seconds);

    public void setKeepAwake(bool isOn) => ScreenSaver.SetKeepAwake(isOn);

    public void active() => ScreenSaver.Active();

    public bool isDim() => ScreenSaver.IsDim;
}

internal partial class ApplicationController
{
    public string getRedirectUri() => Account.RedirectUri;

    public bool getNetworkStatus() => Network.Available;

    /// <summary>The program's own version, as its runtime provider gives it.</summary>
    public string getHostAppVersion() => Core.RuntimeProvider?.getAppVersion() ?? "";
}

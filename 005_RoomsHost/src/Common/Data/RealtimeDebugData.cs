using System.IO;
using System.Runtime.CompilerServices;
using RoomsHost.Common.Helpers;

namespace RoomsHost.Common.Data;

/// <summary>
/// The latest debug lines shown in the floating info window while the debug panel enables it.
/// </summary>
public class RealtimeDebugData : INotifyPropertyChanged
{
    private const int MaxLogCount = 100;
    private readonly object _lock = new();
    private List<string> _logs = new();
    private bool _isEnable;

    public static RealtimeDebugData Instance { get; } = new RealtimeDebugData();

    public event PropertyChangedEventHandler PropertyChanged;

    public bool IsEnable
    {
        get => _isEnable;
        set
        {
            _isEnable = value;
            if (!value)
            {
                lock (_lock) { _logs = new List<string>(); }
                OnPropertyChanged(nameof(Logs));
            }
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Newest first.
    /// </summary>
    public IReadOnlyList<string> Logs
    {
        get { lock (_lock) { return _logs; } }
    }

    public void AddLog(string message, [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null)
    {
        if (!IsEnable)
        {
            return;
        }
        var line = $"{DateTimeUtil.GetNowShortLocalTimeStamp()} {Path.GetFileNameWithoutExtension(callerFilePath)}.{callerMemberName}:{message}";
        lock (_lock)
        {
            var logs = new List<string>(MaxLogCount) { line };
            logs.AddRange(_logs.Take(MaxLogCount - 1));
            _logs = logs;
        }
        OnPropertyChanged(nameof(Logs));
    }

    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}

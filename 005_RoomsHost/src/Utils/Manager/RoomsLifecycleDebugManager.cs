using System.Collections.Concurrent;
using System.Text;
using System.Windows.Threading;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Utils.Manager;

/// <summary>
/// Keeps every object that registered in its constructor and left in its finalizer, so objects
/// that never leave show up as leaks.
/// </summary>
public static class RoomsLifecycleDebugManager
{
    private static readonly ConcurrentDictionary<int, RoomsLifecycleDebugMonitor> _monitors = new();
    private static DispatcherTimer _logTimer;

    public static IReadOnlyCollection<RoomsLifecycleDebugMonitor> RoomsLifecycleMonitors => _monitors.Values.ToList();

    public static void Insert(string userControl, int hashCode)
    {
        var now = DateTime.UtcNow;
        Insert(userControl, hashCode, now, now, now);
    }

    public static void Insert(string userControl, int hashCode, DateTime constructorDateTime, DateTime startInitDateTime, DateTime endInitDateTime)
    {
        _monitors[hashCode] = new RoomsLifecycleDebugMonitor
        {
            ClassName = userControl,
            HashCode = hashCode,
            ConstructorDateTime = constructorDateTime,
            StartInitDateTime = startInitDateTime,
            EndInitDateTime = endInitDateTime,
        };
    }

    public static void Remove(int hashCode) => _monitors.TryRemove(hashCode, out _);

    /// <summary>
    /// Logs how many live objects each class has.
    /// </summary>
    public static void PrintSnapshot(string reason)
    {
        var builder = new StringBuilder($"[RoomsLifecycleMonitor],Snapshot,{reason},Total:{_monitors.Count}");
        foreach (var group in RoomsLifecycleMonitors.GroupBy(x => x.ClassName).OrderByDescending(x => x.Count()))
        {
            builder.Append($"\n{group.Key}:{group.Count()}");
        }
        Log.Instance?.Info(builder.ToString());
    }

    /// <summary>
    /// Logs a snapshot every minute on the given dispatcher's thread.
    /// </summary>
    public static void StartTimer4Log(Dispatcher dispatcher)
    {
        dispatcher.Invoke(() =>
        {
            _logTimer?.Stop();
            _logTimer = new DispatcherTimer(TimeSpan.FromMinutes(1), DispatcherPriority.Background, (_, _) => PrintSnapshot("Timer"), dispatcher);
            _logTimer.Start();
        });
    }
}

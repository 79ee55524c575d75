namespace RoomsHost.Utils.Manager;

/// <summary>
/// One live object seen by <see cref="RoomsLifecycleDebugManager"/>.
/// </summary>
public class RoomsLifecycleDebugMonitor
{
    public string ClassName { get; init; }
    public int HashCode { get; init; }
    public DateTime ConstructorDateTime { get; init; }
    public DateTime StartInitDateTime { get; init; }
    public DateTime EndInitDateTime { get; init; }

    public override string ToString()
        => $"{ClassName}<{HashCode}>,Ctor:{ConstructorDateTime:HH:mm:ss.fff},Init:{(EndInitDateTime - StartInitDateTime).TotalMilliseconds}ms";
}

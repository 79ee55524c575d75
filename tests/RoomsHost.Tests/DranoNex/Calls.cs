using System.Collections.Concurrent;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

/// <summary>The calls a wrapper's event receives; the native core makes them on its own thread.</summary>
internal sealed class Calls<T>
{
    private readonly BlockingCollection<T> _calls = new();

    public void Add(T value) => _calls.Add(value);

    public T Next()
    {
        Assert.True(_calls.TryTake(out T value, 5000), "no callback came");
        return value;
    }
}

/// <summary>The native core is one per process: its tests run one after another.</summary>
[CollectionDefinition("NativeCore", DisableParallelization = true)]
public class NativeCoreCollection
{
}

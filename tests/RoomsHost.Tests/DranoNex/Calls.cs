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

    /// <summary>The next call that matches, passing over the others.</summary>
    public T Next(Func<T, bool> match)
    {
        T value;
        while (!match(value = Next()))
        {
        }
        return value;
    }
}

/// <summary>The native core is one per process: its tests run one after another.</summary>
[CollectionDefinition("NativeCore", DisableParallelization = true)]
public class NativeCoreCollection
{
}

/// <summary>A host that registers its runtime provider: a main thread of its own and a version.</summary>
internal sealed class TestHost : global::DranoNex.IAppRuntimeProvider, IDisposable
{
    private readonly BlockingCollection<global::DranoNex.IUiDispatchOperation> _main = new();

    public TestHost(string version)
    {
        Version = version;
        new Thread(() => { foreach (var op in _main.GetConsumingEnumerable()) op.invoke(); }) { IsBackground = true, Name = "host main" }.Start();
        global::DranoNex.IDotnetProviderCenter.getInstance().setAppRuntimeProvider(this);
    }

    public string Version { get; }
    public string getClrStackInfo() => "";
    public string getAppVersion() => Version;
    public bool checkMainThreadAccess() => Thread.CurrentThread.Name == "host main";
    public bool isSupportMainThreadDispatch() => true;

    public bool dispatchToMainThread(global::DranoNex.IUiDispatchOperation op)
    {
        _main.Add(op);
        return true;
    }

    public void Dispose()
    {
        global::DranoNex.IDotnetProviderCenter.getInstance().setAppRuntimeProvider(null);
        _main.CompleteAdding();
    }
}

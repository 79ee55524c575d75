// Stands in for the native meeting core, which cannot be had: it creates the native objects that
// the bridge's factories (createInstance/getInstance) hand out.
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;
using DranoNex;

namespace NativeCore;

internal static class Core
{
    private static readonly ConcurrentDictionary<Type, object> s_instances = new();

    private static readonly Dictionary<Type, Type> s_behaviours = typeof(Core).Assembly.GetTypes()
        .SelectMany(t => t.GetCustomAttributes<NativeBehaviourAttribute>().Select(a => (a.InterfaceType, t)))
        .ToDictionary(p => p.InterfaceType, p => p.t);

    /// <summary>A new native object behind the interface T.</summary>
    public static T Create<T>() where T : class => (T)Create(typeof(T));

    /// <summary>The one native object behind T for the whole process.</summary>
    public static T Instance<T>() where T : class => (T)s_instances.GetOrAdd(typeof(T), Create);

    public static object Create(Type interfaceType)
    {
        object proxy = DispatchProxy.Create(interfaceType, s_behaviours.GetValueOrDefault(interfaceType, typeof(NativeObject)));
        ((NativeObject)proxy).Interface = interfaceType;
        return proxy;
    }

    private static readonly BlockingCollection<Action> s_queue = StartCoreThread();

    /// <summary>
    /// Runs work one item after another as the native core calls its delegates and sinks back: on
    /// the host's main thread through the runtime provider it registered
    /// (IAppRuntimeProvider.dispatchToMainThread), else on the core's own thread.
    /// </summary>
    public static void Post(Action work)
    {
        IAppRuntimeProvider host = RuntimeProvider;
        if (host == null || !host.isSupportMainThreadDispatch() || !host.dispatchToMainThread(new UiOperation(work)))
            s_queue.Add(work);
    }

    /// <summary>The host's runtime provider, once set on the provider center.</summary>
    public static IAppRuntimeProvider RuntimeProvider
        => ((NativeObject)Instance<IDotnetProviderCenter>()).Kept<IAppRuntimeProvider>("AppRuntimeProvider");

    private sealed class UiOperation(Action work) : IUiDispatchOperation
    {
        public bool invoke()
        {
            Run(work);
            return true;
        }
    }

    private static void Run(Action work)
    {
        try { work(); }
        catch (Exception e) { Console.Error.WriteLine("NativeCore: " + e); }
    }

    private static BlockingCollection<Action> StartCoreThread()
    {
        var queue = new BlockingCollection<Action>();
        new Thread(() =>
        {
            foreach (Action work in queue.GetConsumingEnumerable())
                Run(work);
        }) { IsBackground = true, Name = "NativeCore" }.Start();
        return queue;
    }

    /// <summary>A setting from the environment (see the README), or fallback when it is unset.</summary>
    public static string Setting(string name, string fallback = "")
        => Environment.GetEnvironmentVariable(name) is { Length: > 0 } value ? value : fallback;

    /// <summary>The writable documents folder: ROOMSHOST_DOCUMENTS, else RoomsHost under the user's local data.</summary>
    public static string DocumentsPath
    {
        get
        {
            string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            string path = Setting("ROOMSHOST_DOCUMENTS", Path.Combine(local.Length > 0 ? local : Path.GetTempPath(), "RoomsHost"));
            Directory.CreateDirectory(path);
            return path;
        }
    }

    private static readonly JsonSerializerOptions s_json = new() { IncludeFields = true, PropertyNameCaseInsensitive = true };

    /// <summary>One of the account's data files (stubs/NativeCore/*.json, embedded into DranoNex).</summary>
    public static T Data<T>(string file)
    {
        using Stream stream = typeof(Core).Assembly.GetManifestResourceStream("NativeCore." + file);
        return JsonSerializer.Deserialize<T>(stream, s_json);
    }

    /// <summary>
    /// A block of native memory whose first 8 bytes hold a handle to target, as the bridge's
    /// opaque native objects do. A weak handle serves a managed owner that the block points back to.
    /// </summary>
    public static unsafe void* Block(object target, bool weak = false)
    {
        long* block = (long*)NativeMemory.AllocZeroed(8);
        *block = GCHandle.ToIntPtr(GCHandle.Alloc(target, weak ? GCHandleType.Weak : GCHandleType.Normal));
        return block;
    }

    public static unsafe T Target<T>(void* block) where T : class
        => block == null || *(long*)block == 0 ? null : GCHandle.FromIntPtr((IntPtr)(*(long*)block)).Target as T;

    public static unsafe void Free(void* block)
    {
        if (block == null)
            return;
        if (*(long*)block != 0)
            GCHandle.FromIntPtr((IntPtr)(*(long*)block)).Free();
        NativeMemory.Free(block);
    }
}

/// <summary>The render engine's process-wide resources (IVideoRenderEngine.globalInit/globalFree).</summary>
internal interface INativeVideoRenderGlobals
{
    void globalInit(List<DranoNex.RenderIndicatorInfo> indicators, List<string> fontPaths, DranoNex.RenderLayoutConfigInfo layoutConfig, DranoNex.RenderConfigInfo config);
    void globalFree();
}

// Stands in for the native meeting core, which cannot be had: it creates the native objects that
// the bridge's factories (createInstance/getInstance) hand out.
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.InteropServices;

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

    /// <summary>
    /// A block of native memory whose first 8 bytes hold a handle to target, as the bridge's
    /// opaque native objects do. A weak handle serves a managed owner that the block points back to.
    /// </summary>
    public static unsafe void* Block(object target, bool weak = false)
    {
        long* block = (long*)NativeMemory.AllocZeroed(8);
        *block = (long)GCHandle.ToIntPtr(GCHandle.Alloc(target, weak ? GCHandleType.Weak : GCHandleType.Normal));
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

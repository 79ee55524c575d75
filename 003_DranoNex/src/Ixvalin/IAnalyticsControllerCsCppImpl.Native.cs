using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin
{
  // Other half of the C++ proxy: each member forwards to the native core through m_ptr.
  internal unsafe partial class IAnalyticsControllerCsCppImpl
  {
    /// <summary>
    /// Entry points are this prefix plus the member name, e.g. IAnalyticsController_track.
    /// </summary>
    private const string P = "IAnalyticsController_";

    internal IAnalyticsControllerCsCppImpl(NativeAnalyticsController* ptr)
    {
      m_ptr = ptr;
      // Registers the wrapper under its native address with a weak reference, so the table does
      // not keep it from being finalized.
      lock (s_lock) s_dict[(long)ptr] = new WeakReference(this);
    }
    ~IAnalyticsControllerCsCppImpl() { Dispose(false); }

    /// <summary>
    /// Drops the wrapper from s_dict and lets the native core free the object behind m_ptr.
    /// </summary>
    private void ReleaseNativePtr()
    {
      // Makes the release idempotent: a cleared pointer returns before release is called again.
      if (m_ptr == null) return;
      // The table entry goes first, so a lookup cannot return this wrapper once the native object
      // is freed.
      lock (s_lock) s_dict.Remove((long)m_ptr);
      release(m_ptr);
      // Later forwarders pass a null self to the native core.
      m_ptr = null;
    }

    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "release")] private static extern void release(NativeAnalyticsController* self);
    public void initialize() => initialize(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "initialize")] private static extern void initialize(NativeAnalyticsController* self);
    public void clean() => clean(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "clean")] private static extern void clean(NativeAnalyticsController* self);
    public void setDelegate(IAnalyticsControllerDelegate @delegate) => setDelegate(m_ptr, @delegate);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "setDelegate")] private static extern void setDelegate(NativeAnalyticsController* self, IAnalyticsControllerDelegate @delegate);
    public void track(string name, System.Collections.Generic.Dictionary<string, string> properties) => track(m_ptr, name, properties);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "track")] private static extern void track(NativeAnalyticsController* self, string name, System.Collections.Generic.Dictionary<string, string> properties);
    public void screen(string name, System.Collections.Generic.Dictionary<string, string> properties) => screen(m_ptr, name, properties);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "screen")] private static extern void screen(NativeAnalyticsController* self, string name, System.Collections.Generic.Dictionary<string, string> properties);
    public void flush() => flush(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "flush")] private static extern void flush(NativeAnalyticsController* self);
    public void reset() => reset(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "reset")] private static extern void reset(NativeAnalyticsController* self);
  }
}

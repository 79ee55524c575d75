using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin
{
  // Other half of the C++ proxy: each member forwards to the native core through m_ptr.
  internal unsafe partial class IAndonTraceControllerCsCppImpl
  {
    /// <summary>
    /// Entry points are this prefix plus the member name, e.g. IAndonTraceController_startTrace.
    /// </summary>
    private const string P = "IAndonTraceController_";

    internal IAndonTraceControllerCsCppImpl(NativeAndonTraceController* ptr)
    {
      m_ptr = ptr;
      // Weak reference keyed by the native address; a second wrapper for the same address replaces
      // this entry.
      lock (s_lock) s_dict[(long)ptr] = new WeakReference(this);
    }
    ~IAndonTraceControllerCsCppImpl() { Dispose(false); }

    /// <summary>
    /// Drops the wrapper from s_dict and lets the native core free the object behind m_ptr.
    /// </summary>
    private void ReleaseNativePtr()
    {
      // Returns once the pointer is cleared, so release never runs twice.
      if (m_ptr == null) return;
      // Removed from the table before the native free, so no lookup finds a wrapper for freed
      // memory.
      lock (s_lock) s_dict.Remove((long)m_ptr);
      release(m_ptr);
      m_ptr = null;
    }

    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "release")] private static extern void release(NativeAndonTraceController* self);
    public void initialize() => initialize(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "initialize")] private static extern void initialize(NativeAndonTraceController* self);
    public void clean() => clean(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "clean")] private static extern void clean(NativeAndonTraceController* self);
    public void setContextId(string contextId) => setContextId(m_ptr, contextId);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "setContextId")] private static extern void setContextId(NativeAndonTraceController* self, string contextId);
    public void startTrace() => startTrace(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "startTrace")] private static extern void startTrace(NativeAndonTraceController* self);
    public void stopTrace() => stopTrace(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "stopTrace")] private static extern void stopTrace(NativeAndonTraceController* self);
    public void traceFpsValue(int fps, string participateId) => traceFpsValue(m_ptr, fps, participateId);
    /// <summary>
    /// fps is a 32-bit int while the resolution call below takes 64-bit longs; the native
    /// signatures must use the same widths.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "traceFpsValue")] private static extern void traceFpsValue(NativeAndonTraceController* self, int fps, string participateId);
    public void traceResolutionValue(long width, long height, [MarshalAs(UnmanagedType.U1)] bool fromMe, string participateId) => traceResolutionValue(m_ptr, width, height, fromMe, participateId);
    /// <summary>
    /// Argument order is width, height, fromMe, participateId and must match the native export;
    /// fromMe travels as one byte.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "traceResolutionValue")] private static extern void traceResolutionValue(NativeAndonTraceController* self, long width, long height, [MarshalAs(UnmanagedType.U1)] bool fromMe, string participateId);
    public void setDataValid([MarshalAs(UnmanagedType.U1)] bool valid) => setDataValid(m_ptr, valid);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "setDataValid")] private static extern void setDataValid(NativeAndonTraceController* self, [MarshalAs(UnmanagedType.U1)] bool valid);
    public void setDelegate(IAndonTraceControllerDelegate @delegate) => setDelegate(m_ptr, @delegate);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "setDelegate")] private static extern void setDelegate(NativeAndonTraceController* self, IAndonTraceControllerDelegate @delegate);
  }
}

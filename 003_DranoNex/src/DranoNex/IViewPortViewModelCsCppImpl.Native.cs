using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DranoNex
{
  // Other half of the C++ proxy: each member forwards to the native core through m_ptr.
  internal unsafe partial class IViewPortViewModelCsCppImpl
  {
    /// <summary>
    /// Every entry point is this prefix plus the member name, so "init" binds to
    /// IViewPortViewModel_init; changing the prefix rebinds every import in the class.
    /// </summary>
    private const string P = "IViewPortViewModel_";

    internal IViewPortViewModelCsCppImpl(NativeViewPortViewModel* ptr)
    {
      m_ptr = ptr;
      // The table is keyed by the native address and holds only a weak reference, so it never
      // keeps the wrapper alive and the finalizer can still run; wrapping the same address again
      // replaces the earlier entry.
      lock (s_lock) s_dict[(long)ptr] = new WeakReference(this);
    }
    ~IViewPortViewModelCsCppImpl() { Dispose(false); }

    /// <summary>
    /// Drops the wrapper from s_dict and lets the native core free the object behind m_ptr.
    /// </summary>
    private void ReleaseNative()
    {
      // A second call returns here, so release never runs twice for one pointer.
      if (m_ptr == null) return;
      // The entry is removed before the native free, so a lookup under s_lock cannot hand out this
      // wrapper for an address that is being released.
      lock (s_lock) s_dict.Remove((long)m_ptr);
      release(m_ptr);
      // Members called after this point pass a null self pointer to the native core.
      m_ptr = null;
    }

    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "release")] private static extern void release(NativeViewPortViewModel* self);
    public void init() => init(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "init")] private static extern void init(NativeViewPortViewModel* self);
    public void clean() => clean(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "clean")] private static extern void clean(NativeViewPortViewModel* self);
    public IParticipantViewModel getViewPortParticiant() => getViewPortParticiant(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getViewPortParticiant")] private static extern IParticipantViewModel getViewPortParticiant(NativeViewPortViewModel* self);
    [return: MarshalAs(UnmanagedType.U1)] public bool hasVideo() => hasVideo(m_ptr);
    /// <summary>
    /// U1 reads the native result as one byte; without it the marshaller would read a four-byte
    /// Win32 BOOL.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "hasVideo")] [return: MarshalAs(UnmanagedType.U1)] private static extern bool hasVideo(NativeViewPortViewModel* self);
    public string getDebugText() => getDebugText(m_ptr);
    /// <summary>
    /// The marshaller copies the returned UTF-16 buffer into a managed string and frees it with
    /// CoTaskMemFree, so the native side must allocate it with that allocator.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getDebugText")] private static extern string getDebugText(NativeViewPortViewModel* self);
    public string getSimpleMediaInfo() => getSimpleMediaInfo(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getSimpleMediaInfo")] private static extern string getSimpleMediaInfo(NativeViewPortViewModel* self);
    public void addSink(IViewPortViewModelSink sink) => addSink(m_ptr, sink);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "addSink")] private static extern void addSink(NativeViewPortViewModel* self, IViewPortViewModelSink sink);
    public void addVideoFrameSink(IVideoFrameSink sink) => addVideoFrameSink(m_ptr, sink);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "addVideoFrameSink")] private static extern void addVideoFrameSink(NativeViewPortViewModel* self, IVideoFrameSink sink);
    public void addVideoFrameNativeSink(IVideoFrameNativeSink sink) => addVideoFrameNativeSink(m_ptr, sink);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "addVideoFrameNativeSink")] private static extern void addVideoFrameNativeSink(NativeViewPortViewModel* self, IVideoFrameNativeSink sink);
    public void removeSink(IViewPortViewModelSink sink) => removeSink(m_ptr, sink);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "removeSink")] private static extern void removeSink(NativeViewPortViewModel* self, IViewPortViewModelSink sink);
    public void removeVideoFrameSink(IVideoFrameSink sink) => removeVideoFrameSink(m_ptr, sink);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "removeVideoFrameSink")] private static extern void removeVideoFrameSink(NativeViewPortViewModel* self, IVideoFrameSink sink);
    public void removeVideoFrameNativeSink(IVideoFrameNativeSink sink) => removeVideoFrameNativeSink(m_ptr, sink);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "removeVideoFrameNativeSink")] private static extern void removeVideoFrameNativeSink(NativeViewPortViewModel* self, IVideoFrameNativeSink sink);
    public void updateBounds(int x, int y, int width, int height) => updateBounds(m_ptr, x, y, width, height);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "updateBounds")] private static extern void updateBounds(NativeViewPortViewModel* self, int x, int y, int width, int height);
    public int getFrameWidth() => getFrameWidth(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getFrameWidth")] private static extern int getFrameWidth(NativeViewPortViewModel* self);
    public int getFrameHeight() => getFrameHeight(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getFrameHeight")] private static extern int getFrameHeight(NativeViewPortViewModel* self);
    public void reset() => reset(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "reset")] private static extern void reset(NativeViewPortViewModel* self);
    public void setTransToken(string transToken) => setTransToken(m_ptr, transToken);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "setTransToken")] private static extern void setTransToken(NativeViewPortViewModel* self, string transToken);
  }
}

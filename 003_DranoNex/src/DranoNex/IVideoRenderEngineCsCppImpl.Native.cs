using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DranoNex
{
  // Other half of the C++ proxy: each member forwards to the native core through m_ptr.
  internal unsafe partial class IVideoRenderEngineCsCppImpl
  {
    /// <summary>
    /// Each entry point is this prefix plus the member name, so init binds to
    /// IVideoRenderEngine_init in the native core.
    /// </summary>
    private const string P = "IVideoRenderEngine_";

    /// <summary>
    /// The wrapper is stored under its pointer value so a native pointer can be mapped back to it.
    /// WeakReference keeps that entry from holding the wrapper alive, so the finalizer can still
    /// run.
    /// </summary>
    internal IVideoRenderEngineCsCppImpl(NativeVideoRenderEngine* ptr)
    {
      m_ptr = ptr;
      lock (s_lock) s_dict[(long)ptr] = new WeakReference(this);
    }
    /// <summary>
    /// Passes false to Dispose, which is the finalizer path of the dispose pattern.
    /// </summary>
    ~IVideoRenderEngineCsCppImpl() { Dispose(false); }

    /// <summary>
    /// Drops the wrapper from s_dict and lets the native core free the object behind m_ptr.
    /// </summary>
    private void ReleaseNative()
    {
      // m_ptr is null after the first release, so a repeated call returns here instead of
      // releasing the same pointer twice.
      if (m_ptr == null) return;
      // The entry is removed before release. If the native core reuses this address for a new
      // engine, that new wrapper's entry is then never the one dropped.
      lock (s_lock) s_dict.Remove((long)m_ptr);
      release(m_ptr);
      // From here on, the forwarding methods below pass a null self pointer.
      m_ptr = null;
    }

    /// <summary>
    /// Every import uses CharSet.Unicode, so string arguments such as fontFamily, name, transToken
    /// and saveDir go to native code as UTF-16.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "release")] private static extern void release(NativeVideoRenderEngine* self);
    /// <summary>
    /// Each wrapper forwards m_ptr without checking it, so calls belong between construction and
    /// ReleaseNative.
    /// </summary>
    public void init(long hwnd, int argbBgColor, string fontFamily) => init(m_ptr, hwnd, argbBgColor, fontFamily);
    /// <summary>
    /// hwnd crosses as a 64-bit long whatever the process bitness.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "init")] private static extern void init(NativeVideoRenderEngine* self, long hwnd, int argbBgColor, string fontFamily);
    public void clean() => clean(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "clean")] private static extern void clean(NativeVideoRenderEngine* self);
    public void addSink(IVideoRenderEngineSink sink) => addSink(m_ptr, sink);
    /// <summary>
    /// The sink goes out under the default interface marshalling. Pass the same object to
    /// removeSink later.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "addSink")] private static extern void addSink(NativeVideoRenderEngine* self, IVideoRenderEngineSink sink);
    public void removeSink(IVideoRenderEngineSink sink) => removeSink(m_ptr, sink);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "removeSink")] private static extern void removeSink(NativeVideoRenderEngine* self, IVideoRenderEngineSink sink);
    [return: MarshalAs(UnmanagedType.U1)] public bool getIsRenderBroken() => getIsRenderBroken(m_ptr);
    /// <summary>
    /// U1 on both the wrapper and the import makes the bool one byte. Without it the default
    /// four-byte Win32 BOOL would be assumed.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getIsRenderBroken")] [return: MarshalAs(UnmanagedType.U1)] private static extern bool getIsRenderBroken(NativeVideoRenderEngine* self);
    public void setVideoState([MarshalAs(UnmanagedType.U1)] bool hasVideo) => setVideoState(m_ptr, hasVideo);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "setVideoState")] private static extern void setVideoState(NativeVideoRenderEngine* self, [MarshalAs(UnmanagedType.U1)] bool hasVideo);
    public void setBgColor(int argbBgColor) => setBgColor(m_ptr, argbBgColor);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "setBgColor")] private static extern void setBgColor(NativeVideoRenderEngine* self, int argbBgColor);
    public void setFps(int fps) => setFps(m_ptr, fps);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "setFps")] private static extern void setFps(NativeVideoRenderEngine* self, int fps);
    public void onDpiChanged(float dpi) => onDpiChanged(m_ptr, dpi);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "onDpiChanged")] private static extern void onDpiChanged(NativeVideoRenderEngine* self, float dpi);
    public void flipHorizontally([MarshalAs(UnmanagedType.U1)] bool needFlip) => flipHorizontally(m_ptr, needFlip);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "flipHorizontally")] private static extern void flipHorizontally(NativeVideoRenderEngine* self, [MarshalAs(UnmanagedType.U1)] bool needFlip);
    public void setIndicatorAreaLength(EIndicatorAreaStretchMode mode, int length) => setIndicatorAreaLength(m_ptr, mode, length);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "setIndicatorAreaLength")] private static extern void setIndicatorAreaLength(NativeVideoRenderEngine* self, EIndicatorAreaStretchMode mode, int length);
    [return: MarshalAs(UnmanagedType.U1)] public bool setParticipantName(string name, RenderFontInfo fontInfo) => setParticipantName(m_ptr, name, fontInfo);
    /// <summary>
    /// As with getIsRenderBroken, the success flag comes back as a one-byte bool.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "setParticipantName")] [return: MarshalAs(UnmanagedType.U1)] private static extern bool setParticipantName(NativeVideoRenderEngine* self, string name, RenderFontInfo fontInfo);
    public void clearScreen() => clearScreen(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "clearScreen")] private static extern void clearScreen(NativeVideoRenderEngine* self);
    public void invalidate() => invalidate(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "invalidate")] private static extern void invalidate(NativeVideoRenderEngine* self);
    public void onWndSizeChanged() => onWndSizeChanged(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "onWndSizeChanged")] private static extern void onWndSizeChanged(NativeVideoRenderEngine* self);
    public void setTransToken(string transToken) => setTransToken(m_ptr, transToken);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "setTransToken")] private static extern void setTransToken(NativeVideoRenderEngine* self, string transToken);
    public void updateReuseTexture([MarshalAs(UnmanagedType.U1)] bool reuseTexture) => updateReuseTexture(m_ptr, reuseTexture);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "updateReuseTexture")] private static extern void updateReuseTexture(NativeVideoRenderEngine* self, [MarshalAs(UnmanagedType.U1)] bool reuseTexture);
    public void captureFrame(string saveDir) => captureFrame(m_ptr, saveDir);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "captureFrame")] private static extern void captureFrame(NativeVideoRenderEngine* self, string saveDir);
    public IVideoFrameNativeSink getVideoFrameNativeSink() => getVideoFrameNativeSink(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getVideoFrameNativeSink")] private static extern IVideoFrameNativeSink getVideoFrameNativeSink(NativeVideoRenderEngine* self);
    public void enableMockRenderException() => enableMockRenderException(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "enableMockRenderException")] private static extern void enableMockRenderException(NativeVideoRenderEngine* self);
  }
}

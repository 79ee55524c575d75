using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DranoNex
{
  // Other half of the C++ proxy: each member forwards to the native core through m_ptr.
  internal unsafe partial class IWhiteboardViewModelCsCppImpl
  {
    /// <summary>
    /// Entry points are this prefix plus the member name, so "openWhiteboard" binds to
    /// IWhiteboardViewModel_openWhiteboard.
    /// </summary>
    private const string P = "IWhiteboardViewModel_";

    internal IWhiteboardViewModelCsCppImpl(NativeWhiteboardViewModel* ptr)
    {
      m_ptr = ptr;
      // Weak reference keyed by the native address: the table finds the wrapper for a pointer
      // without stopping the finalizer from collecting it; a repeated address overwrites the old
      // entry.
      lock (s_lock) s_dict[(long)ptr] = new WeakReference(this);
    }
    ~IWhiteboardViewModelCsCppImpl() { Dispose(false); }

    /// <summary>
    /// Drops the wrapper from s_dict and lets the native core free the object behind m_ptr.
    /// </summary>
    private void ReleaseNative()
    {
      // Returns early once released, so release runs at most once per pointer.
      if (m_ptr == null) return;
      // Removal happens before the free, so no lookup under s_lock returns a wrapper whose native
      // object is gone.
      lock (s_lock) s_dict.Remove((long)m_ptr);
      release(m_ptr);
      m_ptr = null;
    }

    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "release")] private static extern void release(NativeWhiteboardViewModel* self);
    public void init() => init(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "init")] private static extern void init(NativeWhiteboardViewModel* self);
    public void clean() => clean(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "clean")] private static extern void clean(NativeWhiteboardViewModel* self);
    public IViewPortViewModel getSharingViewPort() => getSharingViewPort(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getSharingViewPort")] private static extern IViewPortViewModel getSharingViewPort(NativeWhiteboardViewModel* self);
    public int openWhiteboard() => openWhiteboard(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "openWhiteboard")] private static extern int openWhiteboard(NativeWhiteboardViewModel* self);
    public void closeWhiteboard() => closeWhiteboard(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "closeWhiteboard")] private static extern void closeWhiteboard(NativeWhiteboardViewModel* self);
    public void addSink(IWhiteboardViewModelSink sink) => addSink(m_ptr, sink);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "addSink")] private static extern void addSink(NativeWhiteboardViewModel* self, IWhiteboardViewModelSink sink);
    public void removeSink(IWhiteboardViewModelSink sink) => removeSink(m_ptr, sink);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "removeSink")] private static extern void removeSink(NativeWhiteboardViewModel* self, IWhiteboardViewModelSink sink);
    [return: MarshalAs(UnmanagedType.U1)] public bool isWhiteboardLDEnable() => isWhiteboardLDEnable(m_ptr);
    /// <summary>
    /// U1 marshals the result as a single byte rather than the default four-byte BOOL.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "isWhiteboardLDEnable")] [return: MarshalAs(UnmanagedType.U1)] private static extern bool isWhiteboardLDEnable(NativeWhiteboardViewModel* self);
    public string getWhiteboardUrl(string meetingId, string language) => getWhiteboardUrl(m_ptr, meetingId, language);
    /// <summary>
    /// Both strings go out as null-terminated UTF-16 for the duration of the call; the returned URL
    /// buffer is copied and then freed with CoTaskMemFree.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getWhiteboardUrl")] private static extern string getWhiteboardUrl(NativeWhiteboardViewModel* self, string meetingId, string language);
    public string getParticipantListObjectForWb() => getParticipantListObjectForWb(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getParticipantListObjectForWb")] private static extern string getParticipantListObjectForWb(NativeWhiteboardViewModel* self);
    public string getLocalParticipantObjectForWb() => getLocalParticipantObjectForWb(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getLocalParticipantObjectForWb")] private static extern string getLocalParticipantObjectForWb(NativeWhiteboardViewModel* self);
    public string getViewStatusObjectForWb([MarshalAs(UnmanagedType.U1)] bool isViewOnly) => getViewStatusObjectForWb(m_ptr, isViewOnly);
    /// <summary>
    /// The flag is passed as one byte, 1 for true and 0 for false, matching a one-byte native bool.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getViewStatusObjectForWb")] private static extern string getViewStatusObjectForWb(NativeWhiteboardViewModel* self, [MarshalAs(UnmanagedType.U1)] bool isViewOnly);
    public string getUrlObjectForWb() => getUrlObjectForWb(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getUrlObjectForWb")] private static extern string getUrlObjectForWb(NativeWhiteboardViewModel* self);
    public string getTokenObjectForWb() => getTokenObjectForWb(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getTokenObjectForWb")] private static extern string getTokenObjectForWb(NativeWhiteboardViewModel* self);
    public void onLoaded() => onLoaded(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "onLoaded")] private static extern void onLoaded(NativeWhiteboardViewModel* self);
    public void onError(long errorCode) => onError(m_ptr, errorCode);
    /// <summary>
    /// long is always 64 bits in C#, so the native parameter must be a 64-bit integer, not a 32-bit
    /// Windows long.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "onError")] private static extern void onError(NativeWhiteboardViewModel* self, long errorCode);
    public void onMessage(string message) => onMessage(m_ptr, message);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "onMessage")] private static extern void onMessage(NativeWhiteboardViewModel* self, string message);
  }
}

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin
{
  // C++ proxies of native objects that Module1.Teardown.cs marshals back to the core (Marshal* thunks):
  // each member forwards to the native core through m_ptr.
  internal unsafe class IMeetingReactionModelCsCppImpl : IMeetingReactionModel
  {
    public NativeMeetingReactionModel* m_ptr;
    internal static object s_lock = new object();
    /// <summary>
    /// Maps a native address to its wrapper. The WeakReference keeps the map from holding the
    /// wrapper alive, so an entry can outlive its wrapper and report a null Target. The map is
    /// static and shared by every instance of this class, and each access takes s_lock.
    /// </summary>
    internal static Dictionary<long, WeakReference> s_dict = new Dictionary<long, WeakReference>();
    /// <summary>
    /// Prefix of the native export names. For example, P + "release" binds to
    /// "IMeetingReactionModel_release".
    /// </summary>
    private const string P = "IMeetingReactionModel_";

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // The release runs only when disposing is false, which is the value the finalizer passes.
      if (!disposing) ReleaseNativePtr();
    }
    internal IMeetingReactionModelCsCppImpl(NativeMeetingReactionModel* ptr)
    {
      m_ptr = ptr;
      // The indexer overwrites any existing entry for the same address instead of throwing, so the
      // newest wrapper for that address wins.
      lock (s_lock) s_dict[(long)ptr] = new WeakReference(this);
    }
    ~IMeetingReactionModelCsCppImpl() { Dispose(false); }

    /// <summary>
    /// Drops the wrapper from s_dict and lets the native core free the object behind m_ptr.
    /// </summary>
    private void ReleaseNativePtr()
    {
      // A null m_ptr turns a second call into a no-op.
      if (m_ptr == null) return;
      // The entry is removed before the native release. A lookup by this address then cannot
      // return a wrapper whose object is being freed.
      lock (s_lock) s_dict.Remove((long)m_ptr);
      release(m_ptr);
      m_ptr = null;
    }

    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "release")] private static extern void release(NativeMeetingReactionModel* self);
    /// <summary>
    /// U1 marshals the bool as one byte, so the native parameter must be a 1-byte bool and not a
    /// 4-byte BOOL.
    /// </summary>
    public int getReactionCountByAction(EReactionAction action, [MarshalAs(UnmanagedType.U1)] bool includeMyself) => getReactionCountByAction(m_ptr, action, includeMyself);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getReactionCountByAction")] private static extern int getReactionCountByAction(NativeMeetingReactionModel* self, EReactionAction action, [MarshalAs(UnmanagedType.U1)] bool includeMyself);
    public Dictionary<EReactionAction, int> getAllReactionsCount() => getAllReactionsCount(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getAllReactionsCount")] private static extern Dictionary<EReactionAction, int> getAllReactionsCount(NativeMeetingReactionModel* self);
    public Dictionary<string, int> getAggregatedReactions() => getAggregatedReactions(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "getAggregatedReactions")] private static extern Dictionary<string, int> getAggregatedReactions(NativeMeetingReactionModel* self);
  }

  internal unsafe class IPlatformCommunicationProviderCsCppImpl : IPlatformCommunicationProvider
  {
    public NativePlatformCommunicationProvider* m_ptr;
    internal static object s_lock = new object();
    internal static Dictionary<long, WeakReference> s_dict = new Dictionary<long, WeakReference>();
    private const string P = "IPlatformCommunicationProvider_";

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (!disposing) ReleaseNativePtr();
    }
    internal IPlatformCommunicationProviderCsCppImpl(NativePlatformCommunicationProvider* ptr)
    {
      m_ptr = ptr;
      // Like the other wrappers, a second wrapper for the same address replaces the first in
      // s_dict.
      lock (s_lock) s_dict[(long)ptr] = new WeakReference(this);
    }
    ~IPlatformCommunicationProviderCsCppImpl() { Dispose(false); }

    /// <summary>
    /// Drops the wrapper from s_dict and lets the native core free the object behind m_ptr.
    /// </summary>
    private void ReleaseNativePtr()
    {
      if (m_ptr == null) return;
      // Removing the entry before release means no lookup can find this wrapper while its object
      // is being freed.
      lock (s_lock) s_dict.Remove((long)m_ptr);
      release(m_ptr);
      m_ptr = null;
    }

    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "release")] private static extern void release(NativePlatformCommunicationProvider* self);
    public void addDelegate(IPlatformCommunicationProviderDelegate @delegate) => addDelegate(m_ptr, @delegate);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "addDelegate")] private static extern void addDelegate(NativePlatformCommunicationProvider* self, IPlatformCommunicationProviderDelegate @delegate);
    public void removeDelegate(IPlatformCommunicationProviderDelegate @delegate) => removeDelegate(m_ptr, @delegate);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "removeDelegate")] private static extern void removeDelegate(NativePlatformCommunicationProvider* self, IPlatformCommunicationProviderDelegate @delegate);
    [return: MarshalAs(UnmanagedType.U1)] public bool isConnected() => isConnected(m_ptr);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "isConnected")] [return: MarshalAs(UnmanagedType.U1)] private static extern bool isConnected(NativePlatformCommunicationProvider* self);
    public void sendPlatformMessage(String key, String message) => sendPlatformMessage(m_ptr, key, message);
    /// <summary>
    /// CharSet.Unicode passes key and message to the native side as UTF-16 strings.
    /// </summary>
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "sendPlatformMessage")] private static extern void sendPlatformMessage(NativePlatformCommunicationProvider* self, String key, String message);
  }

  internal unsafe class IPlatformCommunicationProviderDelegateCsCppImpl : IPlatformCommunicationProviderDelegate
  {
    public NativePlatformCommunicationProviderDelegate* m_ptr;
    internal static object s_lock = new object();
    internal static Dictionary<long, WeakReference> s_dict = new Dictionary<long, WeakReference>();
    private const string P = "IPlatformCommunicationProviderDelegate_";

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (!disposing) ReleaseNativePtr();
    }
    internal IPlatformCommunicationProviderDelegateCsCppImpl(NativePlatformCommunicationProviderDelegate* ptr)
    {
      m_ptr = ptr;
      // The newest wrapper for an address replaces any earlier entry rather than throwing.
      lock (s_lock) s_dict[(long)ptr] = new WeakReference(this);
    }
    ~IPlatformCommunicationProviderDelegateCsCppImpl() { Dispose(false); }

    /// <summary>
    /// Drops the wrapper from s_dict and lets the native core free the object behind m_ptr.
    /// </summary>
    private void ReleaseNativePtr()
    {
      if (m_ptr == null) return;
      lock (s_lock) s_dict.Remove((long)m_ptr);
      release(m_ptr);
      m_ptr = null;
    }

    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "release")] private static extern void release(NativePlatformCommunicationProviderDelegate* self);
    public void onReceivePlatformMessage(String key, String message) => onReceivePlatformMessage(m_ptr, key, message);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "onReceivePlatformMessage")] private static extern void onReceivePlatformMessage(NativePlatformCommunicationProviderDelegate* self, String key, String message);
    public void onPlatformConnectionStatusChanged( [MarshalAs(UnmanagedType.U1)] bool connected) => onPlatformConnectionStatusChanged(m_ptr, connected);
    [DllImport(Module1.NativeCore, CharSet = CharSet.Unicode, EntryPoint = P + "onPlatformConnectionStatusChanged")] private static extern void onPlatformConnectionStatusChanged(NativePlatformCommunicationProviderDelegate* self,  [MarshalAs(UnmanagedType.U1)] bool connected);
  }
}

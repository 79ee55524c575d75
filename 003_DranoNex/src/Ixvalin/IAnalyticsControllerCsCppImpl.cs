/*
 * Holds a raw NativeAnalyticsController pointer plus a static lock and a static long-keyed map of
 * weak references, shared by every instance.
 */
namespace Ixvalin
{
  internal partial class IAnalyticsControllerCsCppImpl : IAnalyticsController
  {
    /// <summary>
    /// Returns at once when disposing is true; only a call with false reaches ReleaseNativePtr.
    /// </summary>
    protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
        return;
      this.ReleaseNativePtr();
    }

    public unsafe NativeAnalyticsController* m_ptr;
    internal static object s_lock = new object();
    internal static global::System.Collections.Generic.Dictionary<long, global::System.WeakReference> s_dict = new global::System.Collections.Generic.Dictionary<long, global::System.WeakReference>();
  }
}

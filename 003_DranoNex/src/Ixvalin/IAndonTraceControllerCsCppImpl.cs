/*
 * Holds a raw NativeAndonTraceController pointer plus a static lock and a static long-keyed map of
 * weak references, shared by every instance.
 */
namespace Ixvalin
{
  internal partial class IAndonTraceControllerCsCppImpl : IAndonTraceController
  {
    protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      // ReleaseNativePtr runs only when disposing is false; a call with true does nothing.
      if (!disposing)
        ReleaseNativePtr();
    }
    public unsafe NativeAndonTraceController* m_ptr;
    internal static object s_lock = new object();
    internal static global::System.Collections.Generic.Dictionary<long, global::System.WeakReference> s_dict = new global::System.Collections.Generic.Dictionary<long, global::System.WeakReference>();
  }
}

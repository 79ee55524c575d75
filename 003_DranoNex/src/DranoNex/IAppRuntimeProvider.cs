/*
 * Runtime services the host gives native code: stack and version strings, a main-thread check, and
 * dispatch of an IUiDispatchOperation to the main thread. Each bool result is marshalled as a
 * single byte.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IAppRuntimeProvider
{
  string getClrStackInfo();
  string getAppVersion();
  [return: MarshalAs(UnmanagedType.U1)]
  bool checkMainThreadAccess();
  [return: MarshalAs(UnmanagedType.U1)]
  bool dispatchToMainThread(IUiDispatchOperation op);
  [return: MarshalAs(UnmanagedType.U1)]
  bool isSupportMainThreadDispatch();
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IAppRuntimeProviderCsCppImpl
{
  private long handle;
}
}

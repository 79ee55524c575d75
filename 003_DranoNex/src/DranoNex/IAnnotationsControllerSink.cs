/*
 * Callbacks for annotation reload, new data, invalidation and change, with a 16-byte struct
 * wrapping a native handle.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IAnnotationsControllerSink
{
  void onAnnotationsReload();
  void onAnnotationsNewdata();
  /// <summary>
  /// Reports one long tag together with a float animation interval.
  /// </summary>
  void onAnnotationsInvalidate(long tag, float animationInterval);
  void onAnnotationsChange();
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IAnnotationsControllerSinkCsCppImpl
{
  private long handle;
}
}

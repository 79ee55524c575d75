/*
 * A single callback asking to show media info in an EMediaInfoDisplayMode, plus a 16-byte native
 * handle struct.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IDebugPanelViewModelSink
{
  void onShowMediaInfo(EMediaInfoDisplayMode mode);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IDebugPanelViewModelSinkCsCppImpl
{
  private long handle;
}
}

/*
 * Callbacks pushing active viewport and textual speaking indicator changes, and a 16-byte
 * sequential struct that wraps a native handle.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IActiveSpeakerViewModelSink
{
  void onActiveViewPortUpdated(IViewPortViewModel viewport);
  void onTextualSpeakingIndicatorUpdated(IParticipantViewModel textualSpeakingindicator);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IActiveSpeakerViewModelSinkCsCppImpl
{
  /// <summary>
  /// The only field is 8 bytes wide, yet Size = 16 makes the struct occupy 16 bytes.
  /// </summary>
  private long handle;
}
}

/*
 * Receives chat message, chat type and show-chat updates, the flag marshalled as one byte; the
 * trailing handle struct spans 16 bytes.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IChatViewModelSink
{
  void onChatMessageListUpdated(List<HostChatMessage> messages);
  void onChatTypeUpdated(ChatType type);
  void onShowChatOnUpdated([MarshalAs(UnmanagedType.U1)] bool on);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IChatViewModelSinkCsCppImpl
{
  private long handle;
}
}

/*
 * Chat view model contract: after init and sink registration, callers bind a display id, load chat
 * info and read messages, chat type and the show-chat flag, which IChatViewModelSink also pushes.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IChatViewModelNative
{
  void init();
  void clean();
  void addSink(IChatViewModelSink sink);
  void removeSink(IChatViewModelSink sink);
  List<HostChatMessage> getChatMessageList();
  ChatType getChatType();
  [return: MarshalAs(UnmanagedType.U1)]
  bool getShowChatOn();
  void bindDisplayInfo(string id);
  void loadChatInfo();
}
}

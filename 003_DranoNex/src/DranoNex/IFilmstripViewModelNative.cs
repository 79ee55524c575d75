/*
 * Filmstrip view model contract. After init and sink registration, callers bind a display id and
 * report cell sizes for the active, filmstrip and screen-sharing areas. They then read the
 * viewport list, speaker, textual indicator and sharing flags.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IFilmstripViewModelNative
{
  void init();
  void clean();
  void addSink(IFilmstripViewModelSink sink);
  void removeSink(IFilmstripViewModelSink sink);
  [return: MarshalAs(UnmanagedType.U1)]
  bool isScreenSharing();
  [return: MarshalAs(UnmanagedType.U1)]
  bool isWhiteboardSharing();
  IParticipantViewModel getSpeakingParticiant();
  IParticipantViewModel getTextualSpeakingIndicator();
  List<IViewPortViewModel> getViewPortList();
  void bindDisplayInfo(string id);
  void setActiveCellSize(double width, double height);
  void setFilmstripCellSize(double width, double height);
  void setScreenSharingCellSize(double width, double height);
}
}

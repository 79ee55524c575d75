/*
 * Callbacks pushing filmstrip changes: viewport list, speaker, sharing and active viewports,
 * textual indicator, screen-sharing state and pagination.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IFilmstripViewModelSink
{
  void onViewPortListUpdated(List<IViewPortViewModel> viewportlist);
  void onSpeakingParticiantUpdated(IParticipantViewModel speaker);
  void onSharingViewPortUpdated(IViewPortViewModel viewport);
  void onActiveViewPortUpdated(IViewPortViewModel viewport);
  void onTextualSpeakingIndicatorUpdated(IParticipantViewModel textualSpeakingindicator);
  /// <summary>
  /// Two one-byte bools: whether sharing is on and whether it is minimized.
  /// </summary>
  void onScreenSharingUpdate([MarshalAs(UnmanagedType.U1)] bool isSharing, [MarshalAs(UnmanagedType.U1)] bool isSharingMinimize);
  /// <summary>
  /// Pagination is shown with an index and a count; onHidePagination removes it and takes no
  /// arguments.
  /// </summary>
  void onShowPagination(int index, int count);
  void onHidePagination();
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IFilmstripViewModelSinkCsCppImpl
{
  private long handle;
}
}

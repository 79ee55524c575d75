/*
 * Gallery callbacks for viewport list, speaker, textual indicator and pagination, the pagination
 * pair matching the index and count getters of IGalleryViewModelNative.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IGalleryViewModelSink
{
  void onViewPortListUpdated(List<IViewPortViewModel> viewportlist);
  void onSpeakingParticiantUpdated(IParticipantViewModel speaker);
  void onTextualSpeakingIndicatorUpdated(IParticipantViewModel textualSpeakingindicator);
  void onShowPagination(int index, int count);
  void onHidePagination();
}

/// <summary>
/// Declares 16 bytes though its only field, the handle, is 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IGalleryViewModelSinkCsCppImpl
{
  private long handle;
}
}

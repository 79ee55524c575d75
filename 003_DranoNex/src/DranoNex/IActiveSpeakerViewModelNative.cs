/*
 * Active-speaker view model contract: callers init it, register sinks for updates, read the
 * speaker indicator, local and active viewports and the thumbnail, set the display id and active
 * cell size, then clean.
 */
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IActiveSpeakerViewModelNative
{
  void init();
  void clean();
  void addSink(IActiveSpeakerViewModelSink sink);
  void removeSink(IActiveSpeakerViewModelSink sink);
  IParticipantViewModel getTextualSpeakingIndicator();
  IViewPortViewModel getLocalViewPortViewModel();
  IThumbnailViewModel getThumbnail();
  IViewPortViewModel getActiveViewPort();
  void bindDisplayInfo(string id);
  void setActiveCellSize(double width, double height);
}
}

/*
 * Gallery view model contract: bind a display id and report gallery and screen-sharing cell sizes,
 * then read viewports, the textual indicator and the pagination index and count, which
 * IGalleryViewModelSink also pushes.
 */
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IGalleryViewModelNative
{
  void init();
  void clean();
  void addSink(IGalleryViewModelSink sink);
  void removeSink(IGalleryViewModelSink sink);
  IParticipantViewModel getTextualSpeakingIndicator();
  List<IViewPortViewModel> getViewPortList();
  int getPaginationIndex();
  int getPaginationCount();
  void bindDisplayInfo(string id);
  void setScreenSharingCellSize(double width, double height);
  void setGalleryCellSize(double width, double height);
}
}

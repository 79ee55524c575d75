/*
 * Banner view model contract: IUiEventSink sinks receive UI events, current events are queried per
 * UiEventType, and the banner time is set or reset.
 */
using System.Runtime.CompilerServices;
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;

namespace DranoNex
{
public interface IBannerViewModelNative
{
  void init();
  void clean();
  void addSink(IUiEventSink eventSink);
  void removeSink(IUiEventSink eventSink);
  List<RoomsUiEvent> getCurrentEvents(UiEventType eventType);
  /** Unit: second.
   */
  void setBannerTime(int second);
  void resetBannerTime();
}
}

/*
 * Today's upcoming meetings: load them, read the current list, or cancel a reservation by event
 * id; load returns void.
 */
using System;
using System.Runtime;
using System.Collections.Generic;

namespace Ixvalin {
  public interface ISchedulerTodayUpcomingViewModelController
  {
    void initialize();
    void clean();
    void setDelegate(ISchedulerTodayUpcomingViewModelControllerDelegate @delegate);
    void loadUpcomingInfoViewModel();
    List<UpcomingInfoViewModel> getUpcomingInfoViewModelList();
    void cancelReserve(String eventId);
  }
}

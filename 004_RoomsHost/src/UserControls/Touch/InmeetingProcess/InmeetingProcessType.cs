/*
 * Numbers the in-meeting process steps with NONE at -1, so an unset value of 0 reads as PASSWORD,
 * not NONE.
 */
using RoomsHost.I18N;
using RoomsHost.ViewModels.Meeting;

namespace RoomsHost.UserControls.Touch.InmeetingProcess
{
    public enum InmeetingProcessType
    {
        NONE = -1,
        PASSWORD = 0,
        JOINBEFOREHOST = 1,
        WAITINGROOM = 2
    }
}

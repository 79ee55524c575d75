/*
 * Lists webinar session kinds: live, prep and debrief, plus None.
 */
namespace RoomsHost.ViewModels.Meeting
{
    public enum WebinarSessionType
    {
        None,
        LiveSession,
        PrepSession,
        DebriefSession
    }
}

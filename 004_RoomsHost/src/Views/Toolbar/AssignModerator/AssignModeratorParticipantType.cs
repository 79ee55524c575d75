/*
 * INCALL aliases COWORKER, so both equal 0 and cannot be told apart.
 */
namespace RoomsHost.Views.Toolbar.AssignModerator
{
    public enum AssignModeratorParticipantType
    {
        COWORKER,
        GUEST,
        None,
        INCALL = COWORKER
    }
}

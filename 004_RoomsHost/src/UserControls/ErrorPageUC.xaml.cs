/*
 * Defines the waiting room type and the error page background type.
 */
namespace RoomsHost.UserControls
{
    public enum WaitingRoomType
    {
        WaitingRoom,
        EjectedRoom,
    }

    public enum ErrorPageBgType
    {
        None,
        WelcomeRoom,
        WaitingRoom,
        RestrictedError,
    }
}

/*
 * Lists the passcode events: none, sign out and exit.
 */
namespace RoomsHost.Utils.Manager
{
    public enum PasscodeEvent
    {
        None,
        SignOut,
        Exit
    }
}

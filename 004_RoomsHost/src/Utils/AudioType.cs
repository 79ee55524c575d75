/*
 * Lists audio cues for the welcome, waiting room, join-after-host and recording states.
 */
namespace RoomsHost.Utils
{
    public enum AudioType
    {
        WELCOME_TO_RCM,
        JOIN_AFTER_HOST,
        WAITING_ROOM,
        RECORDING_STARTED,
        RECORDING_PAUSED
    }
}

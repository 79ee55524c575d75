/*
 * Lists the pending and finished start and stop states of wireless sharing.
 */
namespace RoomsHost.Service
{
    public enum WirelessSharingServiceStatus
    {
        NeedStart,
        Started,
        NeedStop,
        Stopped
    }
}

/*
 * A single sharing type at value 0, plus a mixed-case alias of it.
 */
namespace Ixvalin;

public enum WirelessSharingType : int
{
    AIRPLAY,
    Airplay = AIRPLAY,
}

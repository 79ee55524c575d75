using System.Runtime.CompilerServices;

namespace Ixvalin;

/// <summary>
/// Implicit values are shared with native code. Entries after STATUSMAX would sort past the max
/// marker, so add new ones before it.
/// </summary>
public enum WebinarStatus : int
{
    UNKNOWN,
    WAITINGWITHCOUNTDOWN,
    WAITINGFORHOSTSTART,
    WAITINGFORHOSTLETIN,
    PREINWEBINAR,
    INWEBINAR,
    EJECTED,
    LOCKED,
    RESTRICTED,
    FULL,
    ENDED,
    THANKYOU,
    LEAVEBEFOREENDED,
    RESTRICTED400,
    RESTRICTED500,
    PASSWORDVERIFICATION,
    UNEXPECTEDEND,
    ROLEPROMOTIONHOST,
    ROLEPROMOTIONCOHOST,
    ROLEPROMOTIONPANELIST,
    INWEBINARBREAK,
    MISMATCHEDCREDENTIAL,
    JOINONONEDEVICE,
    STATUSMAX
}

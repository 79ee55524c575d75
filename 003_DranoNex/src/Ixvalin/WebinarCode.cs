/*
 * Webinar result codes numbered implicitly, starting from SUCCESS at 0.
 */
using System.Runtime.CompilerServices;

namespace Ixvalin;

public enum WebinarCode : int
{
    SUCCESS,
    PASSWORDERROR,
    MEETINGNOTEXIST,
    URLERROR,
    UNKNOWNERROR,
    NONE,
    NETWORKERROR,
    STREAMERROR,
    LONGTIMESTREAMERROR,
    STREAMRECOVER,
    OFFLINE,
    UNEXPECTEDBREAKERROR,
    UNEXPECTEDRECOVER,
    JOINWITHEMAILFAILED,
    IRRECOVERABLEERROR,
    /// <summary>
    /// CODEMAX is 15, and PLAYER403 (16) and PLAYEROTHERERROR (17) come after it.
    /// </summary>
    CODEMAX,
    PLAYER403,
    PLAYEROTHERERROR
}

/*
 * Recording states numbered 0 to 3, with one extra name for STARTED.
 */
using System.Runtime.CompilerServices;

namespace Ixvalin;

public enum IxvalinEWebinarRecordingState : int
{
    UNKNOWN,
    NOTSTARTED,
    STARTED,
    PAUSED,
    IxvalinERecordingStateStarted = STARTED,
}

/*
 * Results of joining with email: SUCCESS 0, INNERERROR 1, EMAILFORMATINVALID 2.
 */
using System.Runtime.CompilerServices;

namespace Ixvalin;

public enum WebinarIxvalinCode : int
{
    SUCCESS,
    INNERERROR,
    EMAILFORMATINVALID
}

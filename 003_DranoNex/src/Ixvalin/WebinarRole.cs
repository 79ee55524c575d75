/*
 * Webinar roles with implicit values: HOST 0, COHOST 1, PANELIST 2.
 */
using System.Runtime.CompilerServices;

namespace Ixvalin;

public enum WebinarRole : int
{
    HOST,
    COHOST,
    PANELIST
}

using System.Diagnostics;

namespace RoomsHost.Common.Helpers
{
    /// <summary>
    /// Wraps Debugger.IsAttached, which is read fresh on every access.
    /// </summary>
    public static class DebugerHelper
    {
        public static bool IsAttached => Debugger.IsAttached;
    }
}

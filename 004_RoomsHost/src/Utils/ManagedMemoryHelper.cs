using RoomsHost.Utils.Logger;
using System;

namespace RoomsHost.Utils
{
    /// <summary>
    /// Managed-heap housekeeping for the debug panel.
    /// </summary>
    public static class ManagedMemoryHelper
    {
        /// <summary>
        /// Runs a full collection (finalizers included) and answers the managed heap size before
        /// and after, which is also logged.
        /// </summary>
        public static string GCCollect(LogTransInfo logTransInfo)
        {
            long before = GC.GetTotalMemory(false);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            long after = GC.GetTotalMemory(true);
            string result = $"GC.Collect done, managed heap {before / 1024} KB -> {after / 1024} KB";
            Log.Instance.Info(result, logTransInfo);
            return result;
        }
    }
}

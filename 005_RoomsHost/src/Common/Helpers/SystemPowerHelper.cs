using System.Runtime.InteropServices;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Helpers
{
    /// <summary>
    /// Keeps the system and the display awake while the room runs.
    /// </summary>
    public static class SystemPowerHelper
    {
        private const uint ES_CONTINUOUS = 0x80000000;
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_DISPLAY_REQUIRED = 0x00000002;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern uint SetThreadExecutionState(uint esFlags);

        /// <summary>
        /// Resets the sleep and display idle timers; called again on a timer to keep them reset.
        /// </summary>
        public static void PreventSleep(LogTransInfo logTransInfo)
        {
            var previous = SetThreadExecutionState(ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED);
            Log.Instance.Info($"PreventSleep,Result={previous != 0}", logTransInfo);
        }

        public static void AllowSleep(LogTransInfo logTransInfo)
        {
            var previous = SetThreadExecutionState(ES_CONTINUOUS);
            Log.Instance.Info($"AllowSleep,Result={previous != 0}", logTransInfo);
        }
    }
}

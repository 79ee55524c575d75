/*
 * Keeps the application and window-manager instances in static properties so any code can reach
 * them. Each setter replaces the stored instance and logs its hash code, or "Null" when it is
 * cleared.
 */
using RoomsHost.Common.Interfaces;
using RoomsHost.Utils.Logger;
namespace RoomsHost
{
    /// <summary>
    /// 提供类似IOC方式的访问，
    /// </summary>
    public class IOC
    {
        /// <summary>
        /// Stays null until SetRoomsApplication runs, so readers must not use it before startup
        /// sets it.
        /// </summary>
        public static IRoomsApplication RoomsApplication { get; private set; }
        public static void SetRoomsApplication(IRoomsApplication roomsApplication)
        {
            RoomsApplication = roomsApplication;
            Log.Instance.Info($"{nameof(RoomsApplication)} set,Value={roomsApplication?.GetHashCode().ToString() ?? "Null"}");
        }
        public static IWindowManager WindowManager { get; private set; }
        public static void SetWindowManager(IWindowManager windowManager)
        {
            WindowManager = windowManager;
            Log.Instance.Info($"{nameof(WindowManager)} set,Value={windowManager?.GetHashCode().ToString() ?? "Null"}");
        }
    }
}

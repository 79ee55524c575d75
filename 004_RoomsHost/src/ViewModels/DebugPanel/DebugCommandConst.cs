/*
 * String constants naming the debug, dev debug and reset commands.
 */
namespace RoomsHost.ViewModels.DebugPanel {
    public class DebugCommandConst {
        public const string DEBUG_COMMAND = "/DEBUG";
        public const string DEBUGDEV_COMMAND = "/DEBUGDEV";
        public const string RESET_COMMAND = "/RESET";
    }
}

/*
 * Holds one debug switch: a flag for the BELDAVO audio dump.
 */
namespace RoomsHost.ViewModels.DebugPanel {
    public class RoomsSetting {
        public bool BELDAVOAudioDumpEnabled { get; set; }
    }
}

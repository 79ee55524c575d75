using RoomsHost.Common.UIControllers;
using System.Linq;

namespace RoomsHost.Utils.Windows
{
    /// <summary>
    /// Tells the room's displays apart by where they stand.
    /// </summary>
    public static class DisplayerRecognizer
    {
        /// <summary>
        /// The device id of the leftmost display the native core reports (the windows are made
        /// from the same list); empty when it reports none.
        /// </summary>
        public static string LeftDisplayDeviceId =>
            UIRoomApplicationViewModel.Instance.getDisplayInfo()?.OrderBy(m => m.x).FirstOrDefault()?.displayId ?? string.Empty;
    }
}

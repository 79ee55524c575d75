/*
 * Ranks window layers by number, from the native video layer at 1 up to the mask window at 9; no
 * member takes 7.
 */
namespace RoomsHost.Utils.Windows
{
    public enum WindowPriority
    {
        NativeVideoLayer = 1,
        MainContent = 2,
        MoveableWindow = 3,
        Floating = 4,
        MainFloatingInfo = 5,
        Dialog = 6,
        DebugPanel = 8,
        MaskWindow = 9
    }
}

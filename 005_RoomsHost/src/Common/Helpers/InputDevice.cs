/*
 * Input source kinds with fixed values: mouse 0, touch 1, pen 2.
 */
namespace RoomsHost.Common.Helpers;

public enum InputDevice
{
    Mouse = 0,
    Touch = 1,
    Pen = 2
}

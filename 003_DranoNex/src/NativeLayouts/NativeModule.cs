using System.Runtime.InteropServices;

namespace NativeLayouts
{
    /// <summary>
    /// Copy-assignment of the 16-byte native values, done by the native core.
    /// </summary>
    internal static class NativeModule
    {
        [DllImport(Module1.NativeCore)] internal static extern unsafe void AssignSlot16(NativeSlot16* target, NativeSlot16* source);
        [DllImport(Module1.NativeCore)] internal static extern unsafe void AssignValue16(NativeValue16* target, NativeValue16* source);
    }
}

/*
 * Defines a 16-byte value type for native interop whose copy is done by NativeModule.AssignValue16
 * rather than field by field.
 */
namespace NativeLayouts
{
  [global::System.Runtime.CompilerServices.NativeCppClass]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
  internal struct NativeValue16
  {
    /// <summary>
    /// Only 8 bytes are declared; Size = 16 pads the struct to 16 bytes, so sizeof and pointer
    /// steps use 16.
    /// </summary>
    private long m_data;

    [global::System.Runtime.CompilerServices.SpecialName]
    public static unsafe void Assign(NativeValue16* target, NativeValue16* source)
    {
      // A null target makes the call a no-op; source is passed on without a null check.
      if (target != null)
      {
        NativeModule.AssignValue16(target, source);
      }
    }
  }
}

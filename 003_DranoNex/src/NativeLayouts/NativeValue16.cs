namespace NativeLayouts
{
  /// <summary>
  /// Sized to exactly 16 bytes to match the native layout, though only the 8-byte m_data is
  /// declared.
  /// </summary>
  [global::System.Runtime.CompilerServices.NativeCppClass]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
  internal struct NativeValue16
  {
    private long m_data;

    [global::System.Runtime.CompilerServices.SpecialName]
    public static unsafe void Assign(NativeValue16* A_0, NativeValue16* A_1)
    {
      // A null destination is skipped silently; the source pointer is not checked here.
      if (A_0 != null)
      {
        NativeModule.AssignValue16(A_0, A_1);
      }
    }
  }
}

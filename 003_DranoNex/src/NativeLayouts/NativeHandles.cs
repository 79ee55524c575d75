using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Opaque 16-byte native objects behind the C++ proxies (m_ptr), like NativeHandle01-51 in Ixvalin/Ixvalin.cs.
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeHandle52 { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeHandle53 { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeHandle54 { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeHandle55 { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeHandle56 { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeHandle57 { private long handle; }

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Opaque 16-byte native objects behind the C++ proxies (m_ptr), like the handles in Ixvalin/Ixvalin.cs.
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeMeetingReactionModel { private long handle; }
/// <summary>
/// One long declares only 8 of the 16 bytes, and Size = 16 reserves the rest. As a result, sizeof
/// and pointer steps are 16; for example, an array of three spans 48 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativePlatformCommunicationProvider { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativePlatformCommunicationProviderDelegate { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeVideoRenderEngine { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeViewPortViewModel { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct NativeWhiteboardViewModel { private long handle; }

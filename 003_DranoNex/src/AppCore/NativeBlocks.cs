using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NativeLayouts
{
	/// <summary>
	/// Opaque native objects held by the managed controllers; only their first 8 bytes (a pointer)
	/// are read on the managed side.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct NativeWirelessSharingController
	{
		private long _native;
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct NativeVoiceInputDevicesDelegate
	{
		private long _native;
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct NativeDiagnosisConnector
	{
		private long _native;
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct NativeDiagnosisDelegate
	{
		private long _native;
	}

	/// <summary>
	/// A native wide string (std::wstring, 32 bytes): a 16-byte buffer that holds the characters
	/// or a pointer to them, then the length and the capacity.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	public struct WideString
	{
		private long _native;
	}

	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct WideStringStorage
	{
		internal long Buffer0;
		internal long Buffer1;
		internal long Size;
		internal long Capacity;
	}
}

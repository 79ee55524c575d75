using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// 8-byte slots of the native delegate wrappers; each holds a raw 64-bit GCHandle (see Module1.AllocGcHandle).
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct EmptyHandleSlot { private long handle; }
/// <summary>
/// These slot types share one layout and differ only in name. A pointer to one slot type cannot be
/// passed where another is expected without an explicit cast, so keep them as separate types even
/// though their bytes match.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct VoiceInputControllerHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct VoiceInputConnectorHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RoomsExistCheckHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RoomsDeleteCallbackHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RingtoneProviderHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct RebootConnectorHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LcMonitorHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LayoutControllerHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LayoutConnectorHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct KibanaReportHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct HostPaircodeDelegateHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct HostPacHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct EmojiPickerDelegateHandle { private long handle; }
/// <summary>
/// The field is private and no member exposes it, so managed code outside the struct cannot name
/// it. The slot is reached by its address as a whole.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct DynamicBrandDelegateHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct DebugSettingDelegateHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ConnectorStatisticsDelegateHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ConnectorPaircodeDelegateHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CommonProviderDelegateHandle { private long handle; }
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct BreakoutRoomDelegateHandle { private long handle; }
/// <summary>
/// Size = 8 equals the long field exactly, so the attribute only pins the size. A Size below 8
/// would be ignored because the long already needs 8 bytes. A larger one would pad the slot beyond
/// the 64-bit handle it holds.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct FeatureFlagDelegateHandle { private long handle; }

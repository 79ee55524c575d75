using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin
{
    // Native proxies of the controller delegates, opaque 16-byte objects like IShareActionUiConnectorDelegateCsCppImpl.
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct IBreakoutRoomViewModelControllerDelegateCsCppImpl { private long alignment; }
    /// <summary>
    /// The long field gives 8-byte alignment and Size pads each struct to 16 bytes; managed code
    /// never reads the contents, so only size and alignment have to match the native class.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct ICommonProviderControllerDelegateCsCppImpl { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct IConnectorPaircodeViewModelControllerDelegateCsCppImpl { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct IConnectorStatisticsControllerDelegateCsCppImpl { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct IDebugSettingViewModelControllerDelegateCsCppImpl { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct IDynamicBrandControllerDelegateCsCppImpl { private long alignment; }
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct IEmojiPickerViewModelControllerDelegateCsCppImpl { private long alignment; }
}

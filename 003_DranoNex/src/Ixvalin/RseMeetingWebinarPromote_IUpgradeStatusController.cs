/*
 * Declares the controller end of the upgrade result exchange. syncUpgradeResult takes the same
 * pair of success and firmware flags that the connector delegate receives, and the controller's
 * delegate gets acknowledgements and sync requests.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin;

public interface IUpgradeStatusController
{
    void initialize();
    void clean();
    void setDelegate(IUpgradeStatusControllerDelegate @delegate);
    void syncUpgradeResult([MarshalAs(UnmanagedType.U1)] bool success, [MarshalAs(UnmanagedType.U1)] bool isFirmware);
}

public interface IUpgradeStatusControllerDelegate
{
    void onResultAcknowledged([MarshalAs(UnmanagedType.U1)] bool res, [MarshalAs(UnmanagedType.U1)] bool isFirmware);
    void onSyncResultRequested();
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IUpgradeStatusControllerDelegateCsCppImpl
{
    private long nativeHandle;
}

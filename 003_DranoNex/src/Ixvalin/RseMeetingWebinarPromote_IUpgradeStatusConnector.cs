/*
 * Declares a connector that can request a sync of the upgrade result, and a delegate that receives
 * success and firmware flags, each a one-byte bool, plus its native handle struct.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin;

public interface IUpgradeStatusConnector
{
    void initialize();
    void clean();
    void setDelegate(IUpgradeStatusConnectorDelegate @delegate);
    void requestSyncUpgradeResult();
}

public interface IUpgradeStatusConnectorDelegate
{
    void onUpgradeResultReceived([MarshalAs(UnmanagedType.U1)] bool success, [MarshalAs(UnmanagedType.U1)] bool isFirmware);
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IUpgradeStatusConnectorDelegateCsCppImpl
{
    private long nativeHandle;
}

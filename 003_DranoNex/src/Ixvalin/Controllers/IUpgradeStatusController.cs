using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;
/// <summary>
/// Controller for upgrade status management.
/// </summary>
public partial interface IUpgradeStatusController : IModel
{
    /// <summary>
    /// isFirmware tells which upgrade kind res refers to, so firmware and app results can be told
    /// apart.
    /// </summary>
    public delegate void OnResultAcknowledgedDelegate([MarshalAs(UnmanagedType.U1)] Boolean res, [MarshalAs(UnmanagedType.U1)] Boolean isFirmware);
    /// <summary>
    /// Notify that result acknowledged.
    /// </summary>
    event OnResultAcknowledgedDelegate OnResultAcknowledged;

    /// <summary>
    /// Asks the client to report a result, which it answers by calling syncUpgradeResult.
    /// </summary>
    event OnSyncResultRequestedDelegate OnSyncResultRequested;

    public delegate void OnSyncResultRequestedDelegate();

    /// <summary>
    /// Pairs with clean; syncUpgradeResult is only meaningful between the two.
    /// </summary>
    void initialize();
    void clean();
    void setDelegate(IUpgradeStatusControllerDelegate? @delegate);
    /// <summary>
    /// Send the upgrade sync result to the server.
    /// </summary>
    /// <param name="success">Indicate whether the upgrade execution is success</param>
    /// <param name="isFirmware">Indicates whether it is a firmware upgrade</param>
    void syncUpgradeResult([MarshalAs(UnmanagedType.U1)] Boolean success, [MarshalAs(UnmanagedType.U1)] Boolean isFirmware);


}

using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;
/// <summary>
/// Controller for LC monitor management.
/// </summary>
public partial interface ILcMonitorController : IModel
{
    /// <summary>
    /// Carries the same value that shouldAlertDisconnection returns at that moment, so a handler
    /// need not query back.
    /// </summary>
    public delegate void OnLcAlertStatusChangedDelegate([MarshalAs(UnmanagedType.U1)] Boolean shouldAlertDisconnection);

    /// <summary>
    /// Notify that LC alert status has been refreshed.
    /// Triggered when a new LC analysis result is set via setDisconnectionDetectionResult.
    /// The value of shouldAlertDisconnection indicates whether disconnection alerts
    /// should be displayed based on the disconnection analysis.
    /// </summary>

    event OnLcAlertStatusChangedDelegate OnLcAlertStatusChanged;

    /// <summary>
    /// Pairs with clean; the alert event is only meaningful between the two.
    /// </summary>
    void initialize();
    void clean();
    /// <summary>
    /// A single delegate slot; setting it again replaces the previous one.
    /// </summary>
    void setDelegate(ILcMonitorControllerDelegate @delegate);
    /// <summary>
    /// Check if the device should show LC disconnection alerts based on the disconnection analysis.
    /// Result false if analysis result indicates peer intentionally ended call and Lc extension running on app, otherwise true.
    /// Also, the host need to be in sharing at the moment.
    /// </summary>
    /// <returns>
    /// true: Device should alert for LC disconnection (normal alert behavior);
    /// false: Device should not alert for LC disconnection (peer intentionally ended call + LC support).
    /// </returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean shouldAlertDisconnection();
}

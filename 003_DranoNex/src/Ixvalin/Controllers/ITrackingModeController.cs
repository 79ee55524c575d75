using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;
/// <summary>
/// Controller for Auto-framing management.
/// </summary>
public partial interface ITrackingModeController : IModel
{
    /// <summary>
    /// Call setProvider after initialize so the camera queries have a provider to consult.
    /// </summary>
    void initialize();
    void clean();
    /// <summary>
    /// A single delegate slot; a later call replaces the earlier one.
    /// </summary>
    void setDelegate(ITrackingModeControllerDelegate @delegate);

    // provider functions
    void setProvider(ITrackingModeProvider provider);

    /// <summary>
    /// Check whether a camera supports switching frame mode
    /// </summary>
    /// <param name="cameraId">The id of a camera</param>
    /// <returns>True if a camera supports switching auto-framing mode.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean supportSelectTrackingMode(String cameraId);
    /// <summary>
    /// Get current auto-framing mode
    /// </summary>
    ETrackingMode getCurrentTrackingMode(String cameraId, [MarshalAs(UnmanagedType.U1)] Boolean isTemp);
    /// <summary>
    /// Notifies switching auto-framing manually by Rooms system
    /// </summary>
    /// <param name="cameraId">Camera ID</param>
    /// <param name="mode">Frame mode to be set</param>
    void updateTrackingModeBySystem(String cameraId, ETrackingMode mode);
    /// <summary>
    /// Notifies auto-framing status.
    /// </summary>
    /// <param name="cameraId">camera ID</param>
    /// <param name="enable">true: enable auto-framing; false: disable auto-framing</param>
    /// <param name="isTemp">true: Temporarily reset tracking mode; false: Manually set tracking mode</param>
    void updateAutoFramingStatus(String cameraId, [MarshalAs(UnmanagedType.U1)] Boolean enable, [MarshalAs(UnmanagedType.U1)] Boolean isTemp);
}

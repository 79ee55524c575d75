/*
 * Declares a per-camera tracking mode connector: every query and setter takes a camera id. The
 * isTemp flag appears on both the setter and the current-mode getter.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin;

public interface ITrackingModeConnector
{
    void initialize();
    void clean();
    void setDelegate(ITrackingModeConnectorDelegate @delegate);
    [return: MarshalAs(UnmanagedType.U1)]
    bool supportSelectTrackingMode(string cameraId);
    void setTrackingMode(string cameraId, ETrackingMode mode, [MarshalAs(UnmanagedType.U1)] bool isTemp);
    List<ETrackingMode> getAvailableTrackingModes(string cameraId);
    ETrackingMode getCurrentTrackingMode(string cameraId, [MarshalAs(UnmanagedType.U1)] bool isTemp);
}

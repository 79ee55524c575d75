/*
 * Declares per-camera callbacks for changes to the available mode list and to the current mode,
 * the latter with its isTemp flag.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ixvalin;

public interface ITrackingModeConnectorDelegate
{
    void onAvailableTrackingModeUpdated(string cameraId, List<ETrackingMode> modes);
    void onCurrentTrackingModeUpdated(string cameraId, ETrackingMode mode, [MarshalAs(UnmanagedType.U1)] bool isTemp);
}

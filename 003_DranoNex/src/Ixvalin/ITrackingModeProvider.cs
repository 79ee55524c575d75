/*
 * Declares per-camera mode access; only the default-mode getter returns a nullable value, so it
 * may return null.
 */
using System.Collections.Generic;

namespace Ixvalin;

public interface ITrackingModeProvider
{
    ETrackingMode getTrackingMode(string cameraId);
    ETrackingMode? getDefaultTrackingMode(string cameraId);
    List<ETrackingMode> getAvailableTrackingModes(string cameraId);
    void setTrackingMode(string cameraId, ETrackingMode mode);
}

/*
 * Declares a tracking mode controller that takes a provider and answers per-camera support and
 * current-mode queries. It also accepts system mode updates and auto framing status changes with
 * enable and isTemp flags.
 */
using System.Runtime.InteropServices;

namespace Ixvalin;

public interface ITrackingModeController
{
    void initialize();
    void clean();
    void setDelegate(ITrackingModeControllerDelegate @delegate);
    void setProvider(ITrackingModeProvider provider);
    [return: MarshalAs(UnmanagedType.U1)]
    bool supportSelectTrackingMode(string cameraId);
    ETrackingMode getCurrentTrackingMode(string cameraId, [MarshalAs(UnmanagedType.U1)] bool isTemp);
    void updateTrackingModeBySystem(string cameraId, ETrackingMode mode);
    void updateAutoFramingStatus(string cameraId, [MarshalAs(UnmanagedType.U1)] bool enable, [MarshalAs(UnmanagedType.U1)] bool isTemp);
}

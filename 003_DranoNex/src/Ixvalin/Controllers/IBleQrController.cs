/*
 * Declares the controller side of smart QR join. It shares the enabled and feature-enabled events
 * and getters with the connector contract, and adds a rid event and getter, an advertising device
 * id getter and a call that reports a start result.
 */
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;

public interface IBleQrController : IModel
{
    public delegate void OnSmartQrJoinEnabledChangedDelegate([MarshalAs(UnmanagedType.U1)] bool enabled);
    event OnSmartQrJoinEnabledChangedDelegate? OnSmartQrJoinEnabledChanged;

    public delegate void OnSmartQrJoinFeatureEnabledChangedDelegate([MarshalAs(UnmanagedType.U1)] bool enabled);
    event OnSmartQrJoinFeatureEnabledChangedDelegate? OnSmartQrJoinFeatureEnabledChanged;

    public delegate void OnBleQrRidReadyDelegate(string rid);
    event OnBleQrRidReadyDelegate? OnBleQrRidReady;

    void initialize();
    void clean();
    void setDelegate(IBleQrControllerDelegate @delegate);

    [return: MarshalAs(UnmanagedType.U1)]
    bool isSmartQrJoinEnabled();
    void setSmartQrJoinEnabled([MarshalAs(UnmanagedType.U1)] bool enabled);
    [return: MarshalAs(UnmanagedType.U1)]
    bool isSmartQrJoinFeatureEnabled();

    string getBleQrRid();
    string getAdvertisingDeviceId();
    /// <summary>
    /// The success flag is marshalled as one byte, like every bool in these contracts.
    /// </summary>
    void notifySmartQrJoinStartResult([MarshalAs(UnmanagedType.U1)] bool success);
}

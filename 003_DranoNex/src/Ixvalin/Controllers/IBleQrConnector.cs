/*
 * Declares the connector side of smart QR join. It has three events covering the enabled state,
 * feature availability and enabling, along with lifecycle and delegate setup, an enabled getter
 * and setter, a feature check and a refresh call.
 */
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;

public interface IBleQrConnector : IModel
{
    public delegate void OnSmartQrJoinEnabledChangedDelegate([MarshalAs(UnmanagedType.U1)] bool enabled);
    event OnSmartQrJoinEnabledChangedDelegate? OnSmartQrJoinEnabledChanged;

    public delegate void OnSmartQrJoinFeatureEnabledChangedDelegate([MarshalAs(UnmanagedType.U1)] bool enabled);
    event OnSmartQrJoinFeatureEnabledChangedDelegate? OnSmartQrJoinFeatureEnabledChanged;

    /// <summary>
    /// Unlike the two Changed events, this event's one-byte bool is named success rather than
    /// enabled.
    /// </summary>
    public delegate void OnSmartQrJoinEnabledDelegate([MarshalAs(UnmanagedType.U1)] bool success);
    event OnSmartQrJoinEnabledDelegate? OnSmartQrJoinEnabled;

    void initialize();
    void clean();
    void setDelegate(IBleQrConnectorDelegate @delegate);

    [return: MarshalAs(UnmanagedType.U1)]
    bool isSmartQrJoinEnabled();
    void setSmartQrJoinEnabled([MarshalAs(UnmanagedType.U1)] bool enabled);
    [return: MarshalAs(UnmanagedType.U1)]
    bool isSmartQrJoinFeatureEnabled();
    void refreshSmartQrJoinFeature();
}

/*
 * Declares the application model. It has four events: AT data updates, connection changes, app
 * version updates and partner connect status. It also has lifecycle and delegate setup, typed
 * lookups of AT mock data with caller-supplied defaults, calls to push mock events and replies,
 * and getters for connection, network, version and user-agent state. Every bool parameter and
 * return here is marshalled as a one-byte value for the native side.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;

public interface IApplicationController : IModel
{
    /// <summary>
    /// Each AT data update delivers a host string together with a string-to-string parameter map.
    /// </summary>
    public delegate void OnATDataUpdatedDelegate(string host, Dictionary<string, string> @params);
    event OnATDataUpdatedDelegate? OnATDataUpdated;

    /// <summary>
    /// The connected flag is marshalled as one byte (U1) and arrives together with the current IP
    /// address string.
    /// </summary>
    public delegate void OnConnectionChangedDelegate([MarshalAs(UnmanagedType.U1)] bool connected,
        string ipAddress);
    event OnConnectionChangedDelegate? OnConnectionChanged;


    public delegate void OnAppVersionUpdatedDelegate();

    event OnAppVersionUpdatedDelegate? OnAppVersionUpdated;

    public delegate void OnPartnerConnectStatusUpdatedDelegate(
        [MarshalAs(UnmanagedType.U1)] bool connected);

    event OnPartnerConnectStatusUpdatedDelegate? OnPartnerConnectStatusUpdated;

    void initialize();

    void clean();

    string getRedirectUri();

    void setDelegate(IApplicationControllerDelegate @delegate);

    string handleATEventRequest(string uri);

    /// <summary>
    /// The string, bool and int lookups share one shape: a key plus a default value of the result's
    /// own type.
    /// </summary>
    string getATMockDataByKey(string key, string defaultValue);

    [return: MarshalAs(UnmanagedType.U1)]
    bool getBoolATMockDataByKey(
        string key,
        [MarshalAs(UnmanagedType.U1)] bool defaultValue);

    int getIntATMockDataByKey(string key, int defaultValue);

    void setHttpServerProvider(IAtHttpServerProvider provider);

    void pushATMockEvent(Dictionary<string, string> @params);

    void replyATMockRequest(Dictionary<string, string> @params);

    [return: MarshalAs(UnmanagedType.U1)]
    bool getConnectionStatus();

    string getIPAddress();

    string getUserAgent();

    string getHostAppVersion();

    string getControllerAppVersion();

    [return: MarshalAs(UnmanagedType.U1)]
    bool getPartnerConnectStatus();

    [return: MarshalAs(UnmanagedType.U1)]
    bool getNetworkStatus();
}

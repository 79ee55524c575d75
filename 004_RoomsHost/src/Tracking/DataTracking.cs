/*
 * Acts as the static entry point for analytics. It holds one shared instance of each feature
 * tracker, plus the Track and Screen helpers those trackers call, and all of these forward to
 * BootstraplService.DataTrackingService. The static constructor builds the trackers and subscribes
 * to the application controller's partner-connection event, so the connection watch starts only
 * when DataTracking is first touched. The handler keeps the last known connection state and turns
 * each real change into a lost or recovered event.
 */
using Ixvalin.Controllers;
using RoomsHost.Common.Services;
using RoomsHost.Extension;
using RoomsHost.Service;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Tracking;

public class DataTracking
{
    public static Analytics.Businesses.SettingsTracking SettingsTracking
    {
        get;
    }

    public static Analytics.Businesses.BreakoutRoomTracking BreakoutRoom
    {
        get;
    }

    public static Analytics.Businesses.PairingCodeTracking PairingCode
    {
        get;
    }

    public static Analytics.Businesses.SelectRoomTracking SelectRoom
    {
        get;
    }

    public static Analytics.Businesses.WaitingRoomTracking WaitingRoom
    {
        get;
    }

    public static Analytics.Businesses.HomeViewTracking HomeView
    {
        get;
    }

    public static Analytics.Businesses.RoomHostStatusTracking RoomHostStatus
    {
        get;
    }

    public static Analytics.Businesses.WebinarAttendeeTracking WebinarAttendee
    {
        get;
    }

    public static Analytics.Businesses.ToolbarTracking Toolbar
    {
        get;
    }

    public static Analytics.Businesses.AssignModeratorTracking AssignModeratorTracking
    {
        get;
    }

    public static Analytics.Businesses.ThumbnailTracking ThumbnailTracking
    {
        get;
    }

    public static Analytics.Businesses.InviteTracking InviteTracking
    {
        get;
    }

    public static Analytics.Businesses.LocalShareTracking LocalShare
    {
        get;
    }

    public static Analytics.Businesses.InMeetingTracking InMeeting
    {
        get;
    }

    public static Analytics.Businesses.UpgradeTracking Upgrade
    {
        get;
    }

    public static Analytics.Businesses.HardwareDataTracking HardwareDataTracking
    {
        get;
    }

    /// <summary>
    /// Runs once, before the first access to any static member of DataTracking, so every tracker
    /// property is set before it can be read. Because the handler is attached here and never
    /// detached, controller connection changes that happen before that first access are not
    /// reported.
    /// </summary>
    static DataTracking()
    {
        SettingsTracking = new Analytics.Businesses.SettingsTracking();
        BreakoutRoom = new Analytics.Businesses.BreakoutRoomTracking();
        PairingCode = new Analytics.Businesses.PairingCodeTracking();
        SelectRoom = new Analytics.Businesses.SelectRoomTracking();
        WaitingRoom = new Analytics.Businesses.WaitingRoomTracking();
        HomeView = new Analytics.Businesses.HomeViewTracking();
        RoomHostStatus = new Analytics.Businesses.RoomHostStatusTracking();
        WebinarAttendee = new Analytics.Businesses.WebinarAttendeeTracking();
        Toolbar = new Analytics.Businesses.ToolbarTracking();
        AssignModeratorTracking = new Analytics.Businesses.AssignModeratorTracking();
        ThumbnailTracking = new Analytics.Businesses.ThumbnailTracking();
        InviteTracking = new Analytics.Businesses.InviteTracking();
        LocalShare = new Analytics.Businesses.LocalShareTracking();
        InMeeting = new Analytics.Businesses.InMeetingTracking();
        Upgrade = new Analytics.Businesses.UpgradeTracking();
        HardwareDataTracking = new Analytics.Businesses.HardwareDataTracking();
        // Assumes a connected start, so a first event reporting connected is ignored and only a
        // first disconnect is sent.
        _currentConnectedWithController = true;
        CommonServiceCenter.ApplicationService.Controller.OnPartnerConnectStatusUpdated += new IApplicationController.OnPartnerConnectStatusUpdatedDelegate(Controller_OnPartnerConnectStatusUpdated);
    }

    internal static void Track(string eventName)
    {
        BootstraplService.DataTrackingService.Track(eventName);
    }

    internal static void Track(string eventName, System.Collections.Concurrent.ConcurrentDictionary<string, object> properties)
    {
        BootstraplService.DataTrackingService.Track(eventName, properties);
    }

    /// <summary>
    /// Wraps the single pair in a fresh dictionary. TryAdd cannot fail on an empty dictionary, but
    /// a null key would throw ArgumentNullException.
    /// </summary>
    internal static void Track(string eventName, string key, object value)
    {
        System.Collections.Concurrent.ConcurrentDictionary<string, object> concurrentDictionary = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
        concurrentDictionary.TryAdd(key, value);
        BootstraplService.DataTrackingService.Track(eventName, concurrentDictionary);
    }

    internal static void Screen(string name)
    {
        BootstraplService.DataTrackingService.Screen(name);
    }

    internal static void ScreenWithProperties(string name, System.Collections.Concurrent.ConcurrentDictionary<string, object> properties)
    {
        BootstraplService.DataTrackingService.ScreenWithProperties(name, properties);
    }

    /// <summary>
    /// Holds the last controller connection state seen by the handler; it starts true and is
    /// changed only there.
    /// </summary>
    private static bool _currentConnectedWithController;

    private static void Controller_OnPartnerConnectStatusUpdated(bool connected)
    {
        bool networkStatus = CommonServiceCenter.ApplicationService.GetNetworkStatus();
        Log.Instance.Info($"Enter! _currentConnectedWithController={_currentConnectedWithController},sink status={connected}, IsNetworkAvailable={networkStatus}");
        // Repeated reports of the same state are dropped, so each lost or recovered event marks a
        // real transition.
        if (_currentConnectedWithController == connected)
        {
            Log.Instance.Info($"Return! ConnectedWithController status is the same={_currentConnectedWithController}, IsNetworkAvailable={networkStatus}");
            return;
        }
        _currentConnectedWithController = connected;
        if (!_currentConnectedWithController)
        {
            System.Collections.Concurrent.ConcurrentDictionary<string, object> concurrentDictionary = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
            // Network status is read when the event arrives: with the network up, the loss is
            // reported as disconnection, otherwise as lost network. For example, going from
            // connected to disconnected while GetNetworkStatus returns false sends "lost network".
            if (networkStatus)
            {
                concurrentDictionary.AddValue("reason", "disconnection");
            }
            else
            {
                concurrentDictionary.AddValue("reason", "lost network");
            }
            // These calls go straight to the service rather than through Track, with the same
            // effect as the helpers above.
            BootstraplService.DataTrackingService.Track("BELDAVO_RoomsHost_ConnectionLost", concurrentDictionary);
        }
        else
        {
            BootstraplService.DataTrackingService.Track("BELDAVO_RoomsHost_ConnectionRecover");
        }
    }
}

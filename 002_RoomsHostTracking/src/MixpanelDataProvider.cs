/*
 * Holds the identity and super properties used to stamp tracking events, and supplies device, OS,
 * audio, update-policy and monitor data for analytics. The static constructor starts a thread-pool
 * task that loads device and OS info once per process. Until that task finishes,
 * GetDeviceAndOsProperties and getFirmwareOrOsVersion return null. The first call after the load
 * caches its result. Reset clears identity and super properties and issues a new anonymous id.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using RoomsHost.Common;
using static RoomsHost.Common.Services.CommonServiceCenter;
using RoomsHost.Extension;
using RoomsHost.Tracking.InfoHelper;
using Logger = RoomsHost.Utils.Logger;
using Ixvalin;

namespace RoomsHost.Tracking;

public class MixpanelDataProvider : IAnalyticsDataProvider
{
    public string DistinctId { get; private set; }
    public string AnonymousId { get; private set; }
    public string AccountId { get; private set; }
    public string UserId { get; private set; }

    public string UserName { get; private set; }
    public string UserEmail { get; private set; }
    
    /// <summary>
    /// Shared by all instances; written by the background load and read by the getters without
    /// locking.
    /// </summary>
    private static DeviceInfoProvider DeviceInfo;
    private static OSInfoProvider OSInfo;
    private static ConcurrentDictionary<string, object> _deviceProperties;

    private string _osVersion;
    public ConcurrentDictionary<string, object> SuperProperties { get; set; } = new ConcurrentDictionary<string, object>();

    static MixpanelDataProvider()
    {
        // The returned task is not awaited, so type initialization does not wait for the load. A
        // failure inside it is logged within the task.
        LoadDeviceAndOsInfo();
    }

    public MixpanelDataProvider()
    {
        // Each instance starts with its own random anonymous id.
        AnonymousId = Guid.NewGuid().ToString();
        Logger.Log.Instance.Info($"MixpanelBasicData created with AnonymousId: {AnonymousId}");
    }

    public void AddOrUpdateSuperProperty(string key, object value)
    {
        if (string.IsNullOrEmpty(key))
        {
            Logger.Log.Instance.Warn($"AddSuperProperty failed! key:{key}, value:{value}");
            return;
        }

        SuperProperties.AddValue(key, value);
    }

    public void RemoveSuperProperty(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            Logger.Log.Instance.Warn($"RemoveSuperProperty failed! key:{key}");
            return;
        }

        SuperProperties.TryRemove(key, out var _);
        Logger.Log.Instance.Info($"RemoveSuperProperty: {key}");
    }

    public static ConcurrentDictionary<string, object> GetDeviceAndOsProperties()
    {
        // Built only once both providers report initialized. Until then each call returns null and
        // retries on the next call, and after that the same cached dictionary is returned.
        if (_deviceProperties == null && DeviceInfo != null && DeviceInfo.IsInitialized && OSInfo != null && OSInfo.IsInitialized)
        {
            _deviceProperties = new ConcurrentDictionary<string, object>();
            _deviceProperties.AddRange(DeviceInfo.GetBaseProperties());
            _deviceProperties.AddRange(OSInfo.GetBaseProperties());
            Logger.Log.Instance.Info($"GetDeviceAndOsProperties called, initializing device properties.");
        }
        return _deviceProperties;
    }

    public void SetDistinctId(string distinctId)
    {
        // The same id serves as both distinct id and user id, so AttachMixpanelBaseData adds
        // $user_id whenever it is non-empty.
        DistinctId = distinctId;
        UserId = distinctId;
        Logger.Log.Instance.Info($"MixpanelBasicData set DistinctId: {DistinctId}, UserId:{UserId}");
    }
    
    public void Reset()
    {
        SuperProperties.Clear();
        // Reset gives a fresh anonymous id, just as the constructor does.
        AnonymousId = Guid.NewGuid().ToString();
        DistinctId = null;
        AccountId = null;
        UserId = null;
        UserName = null;
        UserEmail = null;
        Logger.Log.Instance.Info($"MixpanelBasicData reset with new AnonymousId: {AnonymousId}");
    }
    
    private static async Task LoadDeviceAndOsInfo()
    {
        await Task.Run(() => {
            try
            {
                DeviceInfo = new DeviceInfoProvider();
                OSInfo = new OSInfoProvider();
                DeviceInfo.Init();
                OSInfo.Init();
                Logger.Log.Instance.Info($"LoadDeviceAndOsInfo success, DeviceInfo: {DeviceInfo}, OSInfo: {OSInfo}");
            }
            catch (Exception e)
            {
                Logger.Log.Instance.Error($"LoadDeviceAndOsInfo failed! Exception: {e}");
            }
        });
    }
    
    public string getFirmwareOrOsVersion()
    {
        // Cached per instance on the first call after OS info is ready; before that, null is
        // returned.
        if (_osVersion == null && OSInfo != null && OSInfo.IsInitialized)
        {
            _osVersion = OSInfo.OSFullVersion;
        }
        return _osVersion;
    }

    public string getAudioInputConnectionType()
    {
        return ApplicationService.MircophoneConnectionType;
    }

    public string getAudioOutputConnectionType()
    {
        return ApplicationService.SpeakersConnectionType;
    }
    
    public bool getEnableAutoSystemUpdate()
    {
        try
        {
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate\AU"))
            {
                // Auto-update counts as enabled unless the policy key exists and NoAutoUpdate is
                // the integer 1. A missing key, a missing value or a non-int value all count as
                // enabled.
                return key == null || (key.GetValue("NoAutoUpdate") as int? != 1);
            }
        }
        catch (Exception e)
        {
            Logger.Log.Instance.Error($"getEnableAutoSystemUpdate failed! Exception: {e}");
            // On a registry error, such as denied access, the method also reports enabled.
            return true;
        }
    }

    /// <summary>
    /// Explicit interface implementation, so it is callable only through IAnalyticsDataProvider.
    /// </summary>
    List<MonitorInfo> IAnalyticsDataProvider.getMonitorInfo()
    {
        if (IOC.WindowManager == null)
        {
            // Returns an empty list when no window manager is registered.
            return new List<MonitorInfo>();
        }

        Logger.Log.Instance.Info($"Start");
        
        var monitorInfos = new List<MonitorInfo>();
        foreach (var monitor in IOC.WindowManager.RoomsMonitors)
        {
            // Resolution is written as width x height, for example 1920x1080.
            var monitorInfo = new MonitorInfo()
            {
                name = monitor.MonitorName,
                resolution = $"{monitor.Width}x{monitor.Height}"
            };
            monitorInfos.Add(monitorInfo);
        }
        
        Logger.Log.Instance.Info($"End, monitorInfos count:{monitorInfos.Count}");
        return monitorInfos;
    }
}

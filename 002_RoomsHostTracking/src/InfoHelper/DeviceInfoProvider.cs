using RoomsHost.Extension;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Concurrent;
using System.Management;

namespace RoomsHost.Tracking.InfoHelper
{
    /// <summary>
    /// 提供设备相关信息的类
    /// </summary>
    public class DeviceInfoProvider
    {
        private const string WMI_SEARCH_KEY = "SELECT Manufacturer, Model FROM Win32_ComputerSystem";

        /// <summary>
        /// These stay "Unknown" until Init, and a null WMI property falls back to the same text.
        /// </summary>
        public string Manufacturer = "Unknown";
        public string Model = "Unknown";

        private ConcurrentDictionary<string, object> _baseProperties;

        public bool IsInitialized { get; private set; } = false;

        public ConcurrentDictionary<string, object> GetBaseProperties()
        {
            // Built once from the current values; a later Init does not change it, so Init must
            // run first.
            if (_baseProperties == null)
            {
                _baseProperties = new ConcurrentDictionary<string, object>();
                _baseProperties.AddValue("$manufacturer", Manufacturer);
                _baseProperties.AddValue("$model", Model);
            }
            return _baseProperties;
        }

        /// <summary>
        /// 通过WMI查询设备详情; a failed query is logged and leaves IsInitialized false.
        /// </summary>
        public void Init()
        {
            try
            {
                using var searcher = new ManagementObjectSearcher(WMI_SEARCH_KEY);
                // If the query returns several rows, the last one wins.
                foreach (ManagementObject queryObj in searcher.Get())
                {
                    Manufacturer = queryObj["Manufacturer"]?.ToString() ?? "Unknown";
                    Model = queryObj["Model"]?.ToString() ?? "Unknown";
                    // Set only when the query returns at least one row.
                    IsInitialized = true;
                }
            }
            catch (Exception ex)
            {
                Log.Instance.Error($"TrackingDeviceInfo:{ex}");
            }
        }
    }
}

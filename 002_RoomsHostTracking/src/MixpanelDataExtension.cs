/*
 * Fills an event's property dictionary with the standard Mixpanel fields taken from a
 * MixpanelDataProvider. These cover identity, a UTC timestamp, a fresh insert id, the library name
 * and the host app version. The provider's super properties and the shared device and OS
 * properties follow them.
 */
using static RoomsHost.Common.Services.CommonServiceCenter;
using RoomsHost.Extension;
using System;
using System.Collections.Concurrent;

namespace RoomsHost.Tracking
{
    /// <summary>
    /// MixpanelData扩展方法
    /// </summary>
    public static class MixpanelDataExtension
    {
        /// <summary>
        /// 附加测量属性和配置
        /// </summary>
        /// <param name="traits">特征</param>
        /// <param name="mixpanelBasicData">Mixpanel基础数据</param>
        /// <returns>测量属性</returns>
        public static ConcurrentDictionary<string, object> AttachMixpanelBaseData(this ConcurrentDictionary<string, object> traits, MixpanelDataProvider mixpanelBasicData)
        {
            if (traits == null)
            {
                // A null dictionary is replaced with a new one, so callers always get a dictionary
                // back.
                traits = new ConcurrentDictionary<string, object>();
            }
            
            // Without a provider, the dictionary is returned without any fields added.
            if (mixpanelBasicData == null)
            {
                return traits;
            }

            // Add user properties if available
            if (!string.IsNullOrEmpty(mixpanelBasicData.UserId))
            {
                traits.AddValue("$user_id", mixpanelBasicData.UserId);
            }

            traits.AddValue("distinct_id", mixpanelBasicData.DistinctId);
            traits.AddValue("time", DateTime.UtcNow);
            // A new GUID per call gives each event its own insert id.
            traits.AddValue("$insert_id", Guid.NewGuid().ToString());
            traits.AddValue("mp_lib", "BELDAVO Rooms Host Windows");
            traits.AddValue("$app_version_string", ApplicationService.GetHostAppVersion());
            
            traits.AddRange(mixpanelBasicData.SuperProperties);
            // This returns null until the background device and OS load has finished.
            traits.AddRange(MixpanelDataProvider.GetDeviceAndOsProperties());
            
            return traits;
        }
    }
}

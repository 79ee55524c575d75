namespace RoomsHost.Utils
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Process-wide holder for session, settings and per-key cache state, reached through Instance;
    /// its members take no locks.
    /// </summary>
    public class CacheHelper
    {
        /// <summary>
        /// Created once when the class is first used, and the private constructor keeps it the only
        /// instance.
        /// </summary>
        public static CacheHelper Instance { get; } = new CacheHelper();

        /// <summary>
        /// enable aec dump label.
        /// </summary>
        public bool IsEnableAecDump { get; set; }

        /// <summary>
        /// aec dump enable time.
        /// </summary>
        public DateTime EnableAecDumpDateTime { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// aec dump duration in minutes.
        /// </summary>
        public Int32 AecDumpDurationMinutes { get; set; } = 24 * 60;

        /// <summary>
        /// A boolean value indicating whether the system is exiting or not.
        /// </summary>
        public bool IsSystemExiting { get; set; } = false;

        /// <summary>
        /// A boolean value indicating whether the query end session has been triggered or not.
        /// </summary>
        public bool IsGotQueryEndSession { get; set; } = false;

        /// <summary>
        /// Retrieves the reasons for session end.
        /// </summary>
        public string SessionEndReasons { get; set; } = "Unknow";

        /// <summary>
        /// A String For Room URL For DS Only.
        /// </summary>
        public string DigitalSignageOnlyRoomsUrl;

        /// <summary>
        /// Network Status.
        /// </summary>
        public bool? NetWorkStatus;

        /// <summary>
        /// Enable switch between low-power GPU and dedicated GPU for this builds on Win64/D3D platform.
        /// Unity MeetingRoom App would be treated as a high performance application when this value is set to true.
        /// </summary>
        public bool PreferSpecificGPU { get; set; }

        /// <summary>
        /// Auto adjust resolution status.
        /// </summary>
        public bool IsEnableAutoAdjustResolution { get; set; } = false;

        /// <summary>
        /// Auto check feedback switch status.
        /// </summary>
        public bool HasCheckAutoFeedbackSwitch { get; set; } = false;

        /// <summary>
        /// QR Code url.
        /// </summary>
        public string QrCodeUrl { get; set; } = string.Empty;

        /// <summary>
        /// Maps each key to its entry; GetCacheByKey adds entries and nothing in this class removes
        /// them.
        /// </summary>
        private Dictionary<string, CacheEntity> _cacheByDeviceId = new Dictionary<string, CacheEntity>();

        private CacheHelper()
        {
            // Gives the fields the same starting values that a later reset would give them.
            this.ResetUserCache();
        }

        /// <summary>
        /// Reset all cache.
        /// </summary>
        public void ResetUserCache()
        {
            // A fixed placeholder rather than null, so readers of this field never meet a null
            // right after a reset.
            this.DigitalSignageOnlyRoomsUrl = "Ds-Only-lastUrl";
            // Null means the network state is not yet known; true and false are real readings.
            this.NetWorkStatus = null;
            this.QrCodeUrl = string.Empty;
        }

        /// <summary>
        /// Get cache by key.
        /// </summary>
        public CacheEntity GetCacheByKey(string key)
        {
            // Lookups never fail on an unknown key: the first request for a key creates and stores
            // an empty entry.
            if (!this._cacheByDeviceId.ContainsKey(key))
            {
                this._cacheByDeviceId.Add(key, new CacheEntity());
            }

            // Each later call with the same key returns that same entry object, so changes made by
            // callers are kept.
            return this._cacheByDeviceId[key];
        }
    }
}

/*
 * Keeps a cache of remote feature flags for the rooms host: thirteen on/off flags, each held in a
 * RoomsFeatureFlagEntity, plus two JSON-valued configs for emoji animation and nearby ultrasonic.
 * Every cached value is read from the controller, either in bulk through UpdateFeatureFlags or one
 * key at a time when the controller raises OnFeatureToggleChanged, which is subscribed in OnInit
 * and removed in OnClean. The public properties only read the cache, so they show the controller's
 * values as of the last refresh. Before any refresh, the two configs hold their Default instances.
 */
using System;
using System.Collections.Generic;
using RoomsHost.Common.Models;
using RoomsHost.Service.Base;
using RoomsHost.UIController;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using Ixvalin.Controllers;

namespace RoomsHost.Common.Services
{
    public class RoomsFeatureFlagService : ServiceBase<UIRoomsFeatureFlagController>
    {
        public event EventHandler<LogTransInfo> OnNearbyUltrasonicConfigValueUpdated;
        
        public override string KeyWord => $"[FFS]{TypeName}<{HashCode}>";

        /// <summary>
        /// Each member's name is the exact string key sent to the controller, so renaming a member
        /// changes which remote flag it reads.
        /// </summary>
        private enum FeatureFlagKey
        {
            wireless_casting_airplay,
            video_refresh_look_feel,
            remove_homepage_taptostart,
            next_gen_emoji,
            airplay_beta_label,
            airplay_4k_screenshare,
            black_screen_mode,
            reuse_texture,
            service_reconnecting_notification,
            audio_state_improvement,
            emoji_burst_animation,
            multiple_upcoming_meetings,
            partition_health
        }

        /// <summary>
        /// These keys carry JSON strings rather than booleans, and no name here also appears in
        /// FeatureFlagKey, so a changed key reaches at most one update path.
        /// </summary>
        private enum FeatureFlagJsonKey
        {
            emoji_animation,
            nearby_ultrasonic
        }

        /// <summary>
        /// Reverse lookup from the controller's key string to the enum member, used to filter
        /// incoming change notifications.
        /// </summary>
        private readonly Dictionary<string, FeatureFlagKey> featureFlagKeyDictionary = new();

        private readonly Dictionary<FeatureFlagKey, RoomsFeatureFlagEntity>
            featureFlagValueDictionary = new();

        /// <summary>
        /// Each property indexes a dictionary that the constructor fills for every enum member, so
        /// these lookups cannot miss.
        /// </summary>
        public RoomsFeatureFlagEntity IsEnableVideoRefreshLookFeel =>
            featureFlagValueDictionary[FeatureFlagKey.video_refresh_look_feel];

        public RoomsFeatureFlagEntity IsEnableWirelessCastingAirplay =>
            featureFlagValueDictionary[FeatureFlagKey.wireless_casting_airplay];

        public RoomsFeatureFlagEntity IsRemoveHomepageTapToStart =>
            featureFlagValueDictionary[FeatureFlagKey.remove_homepage_taptostart];

        public RoomsFeatureFlagEntity IsSupportNextGenEmoji =>
            featureFlagValueDictionary[FeatureFlagKey.next_gen_emoji];
        
        public RoomsFeatureFlagEntity IsShowAirplayBetaLabel =>
            featureFlagValueDictionary[FeatureFlagKey.airplay_beta_label];

        public RoomsFeatureFlagEntity IsEnableAirplay4KScreenShare =>
            featureFlagValueDictionary[FeatureFlagKey.airplay_4k_screenshare];

        public RoomsFeatureFlagEntity IsEnableBlackScreenMode =>
            featureFlagValueDictionary[FeatureFlagKey.black_screen_mode];

        public RoomsFeatureFlagEntity IsEnableReuseTexture =>
            featureFlagValueDictionary[FeatureFlagKey.reuse_texture];

        public RoomsFeatureFlagEntity IsEnableServiceReconnectingNotification =>
            featureFlagValueDictionary[FeatureFlagKey.service_reconnecting_notification];

        public RoomsFeatureFlagEntity IsEnablePartitionHealth =>
            featureFlagValueDictionary[FeatureFlagKey.partition_health];
        
        public RoomsFeatureFlagEntity IsEnableAudioStateImprovement =>
            featureFlagValueDictionary[FeatureFlagKey.audio_state_improvement];
        
        public RoomsFeatureFlagEntity IsSupportEmojiBurstAnimation =>
            featureFlagValueDictionary[FeatureFlagKey.emoji_burst_animation];

        public RoomsFeatureFlagEntity IsSupportMultipleUpcomingMeetings =>
            featureFlagValueDictionary[FeatureFlagKey.multiple_upcoming_meetings];
        
        /// <summary>
        /// Replaced by UpdateEmojiAnimation with either a non-empty parsed config or Default, so it
        /// is never set to null.
        /// </summary>
        public EmojiAnimationEntity EmojiAnimationConfig { get; private set; } = EmojiAnimationEntity.Default;
        
        /// <summary>
        /// Replaced by UpdateNearbyUltrasonic with the parsed config, or with Default when parsing
        /// yields null.
        /// </summary>
        public NearbyUltrasonicEntity NearbyUltrasonicConfig { get; private set; } = NearbyUltrasonicEntity.Default;

        public RoomsFeatureFlagService()
        {
            // The enum name serves as both the lookup string and the entity's key; for example,
            // "reuse_texture" maps to FeatureFlagKey.reuse_texture. Enum names are unique, so Add
            // cannot hit a duplicate.
            foreach (FeatureFlagKey item in Enum.GetValues(typeof(FeatureFlagKey)))
            {
                var key = item.ToString();
                featureFlagKeyDictionary.Add(key, item);
                var value = new RoomsFeatureFlagEntity(key);
                featureFlagValueDictionary.Add(item, value);
            }

            // With the current enum, this logs a count of 13.
            LogInfo($"featureFlagKeyValueDictionary.Count={featureFlagValueDictionary.Count}");
        }

        protected override void OnInit(LogTransInfo logTransInfo)
        {
            // Change notifications are handled only between OnInit and OnClean.
            Controller.OnFeatureToggleChanged += OnFeatureToggleChanged;
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            Controller.OnFeatureToggleChanged -= OnFeatureToggleChanged;
        }

        /// <summary>
        /// Handles one changed key. A JSON key re-parses its config, an on/off key re-queries the
        /// controller, and any other key is ignored.
        /// </summary>
        private void OnFeatureToggleChanged(string key)
        {
            LogTransInfo logTransInfo = new LogTransInfo();

            // string.Equals is ordinal and case-sensitive, so the key must match the enum name
            // exactly.
            if (FeatureFlagJsonKey.emoji_animation.ToString().Equals(key))
            {
                LogInfo("Start,Key="+key, logTransInfo);
                UpdateEmojiAnimation(logTransInfo);
                LogInfo("End", logTransInfo);
            }
            else if (FeatureFlagJsonKey.nearby_ultrasonic.ToString().Equals(key))
            {
                LogInfo("Start,Key="+key, logTransInfo);
                UpdateNearbyUltrasonic(logTransInfo);
                // Raised after the config has been replaced, so handlers read the new
                // NearbyUltrasonicConfig. UpdateFeatureFlags does not raise this event.
                OnNearbyUltrasonicConfigValueUpdated?.Invoke(this, logTransInfo);
                LogInfo("End", logTransInfo);
            }

            // This is not an else branch, but because the two enums share no names, no key can
            // match both groups.
            if (featureFlagKeyDictionary.ContainsKey(key))
            {
                LogInfo("Start,Key="+key, logTransInfo);
                var featureFlagKey = featureFlagKeyDictionary[key];
                UpdateFeatureToggleValue(logTransInfo, featureFlagKey);
                LogInfo("End", logTransInfo);
            }
        }

        /// <summary>
        /// The flags listed here are sent to the controller with a default of true; every other key
        /// gets false unless the caller passes defaultValue as true.
        /// </summary>
        private static bool IsGaDefaultFeatureFlag(FeatureFlagKey featureFlagKey)
        {
            // GA feature and default true.
            switch (featureFlagKey)
            {
                case FeatureFlagKey.reuse_texture:
                case FeatureFlagKey.airplay_beta_label:
                case FeatureFlagKey.next_gen_emoji:
                case FeatureFlagKey.wireless_casting_airplay:
                    return true;
            }

            return false;
        }

        private void UpdateFeatureToggleValue(LogTransInfo logTransInfo, FeatureFlagKey featureFlagKey,
            bool defaultValue = false)
        {
            LogTransInfo logTransInfo1 = new LogTransInfo(logTransInfo);

            // Because of the OR, a flag from the GA list keeps a default of true even when
            // defaultValue is false.
            var newValue = Controller.isFeatureEnabledWithDefault(featureFlagKey.ToString(),
                IsGaDefaultFeatureFlag(featureFlagKey) || defaultValue);
            LogInfo($"Start,FeatureFlagKey={featureFlagKey},newValue={newValue}", logTransInfo1);

            var featureFlagValue = featureFlagValueDictionary[featureFlagKey];
            var oldValue = featureFlagValue.Value;
            // oldValue is captured before the update so the log can show old=>new. That line is
            // written only when SetValue returns true.
            if (featureFlagValue.SetValue(logTransInfo1, newValue))
            {
                LogInfo($"End,{featureFlagKey},{oldValue}=>{featureFlagValue.Value}", logTransInfo1);
            }
        }

        /// <summary>
        /// Full refresh: every on/off flag first, then both JSON configs, all under one child log
        /// context. Unlike the per-key path, it raises no event.
        /// </summary>
        public void UpdateFeatureFlags(LogTransInfo logTransInfo)
        {
            LogTransInfo logTransInfo1 = new LogTransInfo(logTransInfo);
            LogInfo("Start", logTransInfo1);

            foreach (var featureFlagKey in featureFlagValueDictionary.Keys)
            {
                UpdateFeatureToggleValue(logTransInfo1, featureFlagKey);
            }
            
            UpdateEmojiAnimation(logTransInfo1);
            
            UpdateNearbyUltrasonic(logTransInfo1);
            
            LogInfo("End", logTransInfo1);
        }

        private void UpdateEmojiAnimation(LogTransInfo logTransInfo)
        {
            var jsonString = Controller.getFeatureFlagJson(FeatureFlagJsonKey.emoji_animation.ToString());

            var newConfig = EmojiAnimationEntity.FromJsonString(jsonString);

            // This pattern matches both a null result and a parsed config whose IsEmpty is true;
            // either case falls back to Default.
            if (newConfig is not {IsEmpty: false})
            {
                EmojiAnimationConfig = EmojiAnimationEntity.Default;
                LogInfo($"jsonString is invalid,use default config,jsonString={jsonString},EmojiAnimationConfig={EmojiAnimationConfig}",
                    logTransInfo);
                return;
            }

            EmojiAnimationConfig = newConfig;
            LogInfo($"jsonString={jsonString},EmojiAnimationConfig={EmojiAnimationConfig}", logTransInfo);
        }
        
        private void UpdateNearbyUltrasonic(LogTransInfo logTransInfo)
        {
            var jsonString = Controller.getFeatureFlagJson(FeatureFlagJsonKey.nearby_ultrasonic.ToString());

           var newConfig = NearbyUltrasonicEntity.FromJsonString(jsonString);

            // Unlike the emoji path, only null triggers the fallback here, so a parsed config is
            // kept as long as it is non-null.
            if (newConfig == null)
            {
                NearbyUltrasonicConfig = NearbyUltrasonicEntity.Default;
                LogInfo($"jsonString is invalid,use default config,jsonString={jsonString}",
                    logTransInfo);
                return;
            }

            NearbyUltrasonicConfig = newConfig;
            LogInfo( $"jsonString={jsonString},NearbyUltrasonicConfig={NearbyUltrasonicConfig}", logTransInfo);
        }
    }
}

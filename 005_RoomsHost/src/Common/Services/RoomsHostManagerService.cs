/*
 * Exposes process-wide rooms host settings through static members backed by one IRoomsHostManager,
 * which the static constructor creates. The same constructor fixes the documents-folder paths for
 * the debug, settings and local feature files. The class also keeps a last debug meeting ID in the
 * debug config file: SaveDebugConfig writes it, LoadDebugConfig reads and validates it, and
 * IsEnvConfigChanged reports only whether that file exists.
 */
using System;
using System.IO;
using DranoNex;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Services
{
    public static class RoomsHostManagerService
    {
        #region endpoint debugging

        private static IRoomsHostManager _roomsHostManager;
        public const string RoomsDebugConfigFileName = "rooms_debug_config.json";
        public const string MixpanelTestToken = "YOUR_MIXPANEL_TEST_TOKEN";
        public const string MixpanelProductionToken = "YOUR_MIXPANEL_PRODUCTION_TOKEN";
        public static readonly string DocumentsPath;
        public static readonly string RoomsDebugConfigPath;
        public static readonly string RoomsSettingPath;
        public static readonly string LocalFeaturePath;

        /// <summary>
        /// Runs once, before the first use of any static member, so every path depends on what
        /// getDocumentsPath returns at that moment. If this constructor throws, the type cannot be
        /// used for the rest of the process.
        /// </summary>
        static RoomsHostManagerService()
        {
            _roomsHostManager = IRoomsHostManager.createInstance();
            DocumentsPath = _roomsHostManager.getDocumentsPath();
            RoomsDebugConfigPath = Path.Combine(DocumentsPath, RoomsDebugConfigFileName);
            RoomsSettingPath = Path.Combine(DocumentsPath, "roomsSetting.json");
            LocalFeaturePath = Path.Combine(DocumentsPath, "local_feature.json");
        }

        public static bool IsProduction => _roomsHostManager.isProduction();
        
        public static bool IsEnableAutoAdjustResolution
        {
            get => _roomsHostManager.getIsEnableAutoAdjustResolution();
            set => _roomsHostManager.setIsEnableAutoAdjustResolution(value);
        }

        public static bool Init(bool isEnvChanged)
        {
            return _roomsHostManager.init(isEnvChanged);
        }

        /// <summary>
        /// Returns true as soon as the file exists, even when it is empty. A file blanked by
        /// LoadDebugConfig, or written by SaveDebugConfig with its default argument, still counts
        /// as changed.
        /// </summary>
        public static bool IsEnvConfigChanged
        {
            get
            {
                var isEnvConfigChanged = File.Exists(RoomsDebugConfigPath);
                Log.Instance.Info($"isEnvConfigChanged={isEnvConfigChanged}");
                return isEnvConfigChanged;
            }
        }

        /// <summary>
        /// Write failures are logged and swallowed. Calling with the default empty argument still
        /// creates the file, which makes IsEnvConfigChanged return true.
        /// </summary>
        public static void SaveDebugConfig(string lastDebugJoinMeetingId = "")
        {
            Log.Instance.Info("Start,lastDebugJoinMeetingId=" + lastDebugJoinMeetingId);

            try
            {
                File.WriteAllText(RoomsDebugConfigPath, lastDebugJoinMeetingId);
            }
            catch (Exception e)
            {
                Log.Instance.Info(e.Message);
            }

            Log.Instance.Info("End");
        }

        public static string LoadDebugConfig()
        {
            Log.Instance.Info("Start");
            var lastDebugJoinMeetingId = string.Empty;
            try
            {
                if (File.Exists(RoomsDebugConfigPath))
                {
                    lastDebugJoinMeetingId = File.ReadAllText(RoomsDebugConfigPath);
                    // A value of ten or more characters, or one holding anything other than
                    // English letters and digits, is wiped. For example, "abc123" is returned as
                    // read, while "abc12345678" (11 characters) blanks the file and returns an
                    // empty string.
                    if (lastDebugJoinMeetingId.Length >= 10 ||
                        !StringHelper.IsEnglishLettersAndNumbers(lastDebugJoinMeetingId))
                    {
                        File.WriteAllText(RoomsDebugConfigPath, String.Empty);
                        lastDebugJoinMeetingId = string.Empty;
                    }
                }
            }
            catch (Exception e)
            {
                // If ReadAllText fails, the result stays empty. If the blanking write fails, the
                // text already read is returned without being cleared.
                Log.Instance.Info(e.Message);
            }

            Log.Instance.Info("End,lastDebugJoinMeetingId=" + lastDebugJoinMeetingId);
            return lastDebugJoinMeetingId;
        }

        #endregion
    }
}

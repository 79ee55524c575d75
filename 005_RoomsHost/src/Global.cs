/*
 * Holds process-wide static settings: fixed build flags, a debug check, and two timing values. The
 * timing properties and the test-mode flag have private setters, so only EnterAutoTestMode changes
 * them.
 */
using System;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Common.Helpers;
using System.Runtime.Versioning;
using RoomsHost.Common.Services;



namespace RoomsHost
{
    public class Global
    {
        public static string BaseDirectory => AppDomain.CurrentDomain.BaseDirectory;
        public static bool IsSupportTouchMode => false;
        public static bool IsSensitiveLogEnabled => CommonServiceCenter.ApplicationService.IsSensitiveLogEnabled;
        public static string CurrentWebview2Verison = "unset";

        /// <summary>
        /// &amp;&amp; binds before ||, so this reads as IsDebugMode or (not release and debugger
        /// attached). IsReleaseMode is fixed at true, so only the command-line debugMode flag can
        /// make it true.
        /// </summary>
        public static bool DebugAttached => OSApplicationEventLogHelper.IsDebugMode || !IsReleaseMode && DebugerHelper.IsAttached;
        public static bool IsAutoTestMode { get; private set; } = false;
        public static int SignOutAutoHideInterval { get; private set; } = 3000;
        public static int BulletEmojiDurationMilliseconds { get; private set; } = 4000;
        // The below value are used for production build.
        public static bool IsProductionBuild => true;
        public static bool IsReleaseMode => true;
        
        /// <summary>
        /// Turns on test mode and raises the two timings, 3000 to 10000 and 4000 to 14000. Both log
        /// lines share one copy of the caller's LogTransInfo.
        /// </summary>
        public static void EnterAutoTestMode(LogTransInfo logTransInfo)
        {
            LogTransInfo logTransInfoTmp = new LogTransInfo(logTransInfo);
            
            Log.Instance.Info("Start", logTransInfoTmp);
            IsAutoTestMode = true;
            SignOutAutoHideInterval = 10000;
            BulletEmojiDurationMilliseconds = 14000;
            Log.Instance.Info("End", logTransInfoTmp);
        }
    }
}

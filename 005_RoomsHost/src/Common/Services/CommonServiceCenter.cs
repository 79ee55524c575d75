/*
 * Holds one shared instance of each common service as a static get-only property and starts or
 * stops them all together. Init runs TaskScheduleService first and VoiceInputService last. Clean
 * stops the last four started in reverse order, then the first six in the same order Init used.
 * Adding a service means adding a property and placing its call in both lists.
 */
using Ixvalin.Windows;
using RoomsHost.Common.UIControllers;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Services
{
    public static class CommonServiceCenter
    {
        #region Service

        /// <summary>
        /// Instances are built by the static initializer when the class is first used, before Init
        /// runs; Init and Clean never replace them.
        /// </summary>
        public static MicrosoftSystemService MicrosoftSystemService { get; } = new MicrosoftSystemService();

        public static RoomsFeatureFlagService RoomsFeatureFlagService { get; } = new RoomsFeatureFlagService();

        public static ApplicationService ApplicationService { get; } = new ApplicationService();

        public static TaskScheduleService TaskScheduleService { get; } = new TaskScheduleService();

        public static RoomsStateService RoomsStateService { get; } = new RoomsStateService();

        public static IxvalinDebugSettingService IxvalinDebugSettingService { get; } = new IxvalinDebugSettingService();

        public static FeatureCompatibleService FeatureCompatibleService { get; } = new FeatureCompatibleService();

        public static KibanaReportService KibanaReportService { get; } = new KibanaReportService();

        public static SpringThemeService SpringThemeService { get; } = new SpringThemeService();

        public static VoiceInputService VoiceInputService { get; } = new VoiceInputService();

        #endregion

        /// <summary>
        /// Start and End wrap the sequence, so a missing End in the log marks a service whose Init
        /// threw and stopped the rest.
        /// </summary>
        public static void Init()
        {
            Log.Instance.Info("Start");
            TaskScheduleService.Init();
            MicrosoftSystemService.Init();
            RoomsFeatureFlagService.Init();
            ApplicationService.Init();
            RoomsStateService.Init();
            IxvalinDebugSettingService.Init();
            FeatureCompatibleService.Init();
            KibanaReportService.Init();
            SpringThemeService.Init();
            VoiceInputService.Init();
            Log.Instance.Info("End");
        }

        public static void Clean()
        {
            Log.Instance.Info("Start");
            VoiceInputService.Clean();
            SpringThemeService.Clean();
            KibanaReportService.Clean();
            FeatureCompatibleService.Clean();
            TaskScheduleService.Clean();
            MicrosoftSystemService.Clean();
            RoomsFeatureFlagService.Clean();
            ApplicationService.Clean();
            RoomsStateService.Clean();
            IxvalinDebugSettingService.Clean();
            Log.Instance.Info("End");
        }
    }
}

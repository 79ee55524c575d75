/*
 * Creates three shared services when the type is first used and starts them in a fixed order.
 * CommonProviderUIService comes first because DataTrackingService hands it analytics providers
 * during its own init; Clean stops them in the same order.
 */
using RoomsHost.Common.Services;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Service
{
    static class BootstraplService
    {
        public static DataTrackingService DataTrackingService { get; } = new DataTrackingService();
        public static LocalizationService LocalizationService { get; } = new LocalizationService();
        public static CommonProviderUIService CommonProviderUIService { get; } = new CommonProviderUIService();

        public static void Init()
        {
            Log.Instance.Info("Start");
            CommonProviderUIService.Init();
            DataTrackingService.Init();
            LocalizationService.Init();
            Log.Instance.Info("End");
        }
        public static void Clean()
        {
            Log.Instance.Info("Start");
            CommonProviderUIService.Clean();
            DataTrackingService.Clean();
            LocalizationService.Clean();
            Log.Instance.Info("End");
        }
    }
}

/*
 * Hands analytics, analytics-data and upcoming-localization providers to the
 * UICommonProviderController from ServiceBase. Each setter refuses null with an error log and
 * returns without touching the controller. Otherwise it logs the provider's runtime type name
 * before and after forwarding it. Init and Clean do nothing here.
 */
using RoomsHost.Service.Base;
using RoomsHost.Common.UIControllers;
using RoomsHost.Utils.Logger;
using Ixvalin;


namespace RoomsHost.Common.Services
{
    public class CommonProviderUIService : ServiceBase<UICommonProviderController>
    {
        protected override void OnClean(LogTransInfo logTransInfo)
        {
        }
        protected override void OnInit(LogTransInfo logTransInfo)
        {
        }

        public void SetAnalyticsProvider(IAnalyticsProvider provider)
        {
            // On null the caller gets no exception, only the error log, and the controller is not
            // called.
            if (provider == null)
            {
                LogError("Analytics provider cannot be null.");
                return;
            }
            // GetType().Name logs the concrete class of the provider rather than the interface
            // type.
            LogInfo($"Setting analytics provider: {provider.GetType().Name}");
            Controller.setAnalyticsProvider(provider);
            LogInfo($"Analytics provider set successfully: {provider.GetType().Name}");
        }

        public void SetAnalyticsDataProvider(IAnalyticsDataProvider provider)
        {
            if (provider == null)
            {
                LogError("Analytics data provider cannot be null.");
                return;
            }
            LogInfo($"Setting analytics data provider: {provider.GetType().Name}");
            Controller.setAnalyticsDataProvider(provider);
            LogInfo($"Analytics data provider set successfully: {provider.GetType().Name}");
        }

        public void SetUpcomingProvider(IUpcomingLocalizationProvider provider)
        {
            if (provider == null)
            {
                LogError("Upcoming Localization Provider cannot be null.");
                return;
            }
            LogInfo($"Setting Upcoming Localization Provide: {provider.GetType().Name}");
            Controller.setUpcomingProvider(provider);
            LogInfo($"Upcoming Localization Provide set successfully: {provider.GetType().Name}");
        }
    }
}

/*
 * Declares a holder for shared providers. The upcoming localization and platform communication
 * providers have set and get pairs, while the analytics and analytics data providers can only be
 * set.
 */
namespace Ixvalin.Controllers;

public interface ICommonProviderController : IModel
{
    void initialize();
    void clean();
    void setDelegate(ICommonProviderControllerDelegate @delegate);
    void setUpcomingProvider(IUpcomingLocalizationProvider provider);
    IUpcomingLocalizationProvider getUpcomingProvider();
    void setPlatformCommunicationProvider(IPlatformCommunicationProvider provider);
    IPlatformCommunicationProvider getPlatformCommunicationProvider();
    void setAnalyticsProvider(IAnalyticsProvider provider);
    void setAnalyticsDataProvider(IAnalyticsDataProvider provider);
}

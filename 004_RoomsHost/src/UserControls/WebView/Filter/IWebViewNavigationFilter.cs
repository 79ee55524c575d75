/*
 * Lets a filter decide, per URI string, whether navigation may proceed.
 */
namespace RoomsHost.UserControls.WebView.Filter
{
    public interface IWebViewNavigationFilter
    {
        bool AllowNavigation(string uri);
    }
}

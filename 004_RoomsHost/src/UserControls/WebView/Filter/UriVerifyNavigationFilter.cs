/*
 * Allows navigation only when the URI matches the regex. The pattern is anchored at the start but
 * not the end, so extra trailing text never causes a rejection.
 */
using System.Text.RegularExpressions;

namespace RoomsHost.UserControls.WebView.Filter
{
    public class UriVerifyNavigationFilter: BaseWebViewNavigationFilter
    {
        protected override bool OnAllowNavigation(string uri)
        {
            var pattern = "^([a-zA-Z]+://)?([\\w-\\.]+)(\\.[a-zA-Z0-9]+)(:\\d{0,5})?/?([\\w-/]*)\\.?([a-zA-Z]*)\\??(([\\w-]*=[\\w%]*&?)*)";
            return Regex.IsMatch(uri, pattern);
        }
    }
}

/*
 * Base class for navigation filters. AllowNavigation rejects a null or empty URI without asking
 * the subclass. Otherwise it returns the subclass's OnAllowNavigation answer and logs a warning,
 * with the URI passed through UrlDesensitization, whenever that answer is false.
 */
using RoomsHost.Common.Extensions;
using RoomsHost.UserControls.WebView;
using RoomsHost.Utils.Logger;
using System;

namespace RoomsHost.UserControls.WebView.Filter
{
    public abstract class BaseWebViewNavigationFilter : IWebViewNavigationFilter
    {
        public string KeyWord { get; private set; } = string.Empty;
        public BaseWebViewNavigationFilter()
        {
            // KeyWord prefixes both log lines, and the hash code tells apart several instances of
            // the same subclass.
            KeyWord = $"[{GetType().Name}],HashCode:{this.GetHashCode()}";
        }

        public bool AllowNavigation(string uri)
        {
            if (string.IsNullOrEmpty(uri))
            {
                Log.Instance.Warn($"{KeyWord},uri IsNullOrEmpty,Always return false");
                return false;
            }
            var result = OnAllowNavigation(uri);
            if (!result)
            {
                Log.Instance.Warn($"{KeyWord},AllowNavigation={result},uri={uri.UrlDesensitization()}");
            }
            return result;
        }
        protected abstract bool OnAllowNavigation(string uri);
    }
}

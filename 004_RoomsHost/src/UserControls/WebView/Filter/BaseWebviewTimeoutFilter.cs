/*
 * Base class for timeout filters with two hooks: ShouldBlockStart takes a navigation id and a URI,
 * and ShouldBlockStop takes only the id. Each public method checks its input, calls the matching
 * abstract hook and logs a warning only when the hook answers true. Invalid input therefore means
 * "do not block".
 */
using RoomsHost.UserControls.WebView;
using RoomsHost.Utils.Logger;
using System;

namespace RoomsHost.UserControls.WebView.Filter
{
    public abstract class BaseWebviewTimeoutFilter : IWebviewTimeoutFilter
    {
        public string KeyWord { get; private set; } = string.Empty;
        public BaseWebviewTimeoutFilter()
        {
            KeyWord = $"[{GetType().Name}],HashCode:{this.GetHashCode()}";
        }

        public bool ShouldBlockStart(int navigationId, Uri uri)
        {
            // An id of -1 or a null URI skips the subclass and returns false. For example,
            // ShouldBlockStart(-1, someUri) never blocks, whatever the subclass would decide.
            if (navigationId == -1 || uri == null)
            {
                Log.Instance.Warn($"{KeyWord},navigationId={navigationId},uri={uri?.ToString() ?? "Null"},Always return false");
                return false;
            }
            var result = OnShouldBlockStart(navigationId, uri);
            if (result)
            {
                Log.Instance.Warn($"{KeyWord},OnShouldBlockStart={result},navigationId={navigationId},uri={uri}");
            }
            return result;
        }

        public bool ShouldBlockStop(int navigationId)
        {
            if (navigationId == -1)
            {
                Log.Instance.Warn($"{KeyWord},navigationId={navigationId},Always return false");
                return false;
            }
            var result = OnShouldBlockStop(navigationId);
            if (result)
            {
                Log.Instance.Warn($"{KeyWord},OnShouldBlockStop={result},navigationId={navigationId}");
            }
            return result;
        }

        protected abstract bool OnShouldBlockStart(int navigationId, Uri uri);
        protected abstract bool OnShouldBlockStop(int navigationId);
    }
}

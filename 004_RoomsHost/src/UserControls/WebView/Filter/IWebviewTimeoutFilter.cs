using System;

namespace RoomsHost.UserControls.WebView.Filter
{
    /// <summary>
    /// A true result from either method suppresses the timeout handling for that navigation. The
    /// navigation id pairs the start call with the stop call.
    /// </summary>
    public interface IWebviewTimeoutFilter
    {
        /// <summary>
        /// IsNavigationStarting时会调用, 返回true表示会被阻止
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        bool ShouldBlockStart(int navigationId, Uri uri);

        /// <summary>
        /// NavigationCompleted时会调用,返回true表示会被阻止
        /// </summary>
        /// <param name="navigationId"></param>
        /// <returns></returns>
        bool ShouldBlockStop(int navigationId);
    }
}

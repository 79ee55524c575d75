/*
 * Classifies a page's HTML text as an error page by plain substring tests for several known
 * failure markers. Each public check combines the private detectors. ValidaeHtmlDomHasError also
 * treats an empty body as an error. ValidaeHtmlDomHasServerError ignores blank pages and logs the
 * flag values under the caller's keyword.
 */
namespace RoomsHost.Utils
{
    using System;
    using System.Text.RegularExpressions;

    public class HtmlDomHelper
    {
        /// <summary>
        /// Verify whether the Teams page has an internal error, does not work, can't be reached or is blank.
        /// </summary>
        public static bool ValidaeHtmlDomHasError(string htmlDom, Uri uri)
        {
            bool isIntertnalError = ValidaeInternalError(htmlDom);
            bool isPageNotWork = ValidaePageNotWork(htmlDom);
            bool isBlank = ValidaeBlankPage(htmlDom, uri);
            bool isCantReachPage = CantReachPage(htmlDom);
            return isIntertnalError || isPageNotWork || isBlank || isCantReachPage;
        }

        /// <summary>
        /// Verify whether the Teams page has an internal error, does not work or can't be reached.
        /// </summary>
        public static bool ValidaeHtmlDomHasServerError(string htmlDom, string keyword)
        {
            bool isIntertnalError = ValidaeInternalError(htmlDom);
            bool isPageNotWork = ValidaePageNotWork(htmlDom);
            bool isCantReachPage = CantReachPage(htmlDom);
            var result = isIntertnalError || isPageNotWork || isCantReachPage;
            // When none of the three checks matched, the flags are logged at error level after the
            // keyword. When one matched, true is returned without logging.
            if (!result)
            {
                Logger.Log.Instance.Error($"{keyword},{nameof(isIntertnalError)}={isIntertnalError},{nameof(isPageNotWork)}={isPageNotWork},{nameof(isCantReachPage)}={isCantReachPage}");
            }

            return result;
        }

        private static readonly Uri BlankUri = new Uri("about:blank");

        private static bool ValidaeInternalError(string htmlDom)
        {
            // The quotes are backslash-escaped, so this matches JSON that is embedded as an
            // escaped string in the DOM text. The cheap Contains tests run first, and the regex
            // runs only when all three keys appear.
            bool isHaveInternalError = htmlDom.Contains("\\\"error\\\"") && htmlDom.Contains("\\\"errorCode\\\"") && htmlDom.Contains("\\\"message\\\"");
            if (!isHaveInternalError)
            {
                return isHaveInternalError;
            }

            // Requires, in this order: the word errors, an opening brace, errorCode, message, a
            // closing brace and then a closing bracket. The regex is built anew on each call.
            Regex regex = new Regex(@"errors[\s\S]*[[\s\S]*{[\s\S]*errorCode[\s\S]*message[\s\S]*}[\s\S]*]");
            isHaveInternalError = regex.IsMatch(htmlDom);
            return isHaveInternalError;
        }

        private static bool ValidaePageNotWork(string htmlDom)
        {
            return htmlDom.Contains("HTTP ERROR") && htmlDom.Contains("This page isn’t working");
        }

        private static bool CantReachPage(string htmlDom)
        {
            return htmlDom.Contains("DNS_PROBE_POSSIBLE") && htmlDom.Contains("can't reach this page");
        }

        private static bool ValidaeBlankPage(string htmlDom, Uri uri)
        {
            const string body = @"\u003Cbody>\u003C/body>";
            const string body1 = @"<body></body>";
            var isBlank = htmlDom.Contains(body) || htmlDom.Contains(body1);
            // An empty body is expected when the navigation target is about:blank, so that URI is
            // not reported as blank.
            bool isBlankCallBackUri = BlankUri.Equals(uri);
            return isBlank && !isBlankCallBackUri;
        }
    }
}

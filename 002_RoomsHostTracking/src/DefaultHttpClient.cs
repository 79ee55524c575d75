/*
 * Posts a string body to a URL through one shared HttpClient and reports success as a bool,
 * logging each kind of failure.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Logger = RoomsHost.Utils.Logger;

namespace RoomsHost.Tracking
{
    internal sealed class DefaultHttpClient
    {
        /// <summary>
        /// Static, so every instance and call reuses one client and its connections.
        /// </summary>
        private static readonly HttpClient HttpClient = new HttpClient();

        public async Task<bool> PostAsync(string url, string formData, CancellationToken cancellationToken)
        {
            // No try block here, so network errors and cancellation propagate to the caller as
            // exceptions.
            var httpResponse = await HttpClient.PostAsync(url, new StringContent(formData), cancellationToken).ConfigureAwait(false);
                
            if (!httpResponse.IsSuccessStatusCode)
            {
                Logger.Log.Instance.Error($"PostAsync failed.url={url},statusCode={httpResponse.StatusCode}");
                return false;
            }

            var responseContent = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
            // Success needs both a 2xx status and a body of exactly "1"; any other body, such as
            // "0" or "1" with a trailing newline, is logged and gives false.
            var result = responseContent == "1";
            if (result == false)
            {
                Logger.Log.Instance.Error($"Check responseMessage error.responseContent={responseContent}");
            }
            return result;
        }
    }
}

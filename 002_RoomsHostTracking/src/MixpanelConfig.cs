using System;

namespace RoomsHost.Tracking
{
    /// <summary>
    /// Settings shared by every MixpanelClient in the process, through Global.
    /// </summary>
    public class MixpanelConfig
    {
        /// <summary>
        /// Names the base URL of the analytics server when set, e.g. a local stand-in.
        /// </summary>
        public const string BaseUrlEnvironmentVariable = "ROOMSHOST_MIXPANEL_URL";

        /// <summary>
        /// Where the analytics server stand-in (stubs/MixpanelServer) listens when started without a port.
        /// </summary>
        public const string DefaultBaseUrl = "http://127.0.0.1:8090";

        public static MixpanelConfig Global { get; } = new MixpanelConfig();

        public Action<string, Exception> ErrorLogFn { get; set; }

        public Func<object, string> SerializeJsonFn { get; set; }

        public MixpanelIpAddressHandling IpAddressHandling { get; set; }

        /// <summary>
        /// Base URL the endpoints (/track, /engage, /groups) are appended to; when unset, the
        /// environment variable above, else <see cref="DefaultBaseUrl"/>.
        /// </summary>
        public string BaseUrl { get; set; } = Environment.GetEnvironmentVariable(BaseUrlEnvironmentVariable);

        internal string GetBaseUrl()
        {
            if (!string.IsNullOrEmpty(BaseUrl))
            {
                return BaseUrl.TrimEnd('/');
            }

            return DefaultBaseUrl;
        }
    }
}

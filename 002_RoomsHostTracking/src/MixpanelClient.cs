using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using RoomsHost.Tracking.MessageProperties;
using RoomsHost.Tracking.Parsers;

namespace RoomsHost.Tracking
{
    /// <summary>
    /// Sends messages to the analytics server's HTTP API: POST /track, /engage or /groups with the
    /// body data=&lt;base64 JSON&gt;. Every call returns false instead of throwing, and reports its
    /// error to MixpanelConfig.Global.ErrorLogFn.
    /// </summary>
    public class MixpanelClient
    {
        private readonly string _token;
        private readonly DefaultHttpClient _httpClient = new DefaultHttpClient();

        public MixpanelClient(string token)
        {
            _token = token;
        }

        public Task<bool> TrackAsync(string @event, IDictionary<string, object> properties, CancellationToken cancellationToken = default)
        {
            return SendAsync(new MixpanelRequestMessage { MessageKind = MessageKind.Track, Event = @event, Properties = properties, CancellationToken = cancellationToken });
        }

        public Task<bool> ScreenAsync(string name, IDictionary<string, object> properties, CancellationToken cancellationToken = default)
        {
            // Name "Home" becomes the event "Viewed Home Screen".
            return TrackAsync($"Viewed {name} Screen", properties, cancellationToken);
        }

        /// <summary>
        /// Links anonymousId to distinctId with an $identify event.
        /// </summary>
        public Task<bool> IdentifyAsync(object distinctId, object anonymousId, IDictionary<string, object> properties, CancellationToken cancellationToken = default)
        {
            // Copied so the added keys never change the caller's dictionary.
            var identifyProperties = properties == null ? new Dictionary<string, object>() : new Dictionary<string, object>(properties);
            // These overwrite any same-named keys the caller passed.
            identifyProperties[MixpanelBaseProperty.IdentifiedId] = distinctId;
            identifyProperties[MixpanelBaseProperty.AnonId] = anonymousId;
            return SendAsync(new MixpanelRequestMessage { MessageKind = MessageKind.Track, Event = MixpanelBaseProperty.IdentifyEvent, DistinctId = distinctId, Properties = identifyProperties, CancellationToken = cancellationToken });
        }

        public Task<bool> PeopleSetAsync(object distinctId, IDictionary<string, object> properties, CancellationToken cancellationToken = default)
        {
            return SendAsync(new MixpanelRequestMessage { MessageKind = MessageKind.PeopleSet, DistinctId = distinctId, Properties = properties, CancellationToken = cancellationToken });
        }

        public Task<bool> AliasAsync(object distinctId, object alias, string customCategory, CancellationToken cancellationToken = default)
        {
            // Alias goes to /track as a $create_alias event carrying the alias as a property.
            var aliasProperties = new Dictionary<string, object> { { MixpanelBaseProperty.Alias, alias } };
            return SendAsync(new MixpanelRequestMessage { MessageKind = MessageKind.Alias, Event = MixpanelBaseProperty.CreateAliasEvent, DistinctId = distinctId, Properties = aliasProperties, CustomCategory = customCategory, CancellationToken = cancellationToken });
        }

        /// <summary>
        /// Sets the properties of one group; the message carries the group key as Event and the
        /// group id as DistinctId.
        /// </summary>
        public Task<bool> GroupAsync(string groupKey, object groupId, IDictionary<string, object> properties, string customCategory, CancellationToken cancellationToken = default)
        {
            return SendAsync(new MixpanelRequestMessage { MessageKind = MessageKind.Group, Event = groupKey, DistinctId = groupId, Properties = properties, CustomCategory = customCategory, CancellationToken = cancellationToken });
        }

        private async Task<bool> SendAsync(MixpanelRequestMessage message)
        {
            try
            {
                // Alias shares /track; PeopleSet and every other kind go to /engage.
                var endpoint = message.MessageKind switch
                {
                    MessageKind.Track or MessageKind.Alias => MixpanelMessageEndpoint.Track,
                    MessageKind.Group => MixpanelMessageEndpoint.Groups,
                    _ => MixpanelMessageEndpoint.Engage
                };
                // Read on each send, so a change to Global applies to the next message.
                var serialize = MixpanelConfig.Global.SerializeJsonFn ?? (obj => JsonSerializer.Serialize(obj));
                var json = serialize(BuildData(message));
                // Escaped because base64 '+', '/' and '=' have their own meanings in form data.
                var formData = "data=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(json)));

                var result = await _httpClient.PostAsync(GetUrl(endpoint), formData, message.CancellationToken).ConfigureAwait(false);
                if (!result)
                {
                    // A false from the HTTP client is logged apart from a thrown exception.
                    LogError($"{message.CustomCategory} {message} was not accepted.", null);
                }
                return result;
            }
            catch (Exception e)
            {
                // A cancellation that throws also ends here and returns false.
                LogError($"{message.CustomCategory} {message} failed.", e);
                return false;
            }
        }

        private static string GetUrl(MixpanelMessageEndpoint endpoint)
        {
            // The enum name is lowercased: Track becomes "/track".
            var url = MixpanelConfig.Global.GetBaseUrl() + "/" + endpoint.ToString().ToLowerInvariant();
            return MixpanelConfig.Global.IpAddressHandling switch
            {
                MixpanelIpAddressHandling.UseRequestIp => url + "?ip=1",
                MixpanelIpAddressHandling.IgnoreRequestIp => url + "?ip=0",
                _ => url
            };
        }

        private object BuildData(MixpanelRequestMessage message)
        {
            // Properties that are not an IDictionary<string, object> count as none.
            var properties = ReadProperties(message.Properties as IDictionary<string, object>);
            if (message.MessageKind == MessageKind.Track || message.MessageKind == MessageKind.Alias)
            {
                // The token always overrides any value the caller set.
                properties[TrackSpecialProperty.Token] = _token;
                if (message.DistinctId != null)
                {
                    properties[TrackSpecialProperty.DistinctId] = message.DistinctId;
                }
                // A caller-supplied time is kept; otherwise the send time in Unix milliseconds.
                if (!properties.ContainsKey(TrackSpecialProperty.Time))
                {
                    properties[TrackSpecialProperty.Time] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                }
                return new Dictionary<string, object> { { MixpanelBaseProperty.Event, message.Event }, { MixpanelBaseProperty.Properties, properties } };
            }

            // People and group messages name their subject at the top level, beside the $set.
            var data = new Dictionary<string, object> { { MixpanelBaseProperty.PeopleToken, _token } };
            // Time moves to the top-level $time, and token and distinct id are taken out of $set
            // because the top level carries them.
            if (properties.Remove(TrackSpecialProperty.Time, out var time))
            {
                data[MixpanelBaseProperty.PeopleTime] = time;
            }
            properties.Remove(TrackSpecialProperty.Token);
            properties.Remove(TrackSpecialProperty.DistinctId);
            if (message.MessageKind == MessageKind.Group)
            {
                data[MixpanelBaseProperty.GroupKey] = message.Event;
                // Group messages carry the group id in DistinctId.
                data[MixpanelBaseProperty.GroupId] = message.DistinctId;
            }
            else
            {
                data[MixpanelBaseProperty.PeopleDistinctId] = message.DistinctId;
            }
            data[MixpanelBaseProperty.PeopleSet] = properties;
            return data;
        }

        /// <summary>
        /// Copies the properties; time goes out as Unix milliseconds and $duration as seconds, and
        /// a $duration that does not parse is logged and left out.
        /// </summary>
        private static Dictionary<string, object> ReadProperties(IDictionary<string, object> source)
        {
            var properties = new Dictionary<string, object>();
            if (source == null)
            {
                return properties;
            }

            foreach (var item in source)
            {
                switch (item.Key)
                {
                    // Only DateTime values are converted; other time values pass through
                    // unchanged. ToUniversalTime treats Unspecified kind as local time.
                    case TrackSpecialProperty.Time when item.Value is DateTime dateTime:
                        properties[item.Key] = new DateTimeOffset(dateTime.ToUniversalTime()).ToUnixTimeMilliseconds();
                        break;
                    case TrackSpecialProperty.Duration:
                        var duration = DurationParser.Parse(item.Value);
                        if (duration.Success)
                        {
                            properties[item.Key] = duration.Value;
                        }
                        else
                        {
                            LogError($"Property {item.Key} dropped: {duration.ErrorDetails}", null);
                        }
                        break;
                    default:
                        properties[item.Key] = item.Value;
                        break;
                }
            }
            return properties;
        }

        private static void LogError(string message, Exception exception)
        {
            // With no ErrorLogFn set, errors are dropped.
            MixpanelConfig.Global.ErrorLogFn?.Invoke(message, exception);
        }
    }
}

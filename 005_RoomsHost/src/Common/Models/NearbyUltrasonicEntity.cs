/*
 * JSON-bound settings for the ultrasonic nearby feature: a list of per-type configs with home and
 * in-meeting flags, plus two platform blacklists. GetHostConfig picks the entry for the host.
 */
using RoomsHost.Utils;

using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace RoomsHost.Common.Models
{
    /// <summary>
    ///     Nearby_Ultrasoun-中的配置
    /// </summary>
    public class NearbyUltrasonicEntity : JsonBase<NearbyUltrasonicEntity>
    {
        [JsonPropertyName("config")]
        public List<NearbyUltrasonicConfig> Config { get; set; }

        [JsonPropertyName("winBlackList")]
        public string[] WinBlackList { get; set; }

        [JsonPropertyName("androidBlackList")]
        public string[] AndroidBlackList { get; set; }

        public static NearbyUltrasonicEntity Default = new NearbyUltrasonicEntity();

        public NearbyUltrasonicConfig GetHostConfig()
        {
            // Returns the first entry whose Type equals "host" exactly, case-sensitive. Yields
            // null if Config is null or nothing matches, and null entries are skipped.
            return Config?.Find(config => config?.Type == "host");
        }
    }

    /// <summary>
    ///     NearbyUltrasonicEntity中的配置
    /// </summary>
    public class NearbyUltrasonicConfig
    {
        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("home")]
        public bool Home { get; set; }

        [JsonPropertyName("inmeeting")]
        public bool InMeeting { get; set; }
    }
}

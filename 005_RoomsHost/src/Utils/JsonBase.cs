using System.IO;
using System.Text.Json;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Utils
{
    /// <summary>
    /// An entity that writes itself as JSON.
    /// </summary>
    public class JsonBase
    {
        public string ToJsonString() => JsonSerializer.Serialize(this, GetType());

        public void Save(string path) => File.WriteAllText(path, ToJsonString());
    }

    /// <summary>
    /// An entity that is also read from JSON; a blank or invalid text gives null.
    /// </summary>
    public class JsonBase<T> : JsonBase where T : JsonBase<T>
    {
        public static T FromJsonString(string jsonString)
        {
            if (string.IsNullOrWhiteSpace(jsonString))
            {
                return null;
            }
            try
            {
                return JsonSerializer.Deserialize<T>(jsonString);
            }
            catch (JsonException ex)
            {
                Log.Instance.Warn($"{typeof(T).Name},Invalid json,{ex.Message}");
                return null;
            }
        }

        public static T FromJsonFile(string path) => File.Exists(path) ? FromJsonString(File.ReadAllText(path)) : null;
    }
}

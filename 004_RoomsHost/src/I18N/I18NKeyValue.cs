using System.Text.Json;
using System.Text.RegularExpressions;

namespace RoomsHost.I18N
{
    /// <summary>
    /// One entry of a translation table ({"Key": ..., "Value": ...}). Placeholders are {0}, {1}...
    /// (taken by number) or named ones such as {syrevel_somebody} (taken by their position).
    /// </summary>
    public class I18NKeyValue
    {
        private static readonly Regex placeholderRegex = new Regex(@"\{(\w+)\}", RegexOptions.Compiled);

        public string Key { get; }
        public string Value { get; }

        public I18NKeyValue(string key, string value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Null when the entry has no string "Value".
        /// </summary>
        public static I18NKeyValue CreateI18NKeyValue(Dictionary<string, object> dic)
        {
            if (!dic.TryGetValue("Value", out object value))
            {
                return null;
            }
            string text = value switch
            {
                JsonElement { ValueKind: JsonValueKind.String } element => element.GetString(),
                string s => s,
                _ => null,
            };
            return text == null ? null : new I18NKeyValue(dic["Key"].ToString(), text);
        }

        /// <summary>
        /// Replaces each placeholder that has a parameter; the others stay as written.
        /// </summary>
        public static string Format(string template, params string[] formatParams)
        {
            return string.Concat(Split(template, formatParams));
        }

        /// <summary>
        /// Literal text and filled placeholders in turn: even positions are text, odd positions
        /// the parameters, e.g. "Hi {0}!" gives "Hi ", p0, "!".
        /// </summary>
        public static IEnumerable<string> Split(string template, params string[] formatParams)
        {
            formatParams ??= Array.Empty<string>();
            int last = 0;
            int ordinal = 0;
            foreach (Match match in placeholderRegex.Matches(template))
            {
                int index = int.TryParse(match.Groups[1].Value, out int number) ? number : ordinal;
                ordinal++;
                if (index >= formatParams.Length)
                {
                    continue;
                }
                yield return template.Substring(last, match.Index - last);
                yield return formatParams[index] ?? string.Empty;
                last = match.Index + match.Length;
            }
            yield return template.Substring(last);
        }
    }
}

/*
 * Extracts query parameters from a URI with a regex instead of a full URI parser.
 * GetQueryParameter looks up one name in the result.
 */
namespace RoomsHost.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    public static class UriExtensions
    {
        /// <summary>
        /// Names start with a word character and may contain dots. Values run to the next ? or
        /// &amp;, so ?a=1&amp;b=2 gives a→1 and b→2, while an empty value such as a= is not
        /// matched.
        /// </summary>
        private static readonly Regex _regex = new Regex(@"[?&](\w[\w.]*)=([^?&]+)");

        public static IReadOnlyDictionary<string, string> ParseQueryString(this Uri uri)
        {
            var match = _regex.Match(uri.PathAndQuery);
            var parameters = new Dictionary<string, string>();
            while (match.Success)
            {
                // Add throws if the same name appears twice in the query.
                parameters.Add(match.Groups[1].Value, match.Groups[2].Value);
                match = match.NextMatch();
            }

            return parameters;
        }

        public static string GetQueryParameter(this Uri uri, string key)
        {
            // Returns null when the key is not present; the value comes back unescaped.
            uri.ParseQueryString().TryGetValue(key, out var value);
            return value == null ? null : Uri.UnescapeDataString(value);
        }
    }
}

/*
 * Extension methods that insert or overwrite entries in string-keyed dictionaries, merge one
 * dictionary into another, and convert between a string-to-string Dictionary and a
 * string-to-object ConcurrentDictionary. Every write is last-write-wins, so an existing key's
 * value is replaced. Methods writing into a plain IDictionary or Dictionary take a static lock,
 * while ConcurrentDictionary targets rely on AddOrUpdate. A null target is skipped or replaced by
 * a new empty dictionary.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace RoomsHost.Extension
{
    public static class DictionaryExtension
    {
        /// <summary>
        /// Each lock object belongs to one method, so a lock only serializes concurrent calls to
        /// that same method.
        /// </summary>
        private static readonly object _lockObject1 = new object();
        private static readonly object _lockObject2 = new object();
        private static readonly object _lockObject3 = new object();
        private static readonly object _lockObject4 = new object();

        /// <summary>
        /// A null dictionary makes this a no-op. Otherwise {"a":1} with ("a",2) becomes {"a":2}.
        /// </summary>
        public static void AddValue(this IDictionary<string, object> source, string key, object value)
        {
            lock (_lockObject1)
            {
                if (source != null)
                {
                    if (!source.ContainsKey(key))
                    {
                        source.Add(key, value);
                    }
                    else
                    {
                        source[key] = value;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty dictionary, never null, for a null source. Values are copied unchanged
        /// and typed as object.
        /// </summary>
        public static ConcurrentDictionary<string, object> ConvertToObjectDict(this Dictionary<string, string> source)
        {
            var result = new ConcurrentDictionary<string, object>();
            if (source == null)
            {
                return result;
            }

            foreach (var item in source)
            {
                result.AddOrUpdate(item.Key, item.Value, (existingKey, existingValue) => item.Value);
            }
            return result;
        }

        /// <summary>
        /// Each value becomes its ToString() text, and null values stay null. For example,
        /// {"count": 3} becomes {"count": "3"}.
        /// </summary>
        public static Dictionary<string, string> ConvertToStringDict(this ConcurrentDictionary<string, object> source)
        {
            var result = new Dictionary<string, string>();

            lock (_lockObject4)
            {
                if (source == null)
                {
                    return result;
                }

                foreach (var item in source)
                {
                    result.Add(item.Key, item.Value?.ToString());
                }
            }
            return result;
        }


        /// <summary>
        /// Follows the same insert-or-overwrite rule as the object overload, but under a different
        /// lock.
        /// </summary>
        public static void AddValue(this IDictionary<string, string> source, string key, string value)
        {
            lock (_lockObject2)
            {
                if (source != null)
                {
                    if (!source.ContainsKey(key))
                    {
                        source.Add(key, value);
                    }
                    else
                    {
                        source[key] = value;
                    }
                }
            }
        }

        /// <summary>
        /// When sources is null, a new dictionary is created that only the return value refers to,
        /// so callers must use the result. A null newItems returns sources unchanged.
        /// </summary>
        public static Dictionary<string, object> AddRange(this Dictionary<string, object> sources, Dictionary<string, object> newItems)
        {
            lock (_lockObject3)
            {
                if (sources == null)
                {
                    sources = new Dictionary<string, object>();
                }

                if (newItems == null)
                {
                    return sources;
                }

                foreach (var item in newItems)
                {
                    if (!sources.ContainsKey(item.Key))
                    {
                        sources.Add(item.Key, item.Value);
                    }
                    else
                    {
                        sources[item.Key] = item.Value;
                    }
                }
            }
            return sources;
        }

        /// <summary>
        /// Merges without a lock. Merging {"a":2,"b":3} into {"a":1} gives {"a":2,"b":3}. A null
        /// sources is replaced only in the returned reference.
        /// </summary>
        public static ConcurrentDictionary<string, object> AddRange(this ConcurrentDictionary<string, object> sources, ConcurrentDictionary<string, object> newItems)
        {
            if (sources == null)
            {
                sources = new ConcurrentDictionary<string, object>();
            }

            if (newItems == null)
            {
                return sources;
            }

            foreach (var item in newItems)
            {
                sources.AddOrUpdate(item.Key, item.Value, (existingKey, existingValue) => item.Value);
            }
            return sources;
        }

        /// <summary>
        /// If the sequence repeats a key, the later pair's value wins.
        /// </summary>
        public static ConcurrentDictionary<string, object> AddRange(this ConcurrentDictionary<string, object> sources, IEnumerable<KeyValuePair<string, object>> newItems)
        {
            if (sources == null)
            {
                sources = new ConcurrentDictionary<string, object>();
            }

            if (newItems == null)
            {
                return sources;
            }

            foreach (var item in newItems)
            {
                sources.AddOrUpdate(item.Key, item.Value, (existingKey, existingValue) => item.Value);
            }
            return sources;
        }

        /// <summary>
        /// The null-conditional call ignores a null dictionary.
        /// </summary>
        public static void AddValue(this ConcurrentDictionary<string, object> source, string key, object value)
        {
            source?.AddOrUpdate(key, value, (existingKey, existingValue) => value);
        }

        public static void AddValue(this ConcurrentDictionary<string, string> source, string key, string value)
        {
            source?.AddOrUpdate(key, value, (existingKey, existingValue) => value);
        }
    }
}

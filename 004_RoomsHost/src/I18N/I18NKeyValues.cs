/*
 * Builds three lookup tables from JSON arrays, each keyed by I18NKeys: one for non-localized text,
 * one for the en-US fallback and one for the active culture. SetCultureInfo reads the three
 * streams from I18NManager and passes their text to LoadFromJson. LoadFromJson keeps only entries
 * whose "Key" parses to an I18NKeys member and whose CreateI18NKeyValue result is non-null.
 * SetMockCultureData replaces only the culture table, from one named stream. GetKeyValue looks in
 * the culture table first and then falls back to the default table, while GetNonLocalizedKeyValue
 * reads only its own table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using RoomsHost.Utils.Logger;
using System.Globalization;

namespace RoomsHost.I18N
{
    public class I18NKeyValues
    {
        /// <summary>
        /// Each table is replaced by assigning a newly built dictionary and is never changed in
        /// place. Until a load runs, all three tables are empty.
        /// </summary>
        private Dictionary<I18NKeys, I18NKeyValue> nonLocalizedMap = new Dictionary<I18NKeys, I18NKeyValue>();
        private Dictionary<I18NKeys, I18NKeyValue> i18nMapDefault = new Dictionary<I18NKeys, I18NKeyValue>();
        private Dictionary<I18NKeys, I18NKeyValue> i18nMap = new Dictionary<I18NKeys, I18NKeyValue>();

        /// <summary>
        /// All three streams are opened before any is read, and they are disposed when the method
        /// ends. The bool returned by LoadFromJson is dropped, so a failed parse is not reported to
        /// the caller.
        /// </summary>
        internal void SetCultureInfo(CultureInfo cultureInfo)
        {
            using Stream nonLocalizedStream = I18NManager.GetStreamByCultureName("non-localized");
            using Stream defaultCultureStream = I18NManager.GetStreamByCultureName("en-US");
            using Stream cultureStream = I18NManager.GetStreamByCultureName(cultureInfo.Name);
            using StreamReader sr = new StreamReader(nonLocalizedStream, Encoding.UTF8);
            using StreamReader defaultCultureSr = new StreamReader(defaultCultureStream, Encoding.UTF8);
            using StreamReader cultureSr = new StreamReader(cultureStream, Encoding.UTF8);
            string nonLocalizedJson = sr.ReadToEnd();
            string defaultCultureJson = defaultCultureSr.ReadToEnd();
            string cultureJson = cultureSr.ReadToEnd();
            LoadFromJson(nonLocalizedJson, defaultCultureJson, cultureJson);
        }

        /// <summary>
        /// Only i18nMap is swapped here, so GetKeyValue still falls back to the en-US and
        /// non-localized tables already loaded. A null stream logs an error and leaves every table
        /// as it was.
        /// </summary>
        internal void SetMockCultureData(string mockCultureName)
        {
            Log.Instance.Info($"SetMockCultureData START: mockCultureName=[{mockCultureName}]");

            using Stream stream = I18NManager.GetStreamByCultureName(mockCultureName);
            if (stream == null)
            {
                Log.Instance.Error($"SetMockCultureData FAILED: GetStreamByCultureName returned null for [{mockCultureName}]");
                return;
            }

            Log.Instance.Info($"SetMockCultureData: Stream loaded, length={stream.Length} bytes");

            using StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string cultureJson = sr.ReadToEnd();

            Log.Instance.Info($"SetMockCultureData: JSON string read, length={cultureJson.Length} chars");

            Dictionary<string, object>[] cultureArray = JsonSerializer.Deserialize<Dictionary<string, object>[]>(cultureJson);
            Log.Instance.Info($"SetMockCultureData: JSON deserialized, entry count={cultureArray.Count()}");

            Dictionary<I18NKeys, I18NKeyValue> newMap = new Dictionary<I18NKeys, I18NKeyValue>();
            int loaded = 0;
            foreach (Dictionary<string, object> dic in cultureArray)
            {
                // An entry whose Key is not an I18NKeys name is skipped without a message. It
                // still counts toward the total in the final log but not toward loaded.
                if (Enum.TryParse(dic["Key"].ToString(), out I18NKeys i18NKey))
                {
                    I18NKeyValue i18NKeyValue = I18NKeyValue.CreateI18NKeyValue(dic);
                    if (i18NKeyValue != null)
                    {
                        // Add throws on a duplicate key, and that exception is not caught here.
                        // Because i18nMap is only assigned after the loop, the previous table then
                        // stays in place.
                        newMap.Add(i18NKey, i18NKeyValue);
                        loaded++;
                    }
                }
            }

            // Replace the existing i18nMap - this overrides the current culture for testing
            i18nMap = newMap;

            // For example, 40 entries with 2 unknown keys log as 38/40.
            Log.Instance.Info($"SetMockCultureData END: Successfully loaded {loaded}/{cultureArray.Count()} keys into i18nMap");
        }

        /// <summary>
        /// Returns true once all three tables are swapped. Any exception, such as malformed JSON,
        /// an entry without "Key" or a duplicate key, is swallowed and gives false. Each table is
        /// assigned right after its own loop. A failure in the culture array therefore leaves the
        /// new non-localized and default tables paired with the old culture table.
        /// </summary>
        private bool LoadFromJson(string nonLocalizedJson, string defaultCultureJson, string cultureJson)
        {
            try
            {
                Dictionary<I18NKeys, I18NKeyValue> newNonLocalizedMap = new Dictionary<I18NKeys, I18NKeyValue>();
                Dictionary<I18NKeys, I18NKeyValue> newI18nMapDefault = new Dictionary<I18NKeys, I18NKeyValue>();
                Dictionary<I18NKeys, I18NKeyValue> newMap = new Dictionary<I18NKeys, I18NKeyValue>();
                Dictionary<string, object>[] nonLocalizedArray = JsonSerializer.Deserialize<Dictionary<string, object>[]>(nonLocalizedJson);
                Dictionary<string, object>[] defaultCultureArray = JsonSerializer.Deserialize<Dictionary<string, object>[]>(defaultCultureJson);
                Dictionary<string, object>[] cultureArray = JsonSerializer.Deserialize<Dictionary<string, object>[]>(cultureJson);

                Log.Instance.Info($"Load from json culture [nonLocalized:{nonLocalizedArray.Count()}|defaultCulture:{defaultCultureArray.Count()}|culture:{cultureArray.Count()}]");

                foreach (Dictionary<string, object> dic in nonLocalizedArray)
                {
                    if (Enum.TryParse(dic["Key"].ToString(), out I18NKeys i18NKey))
                    {
                        I18NKeyValue i18NKeyValue = I18NKeyValue.CreateI18NKeyValue(dic);
                        if (i18NKeyValue != null)
                        {
                            newNonLocalizedMap.Add(i18NKey, i18NKeyValue);
                        }
                    }
                }

                this.nonLocalizedMap = newNonLocalizedMap;

                foreach (Dictionary<string, object> dic in defaultCultureArray)
                {
                    if (Enum.TryParse(dic["Key"].ToString(), out I18NKeys i18NKey))
                    {
                        I18NKeyValue i18NKeyValue = I18NKeyValue.CreateI18NKeyValue(dic);
                        if (i18NKeyValue != null)
                        {
                            newI18nMapDefault.Add(i18NKey, i18NKeyValue);
                        }
                    }
                }

                this.i18nMapDefault = newI18nMapDefault;

                foreach (Dictionary<string, object> dic in cultureArray)
                {
                    if (Enum.TryParse(dic["Key"].ToString(), out I18NKeys i18NKey))
                    {
                        I18NKeyValue i18NKeyValue = I18NKeyValue.CreateI18NKeyValue(dic);
                        if (i18NKeyValue != null)
                        {
                            newMap.Add(i18NKey, i18NKeyValue);
                        }
                    }
                }

                this.i18nMap = newMap;
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Returns null for a key absent from the non-localized table rather than throwing.
        /// </summary>
        public I18NKeyValue GetNonLocalizedKeyValue(I18NKeys i18NKey)
        {
            if (nonLocalizedMap.ContainsKey(i18NKey))
            {
                return nonLocalizedMap[i18NKey];
            }

            return null;
        }

        public I18NKeyValue GetKeyValue(I18NKeys i18NKey)
        {
            // A key missing from the culture table is served from the en-US table. For example, a
            // key present only in en-US returns the English entry. A key missing from both tables
            // makes the indexer below throw KeyNotFoundException.
            bool getResult = this.i18nMap.TryGetValue(i18NKey, out I18NKeyValue i18NKeyValue);

            if (getResult)
            {
                return i18NKeyValue;
            }
            else
            {
                return this.i18nMapDefault[i18NKey];
            }
        }
    }
}

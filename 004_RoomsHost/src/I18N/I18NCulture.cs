/*
 * Maps a requested culture name to one the application supports and applies it. The culture goes
 * to the process default, to the current thread's culture and UI culture, and to the string and
 * font tables in I18NManager. CultureChanged is raised last. The setter normalizes the name before
 * comparing it, so asking again for a name that resolves to the current one does nothing.
 */
using RoomsHost.Utils.Logger;
using System.Globalization;
using System.Threading;

namespace RoomsHost.I18N
{
    public class I18NCulture
    {
        public const string DEFAULT_CULTURE_NAME = "en-US";

        /// <summary>
        /// 文化发生变化时引发的事件
        /// </summary>
        public event EventHandler<CultureInfo>? CultureChanged;

        /// <summary>
        /// A new CultureInfo is built from the stored name on each read.
        /// </summary>
        public CultureInfo CurrentCulture => new CultureInfo(currentCultureName);
        private string currentCultureName = default!;
        private IEnumerable<string> supportCultureList = default!;
        public string CurrentCultureName
        {
            get
            {
                return currentCultureName;
            }
            set
            {
                Log.Instance.Info($"Set current culture {value}");
                // The name is normalized before the equality check. If zh-HK is supported and
                // current, setting "zh-TW" resolves to "zh-HK" and returns early.
                value = FixCultureName(value);
                Log.Instance.Info($"Set fixed culture {value}");
                if (currentCultureName == value)
                {
                    return;
                }
                currentCultureName = value;

                CultureInfo culture = CurrentCulture;
                CultureInfo.CurrentCulture = culture;
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
                // The key and font tables are updated before the event so that handlers already
                // read the new culture's values.
                I18NManager.KeyValues.SetCultureInfo(culture);
                I18NManager.FontValues.SetCultureInfo(culture);
                OnCultureChanged();
            }
        }

        /// <summary>
        /// Passing null makes the constructor below fall back to I18NManager.SupportCultureList.
        /// </summary>
        public I18NCulture() : this(null) { }
        //定义款持文件的国家，如果不应时，可以定义国家对应的关系
        private readonly Dictionary<string, string> defaultCultureMap = new Dictionary<string, string>
        {
            { "zh-MO", "zh-HK" },
            { "zh-TW", "zh-HK" },
            { "en-AU", "en-GB" },
            { "en", "en-US" },
            { "de", "de-DE" },
            { "es", "es-419" },
            { "fr", "fr-FR" },
            { "it", "it-IT" },
            { "ja", "ja-JP" },
            { "pt", "pt-BR" },
            { "zh", "zh-CN" },
            { "nl", "nl-NL" },
            {"ko","ko-KR"}
        };
        public I18NCulture(IEnumerable<string>? supportCultureList)
        {
            this.supportCultureList = supportCultureList ?? I18NManager.SupportCultureList;
        }
        /// <summary>
        /// Resolves recursively until a supported name is found. Example with en-GB supported:
        /// "en-AU" is not supported, so the map gives "en-GB", which is supported and is returned.
        /// An unmapped name such as "xx-YY" falls to the default "en-US".
        /// </summary>
        internal string FixCultureName(string cultureName)
        {
            if (supportCultureList.Any(c => c == cultureName))
            {
                return cultureName;
            }
            Log.Instance.Info($"Fix culture {cultureName}");
            if (defaultCultureMap.TryGetValue(cultureName, out string? value))
            {
                return FixCultureName(value);
            }
            // The language prefix is tried next, so "de-AT" is looked up as "de" and gives
            // "de-DE". The inequality check keeps a name from being resolved to itself again, for
            // example "en-US" through "en".
            if (defaultCultureMap.TryGetValue(GetTwoLetterISOLanguageName(cultureName), out string? value1) &&
                cultureName != value1)
            {
                return FixCultureName(value1);
            }

            return FixCultureName(DEFAULT_CULTURE_NAME);
        }
        /// <summary>
        /// Returns the text before the first dash. A name with no dash gives the default's prefix
        /// "en" instead of itself.
        /// </summary>
        private string GetTwoLetterISOLanguageName(string cultureName)
        {
            string[] splits = cultureName.Split('-');
            if (splits.Length > 1)
            {
                return splits[0];
            }
            return GetTwoLetterISOLanguageName(DEFAULT_CULTURE_NAME);
        }
        internal void OnCultureChanged()
        {
            Log.Instance.Info($"OnCultureChanged: Invoking CultureChanged event, CurrentCulture={CurrentCulture.Name}, SubscriberCount={CultureChanged?.GetInvocationList()?.Length ?? 0}");
            // The event is raised with a null sender and a freshly built CultureInfo.
            CultureChanged?.Invoke(null, CurrentCulture);
            Log.Instance.Info("OnCultureChanged: Event invocation completed");
        }
    }
}

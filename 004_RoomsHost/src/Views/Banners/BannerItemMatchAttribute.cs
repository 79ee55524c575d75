/*
 * Builds a per-screen lookup from event names to banner text and turns an incoming BannerEntity
 * into styled text blocks. RoomsUiEventMap.AddKey opens a new group, and the BannerContent it
 * returns can map more event names to that same group, then pick one text source through
 * SetBannerContent. SetBannerContent hands back the group's BannerContentParameter, so parameter
 * definitions can be chained after it. At render time the parameter functions run against the
 * event, and their texts become format arguments for the chosen source. The resulting fragments
 * are split into white literal blocks and styled parameter blocks, and BannerItemMatchAttribute
 * subclasses expose such a map through EventMap.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.I18N;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.Views.Banners;

public abstract class BannerItemMatchAttribute : Attribute
{
    public const string kParam1 = "param1";
    public const string kParam2 = "param2";

    public abstract RoomsUiEventMap EventMap { get; }

    /// <summary>
    /// Banner content builder
    /// </summary>
    public class BannerContent
    {
        private readonly Dictionary<string, Guid> roomsEventGroups;
        private readonly Guid groupId;
        public BannerContent(Dictionary<string, Guid> roomsEventGroups, Guid groupId)
        {
            this.roomsEventGroups = roomsEventGroups;
            this.groupId = groupId;
        }

        /// <summary>
        /// Maps another event name to this group's id in the dictionary shared with the owning
        /// RoomsUiEventMap, so several events show one banner text; Dictionary.Add throws
        /// ArgumentException if the name is already mapped in that map.
        /// </summary>
        public BannerContent AddKey(string key)
        {
            roomsEventGroups.Add(key, groupId);
            return this;
        }

        /// <summary>
        /// At most one of these five sources is active at a time: each SetBannerContent overload
        /// stores its own argument and clears the other four, so the last call wins. With none set,
        /// GetDisplayContentBlock yields nothing.
        /// </summary>
        private I18NKeys? i18NKey;
        private string? content;
        private Func<Dictionary<string, string>, string>? contentFunc;
        private Func<Dictionary<string, string>, I18NKeys>? i18NKeysFunc;
        private Func<I18NKeys> i18KeysSelector;

        /// <summary>
        /// Returns the shared parameter builder rather than this object, so in a fluent chain every
        /// AddKey call has to come before SetBannerContent.
        /// </summary>
        public BannerContentParameter SetBannerContent(I18NKeys i18NKey)
        {
            this.i18NKey = i18NKey;
            content = null;
            contentFunc = null;
            i18NKeysFunc = null;
            i18KeysSelector = null;
            return bannerContentParameter;
        }


        public BannerContentParameter SetBannerContent(string content)
        {
            this.content = content;
            this.i18NKey = null;
            contentFunc = null;
            i18NKeysFunc = null;
            i18KeysSelector = null;
            return bannerContentParameter;
        }

        /// <summary>
        /// The function receives the event's raw Parameters dictionary and its result is used as
        /// is, without the format arguments built from the parameter functions.
        /// </summary>
        public BannerContentParameter SetBannerContent(Func<Dictionary<string, string>, string> contentFunc)
        {
            this.contentFunc = contentFunc;
            this.i18NKey = null;
            content = null;
            i18NKeysFunc = null;
            i18KeysSelector = null;
            return bannerContentParameter;
        }

        /// <summary>
        /// Picks the localization key from the event's Parameters at render time; the format
        /// arguments are then applied to that key's text.
        /// </summary>
        public BannerContentParameter SetBannerContent(Func<Dictionary<string, string>, I18NKeys> i18NKeysFunc)
        {
            this.i18NKeysFunc = i18NKeysFunc;
            this.i18NKey = null;
            content = null;
            contentFunc = null;
            i18KeysSelector = null;
            return bannerContentParameter;
        }

        /// <summary>
        /// The selector takes no input and is called each time content is rendered or ToString
        /// runs, so the key can follow state read at that moment.
        /// </summary>
        public BannerContentParameter SetBannerContent(Func<I18NKeys> selector)
        {
            this.i18NKeysFunc = null;
            this.i18NKey = null;
            content = null;
            contentFunc = null;
            i18KeysSelector = selector;
            return bannerContentParameter;
        }


        /// <summary>
        /// One builder per group; every SetBannerContent call returns this same instance, so
        /// parameters added before and after switching the text source accumulate.
        /// </summary>
        private readonly BannerContentParameter bannerContentParameter = new();

        /// <summary>
        /// Same pipeline as GetContentBlocks but keeps only text: the parameter texts feed
        /// formatting and the fragments are concatenated with no separator.
        /// </summary>
        public string GetContentTextOnly(BannerEntity roomsEvent)
        {
            var  blockParams = bannerContentParameter.Formatables.SelectMany(f => f(roomsEvent)).Select(e => e.Text).ToArray();
            return string.Join("", GetDisplayContentBlock(roomsEvent.Parameters, blockParams));
        }
        public IEnumerable<BannerContentBlock> GetContentBlocks(BannerEntity roomsEvent)
        {
            // Each parameter function can yield zero, one or several blocks; they are flattened in
            // the order the Set calls were made, and that order is the order of the format
            // arguments. A parameter whose text is empty yields no block, so later values move up
            // one position.
            var blockParams = bannerContentParameter.Formatables.SelectMany(f => f(roomsEvent)).ToArray();
            var strs = blockParams.Select(e => e.Text).ToArray();
            var bannerContentBlocks = GetDisplayContentBlock(roomsEvent.Parameters, strs).ToArray();
            // Fragments are read as alternating literal text and parameter slots: even indexes are
            // literal, odd index i is slot (i-1)/2. For fragments "A ", "x", " B", "y" with two
            // parameter blocks, 0 and 2 become white blocks, 1 reuses parameter block 0 and 3
            // reuses parameter block 1.
            for (int i = 0; i < bannerContentBlocks.Length; i++)
            {
                if (i % 2 == 0)
                {
                    yield return new BannerContentBlock { Text = bannerContentBlocks[i], Brush = Brushes.White , AutomationId = $"Banner_{roomsEvent.Name}"};
                }
                else
                {
                    var index = (i - 1) / 2;
                    // An odd fragment with no matching parameter block is dropped, so a third slot
                    // with only two parameter blocks does not appear.
                    if (0 <= index && index < blockParams.Length)
                    {
                        var block = blockParams[(i - 1) / 2];
                        // The parameter block keeps its brush, background and weight; only its
                        // text is replaced with the fragment as displayed.
                        block.Text = bannerContentBlocks[i];
                        block.AutomationId = $"Banner_{roomsEvent.Name}_{index}";
                        yield return block;
                    }
                }
            }
        }

        /// <summary>
        /// Since only one source is set, at most one branch yields. The plain string and
        /// contentFunc sources produce a single fragment, which GetContentBlocks therefore shows as
        /// one white literal block.
        /// </summary>
        private IEnumerable<string> GetDisplayContentBlock(Dictionary<string, string> parameters, params string[] formatParams)
        {
            if (i18NKey != null)
            {
                foreach (var item in i18NKey.Value.GetLocalizationBlock(formatParams))
                    yield return item;
            }

            if (content != null)
            {
                yield return content.Format(formatParams);
            }

            if (contentFunc != null)
            {
                yield return contentFunc(parameters);
            }

            if (i18NKeysFunc != null)
            {
                var i18NKeys = i18NKeysFunc(parameters);
                foreach (var item in i18NKeys.GetLocalizationBlock(formatParams))
                    yield return item;
            }

            if (i18KeysSelector != null)
            {
                var i18NKeys = i18KeysSelector();
                foreach (var item in i18NKeys.GetLocalizationBlock(formatParams))
                    yield return item;
            }
        }

        /// <summary>
        /// Describes the configured source without an event: localization keys give their raw
        /// unformatted value and the functions are called with an empty dictionary.
        /// BannerEventMapKeyValues uses this for listing.
        /// </summary>
        public override string ToString()
        {
            if (i18NKey is not null)
            {
                return i18NKey.Value.GetLocalizationRawValue();
            }
            if (content is not null)
            {
                return content;
            }

            if (contentFunc is not null)
            {
                return contentFunc(new());
            }

            if (i18NKeysFunc is not null)
            {
                return i18NKeysFunc(new()).GetLocalizationRawValue();
            }

            if (i18KeysSelector is not null)
            {
                return i18KeysSelector().GetLocalizationRawValue();
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// UI事件映射集合,一个界面对应一份
    /// </summary>
    public class RoomsUiEventMap
    {
        /// <summary>
        /// event name key
        /// </summary>
        private readonly Dictionary<string, Guid> roomsEventGroups = new();


        /// <summary>
        /// event group banner
        /// </summary>
        private readonly Dictionary<Guid, BannerContent> eventGroupMessages = new();

        /// <summary>
        /// Group ids that have content; AddKey creates content for every new group, so each id
        /// stored in roomsEventGroups is among them.
        /// </summary>
        private IEnumerable<Guid> EventGroups => eventGroupMessages.Keys;

        /// <summary>
        /// Pairs each registered event name with its group's unformatted text from ToString, one
        /// pair per name, so names sharing a group repeat the same text.
        /// </summary>
        public IEnumerable<(string, string)> BannerEventMapKeyValues => roomsEventGroups.Select(t => (t.Key.ToString(), eventGroupMessages.FirstOrDefault(m => m.Key == t.Value).Value.ToString()));

        /// <summary>
        /// Returns null for an empty name, which is logged, or for a name not registered through
        /// either AddKey; otherwise the group id that IsMatch accepts.
        /// </summary>
        public Guid? GetGroupId(BannerEntity roomsUiEvent)
        {

            if (string.IsNullOrEmpty(roomsUiEvent.Name))
            {
                Log.Instance.Info($"[Banner],roomsEvent={roomsUiEvent}, || string.IsNullOrEmpty(roomsUiEvent.name)");
                return null;
            }

            

            if (roomsEventGroups.TryGetValue(roomsUiEvent.Name, out Guid groupId))
            {
                return groupId;
            }

            return null;

        }

        public bool IsMatch(Guid groupId) => EventGroups.Any(g => g == groupId);
        /// <summary>
        /// Every call starts a new group with a fresh Guid, so the lookup finds nothing and a new
        /// BannerContent is created; a duplicate key throws from Dictionary.Add before any content
        /// is created.
        /// </summary>
        public BannerContent AddKey(string key)
        {
            var newGroupId = Guid.NewGuid();
            roomsEventGroups.Add(key, newGroupId);
            if (!eventGroupMessages.TryGetValue(newGroupId, out var content))
            {
                content = new BannerContent(roomsEventGroups, newGroupId);
                eventGroupMessages.Add(newGroupId, content);
            }
            return content;
        }

        public IEnumerable<BannerContentBlock> GetContentBlocks(BannerEntity roomsEvent)
        {
            // Returns null, not an empty sequence, when the name is not registered, so callers
            // have to check for null.
            if (roomsEventGroups.TryGetValue(roomsEvent.Name, out var groupId) && eventGroupMessages.TryGetValue(groupId, out var content))
            {
                return content.GetContentBlocks(roomsEvent);
            }
            return null;
        }

    }
    /// <summary>
    /// Collects one group's parameter functions in call order; each function maps an event to the
    /// blocks for one format argument.
    /// </summary>
    public class BannerContentParameter
    {
        private readonly List<Func<BannerEntity, IEnumerable<BannerContentBlock>>> formatables = [];

        public IEnumerable<Func<BannerEntity, IEnumerable<BannerContentBlock>>> Formatables => formatables;

        public BannerContentParameter SetFuncParameter(Func<string> func, IFormatProvider formatProvider = null)
            => SetEventParameterWithBackground(string.Empty, func,  SolidColorBrushResourceKey.MessageBannerText, FontWeights.Normal, formatProvider);


        public BannerContentParameter SetFuncParameter(Func<string> func, SolidColorBrushResourceKey SolidColorBrushResourceKey, IFormatProvider formatProvider = null)
            => SetEventParameterWithBackground(string.Empty, func, SolidColorBrushResourceKey, FontWeights.Normal, formatProvider);

        public BannerContentParameter SetFuncParameterBold(Func<string> func, SolidColorBrushResourceKey SolidColorBrushResourceKey, IFormatProvider formatProvider = null)
            => SetEventParameterWithBackground(string.Empty, func, SolidColorBrushResourceKey, FontWeights.Bold, formatProvider);


        public BannerContentParameter SetEventParameter(string key, IFormatProvider formatProvider = null)
            => SetEventParameterWithBackground(key, null, SolidColorBrushResourceKey.MessageBannerText, FontWeights.Normal, formatProvider);

        public BannerContentParameter SetEventParameter(string key, SolidColorBrushResourceKey SolidColorBrushResourceKey, IFormatProvider formatProvider = null)
           => SetEventParameterWithBackground(key, null, SolidColorBrushResourceKey, FontWeights.Normal, formatProvider);

        public BannerContentParameter SetEventParameterBold(string key,  SolidColorBrushResourceKey SolidColorBrushResourceKey, IFormatProvider formatProvider = null)
            => SetEventParameterWithBackground(key, null, SolidColorBrushResourceKey, FontWeights.Bold, formatProvider);

        /// <summary>
        /// All public Set methods funnel here. A key reads the event's Parameters and a func, when
        /// given, replaces that value; text that ends up empty produces no blocks. The foreground
        /// is resolved from the resource key each time the function runs, and the background is
        /// always transparent.
        /// </summary>
        private BannerContentParameter SetEventParameterWithBackground(string key, Func<string> func, SolidColorBrushResourceKey SolidColorBrushResourceKey, FontWeight fontWeight, IFormatProvider formatProvider)
        {
            formatables.Add(roomsEvent =>
            {
                var parameterText = string.Empty;
                if (!string.IsNullOrEmpty(key) && roomsEvent.Parameters.ContainsKey(key))
                {
                    parameterText = roomsEvent.Parameters[key];
                }

                if (func != null)
                {
                    parameterText = func();
                }

                if (!string.IsNullOrEmpty(parameterText))
                {
                    var foreground = SolidColorBrushResourceKey.GetSolidColorBrushResource();
                    var background = System.Windows.Media.Brushes.Transparent;

                    return GetBannerContentBlocksWithBackground(parameterText, foreground, background, fontWeight, formatProvider);
                }
                return [];
            });
            return this;
        }

        /// <summary>
        /// Without a format provider the text becomes one block; with one, each string returned by
        /// formatProvider.Format becomes its own block with the same styling, and each of those
        /// counts as a separate format argument downstream.
        /// </summary>
        private IEnumerable<BannerContentBlock> GetBannerContentBlocksWithBackground(string text, Brush foreground, Brush background, FontWeight fontWeight, IFormatProvider formatProvider = null)
        {
            if (formatProvider == null)
            {
                yield return new BannerContentBlock
                {
                    Text = text,
                    Brush = foreground,
                    Background = background,
                    FontWeight = fontWeight
                };
            }
            else
            {
                if (text == null)
                {
                    yield return new BannerContentBlock
                    {
                        Text = string.Empty,
                        Brush = foreground,
                        Background = background,
                        FontWeight = fontWeight
                    };
                }

                foreach (var item in formatProvider.Format(text))
                {
                    yield return new BannerContentBlock
                    {
                        Text = item,
                        Brush = foreground,
                        Background = background,
                        FontWeight = fontWeight
                    };
                }
            }
        }

    }
}

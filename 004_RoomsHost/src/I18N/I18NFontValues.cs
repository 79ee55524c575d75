/*
 * Resolves each I18NFonts key to a font family and weight. The constructor builds a default map
 * from application font resources. SetCultureInfo rebuilds the active map for a culture. For
 * Chinese it picks one installed font that has a name in that language and gives each key a weight
 * taken from FontWeights by the same name. For other cultures it uses the resource fonts at
 * Regular weight. GetFontValue reads the active map and falls back to the defaults, which hold
 * every enum member.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Utils;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;
using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace RoomsHost.I18N
{
    public class I18NFontValues
    {
        private readonly Dictionary<I18NFonts, I18NFontValue> i18nFontMapDefault = new();
        private Dictionary<I18NFonts, I18NFontValue> i18nFontMap = new();

        
       
        public I18NFontValues()
        {
            // Each enum member X needs a FontFamilyResourceKey named XFontFamily. Enum.Parse
            // throws if that key is missing.
            foreach (var enumName in Enum.GetNames(typeof(I18NFonts)))
            {
                i18nFontMapDefault.Add(Enum.Parse<I18NFonts>(enumName), new I18NFontValue()
                {
                    FontFamily = GetApplicationResourceFontFamily(enumName),
                    FontWeight = FontWeights.Regular
                });
            }
        }

        private FontFamily GetApplicationResourceFontFamily(string name)
        {
            // In the designer no application resources are read; the system message font is used
            // instead.
            if (DesignerUtils.IsInDesignMode)
                return SystemFonts.MessageFontFamily;
            string resourceName = name + "FontFamily";
            return ResourceUtil.GetFontFamilyResource((FontFamilyResourceKey)Enum.Parse(typeof(FontFamilyResourceKey), resourceName));
        }



        internal void SetCultureInfo(CultureInfo cultureInfo)
        {
            var i18nFontMapTemp = new Dictionary<I18NFonts, I18NFontValue>();
            // Any culture whose language is "zh" takes the localized branch, for example zh-CN and
            // zh-HK.
            if (cultureInfo.TwoLetterISOLanguageName != "zh")
            {
                foreach (var enumName in Enum.GetNames(typeof(I18NFonts)))
                {
                    i18nFontMapTemp.Add(Enum.Parse<I18NFonts>(enumName), new I18NFontValue()
                    {
                        FontFamily = GetApplicationResourceFontFamily(enumName),
                        FontWeight = FontWeights.Regular,
                    });
                }
                Log.Instance.Info("I18NFontValues SetCultureInfo set en :" + cultureInfo.Name);
            }
            else
            {

                // These are installed fonts that have a family name in this culture's language. A
                // font whose name is stored as empty is kept as it is; otherwise it is rebuilt
                // from the localized name.
                FontFamily[] supportLocalizedFontFamilys = GetSupportLocalizedFontFamily(cultureInfo);
                FontFamily realLocalizedFontFamily = SystemFonts.MessageFontFamily;
                if (supportLocalizedFontFamilys.Length > 0)
                {
                    // The system message font is preferred when it is in the list, matched either
                    // by Source or by its own name in this language. Otherwise the first supported
                    // font is taken.
                    FontFamily? localizedFontFamily = supportLocalizedFontFamilys.FirstOrDefault(s => s.Source == SystemFonts.MessageFontFamily.Source || (SystemFonts.MessageFontFamily.FamilyNames.TryGetValue(XmlLanguage.GetLanguage(cultureInfo.Name), out string? messageLocalizedName) && !string.IsNullOrEmpty(messageLocalizedName) && s.Source == messageLocalizedName));
                    if (localizedFontFamily is null)
                    {
                        localizedFontFamily = supportLocalizedFontFamilys.FirstOrDefault();
                        if (localizedFontFamily is null)
                        {
                            localizedFontFamily = SystemFonts.MessageFontFamily;
                            Log.Instance.Info("I18NFontValues SetCultureInfo no supportLocalizedFontFamilys use SystemFonts.MessageFontFamily:" + SystemFonts.MessageFontFamily.Source);
                        }
                        else
                        {
                            Log.Instance.Info("I18NFontValues SetCultureInfo use first supportLocalizedFontFamilys:" + localizedFontFamily.Source);
                        }
                    }
                    else
                    {
                        Log.Instance.Info("I18NFontValues SetCultureInfo SystemFonts.MessageFontFamily in supportLocalizedFontFamilys use SystemFonts.MessageFontFamily:" + SystemFonts.MessageFontFamily.Source);
                    }
                    realLocalizedFontFamily = localizedFontFamily;
                }
                else
                {
                    Log.Instance.Info("I18NFontValues SetCultureInfo supportLocalizedFontFamilys = 0 use SystemFonts.MessageFontFamily:" + SystemFonts.MessageFontFamily.Source);
                }
                foreach (var enumName in Enum.GetNames(typeof(I18NFonts)))
                {
                    i18nFontMapTemp.Add(Enum.Parse<I18NFonts>(enumName), new I18NFontValue()
                    {
                        FontFamily = realLocalizedFontFamily,
                        FontWeight = typeof(FontWeights).GetProperty(enumName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)?.GetValue(null) as FontWeight? ?? FontWeights.Regular,
                    });
                }
                
            }
            // The map is filled in a local dictionary and swapped in with one assignment, so a
            // reader sees either the old map or the complete new one.
            i18nFontMap = i18nFontMapTemp;
        }
        public I18NFontValue GetFontValue(I18NFonts i18NFont)
        {
            if (i18nFontMap.TryGetValue(i18NFont, out I18NFontValue? value))
            {
                return value;
            }
            // Used before the first SetCultureInfo call. The default map has an entry for every
            // enum member, so this indexer finds each defined key.
            return i18nFontMapDefault[i18NFont];
        }

        private FontFamily[] GetSupportLocalizedFontFamily(CultureInfo cultureInfo)
        {
            return Fonts.SystemFontFamilies.Select(f =>
            {
                if (f.FamilyNames.TryGetValue(XmlLanguage.GetLanguage(cultureInfo.Name), out string? s))
                {
                    return string.IsNullOrEmpty(s) ? f : new FontFamily(s);
                }
                return null;
            }).Where(f => f != null).ToArray()!;
        }
    }
}

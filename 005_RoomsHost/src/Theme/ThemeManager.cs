/*
 * Switches the app's color theme by swapping one merged resource dictionary in
 * Application.Current.Resources. ApplyTheme formats the theme enum's name into a pack URI for a
 * colors XAML file in RoomsHost.Common. It then passes that URI to ReplaceDictionary, which swaps
 * out the first matching dictionary or appends the new one when none matches.
 */
using Ixvalin;
using RoomsHost.Utils.Base;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace RoomsHost.Theme
{
    public class ThemeManager : RoomsBaseClass
    {
        public static ThemeManager Instance { get; private set; } = new ThemeManager();
        private const string colorsPlacehost = @"pack://application:,,,/RoomsHost.Common;component/Theme/BrushColors/{0}_colors.xaml";
        public void ApplyTheme(ESpringThemeMode themeName)
        {
            LogInfo($"Start! new theme:{themeName}");

            Collection<ResourceDictionary> dictionaries = Application.Current.Resources.MergedDictionaries;
            // For a mode named X, the URI ends in "BrushColors/X_colors.xaml".
            var replaceUri = string.Format(colorsPlacehost, themeName);
            ReplaceDictionary(dictionaries, "Colors", replaceUri);

            LogInfo($"End! new theme:{themeName}");
        }

        private void ReplaceDictionary(Collection<ResourceDictionary> dictionaries, string keyTag, string newUri)
        {
            // This is a case-sensitive substring test on the original source string, and only the
            // first match is used. Every URI built by ApplyTheme contains "BrushColors", so the
            // next call finds and replaces the dictionary added by the previous one.
            ResourceDictionary resourceDictionary = dictionaries.FirstOrDefault(d => d.Source != null && d.Source.OriginalString.Contains(keyTag));
            // Setting Source loads the XAML at once, so a URI that cannot be resolved throws here,
            // before the collection changes.
            ResourceDictionary newDictionary = new ResourceDictionary { Source = new Uri(newUri, UriKind.Absolute) };
            if (resourceDictionary != null)
            {
                int index = dictionaries.IndexOf(resourceDictionary);
                // Replacing in place keeps the dictionary's position. This matters because later
                // merged dictionaries win over earlier ones for the same key.
                dictionaries[index] = newDictionary;
                LogInfo($"Replaced dictionary with keyTag:{keyTag} at index:{index}");
            }
            else
            {
                dictionaries.Add(newDictionary);
                LogInfo($"Added new dictionary with keyTag:" + keyTag);
            }
        }
    }
}

using System.Reflection;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using Ixvalin;
using RoomsHost.Theme;
using Xunit;

namespace RoomsHost.Tests.Common;

public class ThemeResourceTests
{
    /// <summary>
    /// Captures the path under the Common assembly's component root, without ".xaml". For example,
    /// "RoomsHost.Common;component/Theme/Resources.xaml" gives "Theme/Resources", which is then
    /// compared as "theme/resources.baml".
    /// </summary>
    private static readonly Regex CommonDictionary = new(@"RoomsHost\.Common;component/([\w/]+)\.xaml");

    // Names and contents of an assembly's <name>.g.resources (its packed XAML as BAML).
    private static Dictionary<string, byte[]> Packed(Assembly assembly)
    {
        using var reader = new ResourceReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources"));
        var packed = new Dictionary<string, byte[]>();
        var items = reader.GetEnumerator();
        while (items.MoveNext())
        {
            // GetResourceData returns the stored bytes without deserialising them, so each BAML
            // stream stays raw.
            reader.GetResourceData((string)items.Key, out _, out var data);
            packed[(string)items.Key] = data;
        }
        return packed;
    }

    [Fact]
    public void DictionariesThatAppXamlAndThemeManagerLoadArePacked()
    {
        // Common's packed names are the list every reference is checked against.
        var common = Packed(typeof(ThemeManager).Assembly);
        // GetRawConstantValue reads a const field. The string has one placeholder, filled with
        // each mode's name.
        var template = (string)typeof(ThemeManager).GetField("colorsPlacehost", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();
        // ThemeManager's colour dictionaries, and every 005 dictionary that App.xaml or a packed dictionary merges.
        var loaded = Enum.GetValues<ESpringThemeMode>().Select(mode => string.Format(template, mode))
            .Concat(Packed(Assembly.Load("RoomsHost")).Concat(common).Where(r => r.Key.EndsWith(".baml")).Select(r => Encoding.Latin1.GetString(r.Value)))
            .SelectMany(text => CommonDictionary.Matches(text)).Select(m => m.Groups[1].Value.ToLowerInvariant() + ".baml").ToList();

        // Requiring these two names stops an empty or broken scan from passing the final check
        // vacuously.
        Assert.Contains("theme/brushcolors/light_colors.baml", loaded);
        Assert.Contains("theme/resources.baml", loaded);
        // Packed keys are lower-case paths ending in ".baml", which is why matches are lower-cased
        // above.
        Assert.All(loaded, name => Assert.True(common.ContainsKey(name), name + " is not packed"));
    }
}

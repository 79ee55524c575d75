using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace RoomsHost.Common.Extensions;

/// <summary>
/// Texts of the current UI language for XAML:
/// {Binding Multilingual[Key], Source={x:Static extensions:LanguageExtensions.Instance}}.
/// </summary>
public class LanguageExtensions
{
    public static LanguageExtensions Instance { get; } = new LanguageExtensions();

    public MultilingualTexts Multilingual { get; } = new MultilingualTexts();
}

/// <summary>
/// Reads RoomsHost.Common.I18NResources.&lt;culture&gt;.json (an array of {"Key","Value"});
/// a key missing there is looked up in en-US, and a key missing in both is shown as is.
/// </summary>
public class MultilingualTexts
{
    private const string DefaultCulture = "en-US";
    private readonly Dictionary<string, Dictionary<string, string>> tables = new();

    public string this[string key]
    {
        get
        {
            if (Table(CultureInfo.CurrentUICulture.Name).TryGetValue(key, out var text)
                || Table(DefaultCulture).TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }
    }

    private Dictionary<string, string> Table(string cultureName)
    {
        lock (tables)
        {
            if (!tables.TryGetValue(cultureName, out var table))
            {
                table = new Dictionary<string, string>();
                using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream($"RoomsHost.Common.I18NResources.{cultureName}.json");
                if (stream != null)
                {
                    using var document = JsonDocument.Parse(stream);
                    foreach (var item in document.RootElement.EnumerateArray())
                    {
                        table[item.GetProperty("Key").GetString()] = item.GetProperty("Value").GetString();
                    }
                }
                tables[cultureName] = table;
            }
            return table;
        }
    }
}

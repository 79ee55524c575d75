using System.Globalization;
using System.Reflection;
using RoomsHost.I18N;
using RoomsHost.Tests.Common;
using Xunit;

namespace RoomsHost.Tests.App.Infra;

public class I18NTests
{
    public I18NTests() => TestLog.Ensure();

    /// <summary>
    /// Reads one JSON table embedded in the RoomsHost assembly. The resource name must stay
    /// "RoomsHost.I18NResources.{name}.json". If the name does not match, the stream is null and
    /// the reader throws.
    /// </summary>
    private static string Table(string name)
    {
        using var stream = typeof(I18NKeyValues).Assembly.GetManifestResourceStream($"RoomsHost.I18NResources.{name}.json");
        return new StreamReader(stream!).ReadToEnd();
    }

    /// <summary>The tables loaded as SetCultureInfo loads them, with the shipped en-US table.</summary>
    private static I18NKeyValues Load(string nonLocalizedJson, string cultureJson)
    {
        var values = new I18NKeyValues();
        // LoadFromJson is non-public, so it is reached by reflection. It takes the non-localized
        // table, the en-US table and the culture table, in that order. It returns true once all
        // are loaded.
        var load = typeof(I18NKeyValues).GetMethod("LoadFromJson", BindingFlags.NonPublic | BindingFlags.Instance)!;
        Assert.True((bool)load.Invoke(values, new object[] { nonLocalizedJson, Table("en-US"), cultureJson })!);
        return values;
    }

    [Fact]
    public void EveryKeyHasAnEnglishText()
    {
        // "[]" is an empty culture table, so every text must come from the shipped en-US table.
        // The failure message names the key that has no text.
        var values = Load(Table("non-localized"), "[]");
        foreach (I18NKeys key in Enum.GetValues<I18NKeys>())
        {
            Assert.False(string.IsNullOrEmpty(values.GetKeyValue(key).Value), key.ToString());
        }
    }

    [Fact]
    public void CultureTextWinsAndMissingKeysFallBackToEnglish()
    {
        // The culture table also holds a key the enum lacks and an entry with no Value. Loading
        // must still succeed with both present.
        var values = Load("[{\"Key\":\"ButtonOK\",\"Value\":\"OK!\"}]",
            "[{\"Key\":\"VersionInfo\",\"Value\":\"Versión {0}\"},{\"Key\":\"NoSuchKey\",\"Value\":\"x\"},{\"Key\":\"ButtonCancel\"}]");

        Assert.Equal("Versión {0}", values.GetKeyValue(I18NKeys.VersionInfo).Value);
        // An entry with no Value falls back to the English text. It does not blank the key.
        Assert.Equal(Load("[]", "[]").GetKeyValue(I18NKeys.ButtonCancel).Value, values.GetKeyValue(I18NKeys.ButtonCancel).Value);
        Assert.Equal("OK!", values.GetNonLocalizedKeyValue(I18NKeys.ButtonOK).Value);
        // A key found only in the culture table has no non-localized value.
        Assert.Null(values.GetNonLocalizedKeyValue(I18NKeys.VersionInfo));
    }

    /// <summary>
    /// Indexed placeholders take parameters by position, so {1} can come before {0}. A named
    /// "{syrevel_...}" placeholder takes the one parameter given. A placeholder with no matching
    /// parameter stays as written.
    /// </summary>
    [Theory]
    [InlineData("{1} before {0}", new[] { "a", "b" }, "b before a")]
    [InlineData("Waiting for {syrevel_somebody} to share", new[] { "Ann" }, "Waiting for Ann to share")]
    [InlineData("Version {0} of {1}", new[] { "2" }, "Version 2 of {1}")]
    public void PlaceholdersTakeTheirParameters(string template, string[] formatParams, string expected)
    {
        Assert.Equal(expected, I18NKeyValue.Format(template, formatParams));
    }

    [Fact]
    public void BlocksAlternateTextAndParameters()
    {
        // Even items are text and odd items are parameters. An empty string keeps that order when
        // the template starts or ends with a placeholder.
        Assert.Equal(new[] { "Hi ", "Ann", ", see ", "Bob", "!" }, I18NKeyValue.Split("Hi {0}, see {1}!", "Ann", "Bob"));
        Assert.Equal(new[] { "", "raw text", "" }, I18NKeyValue.Split("{syrevel_any}", "raw text"));
    }

    [Theory]
    [InlineData("en-GB", "en-GB")]
    [InlineData("zh-TW", "zh-HK")]
    [InlineData("de-AT", "de-DE")]
    [InlineData("fr-FR", "en-US")]
    [InlineData("xx", "en-US")]
    public void CulturesFallBackToASupportedTable(string requested, string expected)
    {
        // The supported list has no zh-TW, de-AT or fr-FR. An unsupported region falls to a listed
        // culture of the same language. A language with nothing listed falls to en-US.
        var culture = new I18NCulture(new[] { "en-US", "en-GB", "zh-HK", "zh-CN", "de-DE" });
        var fix = typeof(I18NCulture).GetMethod("FixCultureName", BindingFlags.NonPublic | BindingFlags.Instance)!;
        Assert.Equal(expected, fix.Invoke(culture, new object[] { requested }));
    }

    [Theory]
    [InlineData("24h", "en-US", "22:05")]
    [InlineData("12h", "de-DE", "10:05 PM")]
    [InlineData("12h", "", "10:05 PM")]
    public void TimesAreShownInTheRoomsZoneAndHourFormat(string hourFormat, string culture, string expected)
    {
        // 540 minutes is +9 h, so 13:05 UTC is 22:05, or 10:05 PM on the 12-hour clock. The
        // expected 12-hour text is the same for de-DE and the invariant culture.
        var format = new I18NTimeFormat { TimeZone = "Asia/Tokyo", TimeOffset = 540, HourFormat = hourFormat };
        var utc = new DateTime(2024, 1, 1, 13, 5, 0, DateTimeKind.Utc);

        Assert.Equal(expected, format.GetUTCTimeFormat(utc, new CultureInfo(culture), new CultureInfo("en-US")));
    }

    [Fact]
    public void DatesUseTheRoomsZoneAndFallBackToEnglishPatterns()
    {
        var format = new I18NTimeFormat { TimeZone = "Asia/Tokyo", TimeOffset = 540 };
        // 20:00 UTC plus 9 h is 05:00 on 2 January, so the date shown is Tuesday the 2nd, not
        // Monday the 1st. The invariant culture takes the en-US patterns. isFull adds the year.
        var utc = new DateTime(2024, 1, 1, 20, 0, 0, DateTimeKind.Utc);

        Assert.Equal("Tuesday, January 2", format.GetUTCDateFormat(utc, CultureInfo.InvariantCulture, new CultureInfo("en-US")));
        Assert.Equal("Dienstag, 2.Januar 2024", format.GetUTCDateFormat(utc, new CultureInfo("de-DE"), new CultureInfo("en-US"), isFull: true));
    }

    [Theory]
    [InlineData(-330, "GMT-05:30")]
    [InlineData(540, "GMT+09:00")]
    public void TheZoneLabelShowsTheOffset(int offset, string expected)
    {
        // The offset is whole minutes. -330 is -5 h 30 min, shown as GMT-05:30.
        Assert.Equal(expected, new I18NTimeFormat { TimeOffset = offset }.GetCurrentTimeZone());
    }
}

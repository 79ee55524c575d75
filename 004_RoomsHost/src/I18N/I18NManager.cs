/*
 * Keeps the app's localization state in shared static objects: the culture, the string table,
 * fonts and the time format. It decides which language and regional time settings apply.
 * UpdateLocalizationInfo reads the application's regional info and lets a non-blank DebugLanguage
 * override its language. It then either loads mock strings for the long-string code, or applies
 * the language, time zone, hour format and offset, skipping the work when nothing changed.
 * Assigning DebugLanguage reruns that update, and assigning EnablePseudo announces a culture
 * change. The supported culture list comes from the names of the embedded JSON resources, which
 * GetStreamByCultureName opens.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Windows.Markup;
using DranoNex;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;

namespace RoomsHost.I18N;

public static class I18NManager
{
    /// Extra (no RFC 3066) language code for RoomsHost debug
    public const string LongStringLanguage = "long-string";

    private static bool enablePseudo = false;

    public static bool EnablePseudo
    {
        get => enablePseudo;

        // Announces a culture change on every assignment, even when the value is unchanged, unlike
        // DebugLanguage, which reacts only to a real change.
        set
        {
            enablePseudo = value;
            Culture.OnCultureChanged();
        }
    }

    /// <summary>
    /// The resource name array is fetched once at type initialization, but the filters run again on
    /// each enumeration, such as Count() and Join below. For example,
    /// "RoomsHost.I18NResources.en-US.json" becomes "en-US", while the non-localized resource and
    /// any non-JSON resource are left out.
    /// </summary>
    public static IEnumerable<string> SupportCultureList { get; } = Assembly.GetExecutingAssembly()
        .GetManifestResourceNames() // RoomsHost.I18NResources.en-US.json
        .Where(x => x.Contains("RoomsHost.I18NResources")) // RoomsHost.I18NResources.en-US.json
        .Where(x => Path.GetExtension(x) == ".json") // RoomsHost.I18NResources.en-US.json
        .Where(x => x != "RoomsHost.I18NResources.non-localized.json") // RoomsHost.I18NResources.pseudo.json
        .Select(x => x.Replace("RoomsHost.I18NResources.", "")) // en-US.json
        .Select(x => Path.GetFileNameWithoutExtension(x)); // en-US

    /// <summary>
    /// Empty or whitespace means no override; any other value replaces the regional language in
    /// UpdateLocalizationInfo.
    /// </summary>
    private static string debugLang = string.Empty;

    // True while the mock language strings are loaded in KeyValues.
    private static bool isMockLanguageActive = false;

    public static string DebugLanguage
    {
        get => debugLang;
        set
        {
            // Assigning the current value does nothing; a real change logs and immediately reruns
            // UpdateLocalizationInfo, which reads RoomsApplication.Instance.
            if (debugLang != value)
            {
                var oldLang = debugLang;
                debugLang = value;
                Log.Instance.Info($"DebugLanguage changed: [{oldLang}] -> [{value}]");
                UpdateLocalizationInfo();
            }
        }
    }

    public static I18NCulture Culture { get; } = new I18NCulture();
    public static I18NKeyValues KeyValues { get; } = new I18NKeyValues();
    public static I18NFontValues FontValues { get; } = new I18NFontValues();
    public static I18NTimeFormat TimeFormat { get; } = new I18NTimeFormat();

    /// <summary>
    /// Runs before the first use of any member, so the culture starts from the OS UI culture until
    /// regional info is applied.
    /// </summary>
    static I18NManager()
    {
        Log.Instance.Info($"I18NCulture CurrentUICulture {CultureInfo.CurrentUICulture.Name}");
        Log.Instance.Info($"I18NCulture CurrentCulture {CultureInfo.CurrentCulture.Name}");
        Log.Instance.Info($"I18NCulture CurrentThread.CurrentCulture {System.Threading.Thread.CurrentThread.CurrentCulture.Name}");
        Log.Instance.Info($"I18NCulture CurrentThread.CurrentUICulture {System.Threading.Thread.CurrentThread.CurrentUICulture.Name}");
        Culture.CurrentCultureName = CultureInfo.CurrentUICulture.Name;
    }

    public static void UpdateLocalizationInfo()
    {
        var regional = RoomsApplication.Instance.CurrentRegionalInfo;
        // An empty regional language is filled with the current culture name, so later comparisons
        // see a concrete value.
        if (string.IsNullOrEmpty(regional.language))
        {
            regional.language = Culture.CurrentCultureName;
        }

        // For example, DebugLanguage "long-string" selects mock mode whatever the region says,
        // while a blank DebugLanguage uses the fixed-up regional language.
        var appLanguage = !string.IsNullOrWhiteSpace(DebugLanguage) ? DebugLanguage : Culture.FixCultureName(regional.language);

        // check MOCK Language
        var isMockLanguageMode = appLanguage == LongStringLanguage;
        if (isMockLanguageMode)
        {
            // 디버그 모드에서만 JSON 파일의 값을 무시하고 세팅된 mock language의 value로 로케일을 고정한다
            Log.Instance.Info($"UpdateLocalizationInfo MOCK LANGUAGE MODE START: appLanguage=[{appLanguage}], DebugLanguage=[{DebugLanguage}], CurrentCultureName=[{Culture.CurrentCultureName}]");
            // Mock mode skips the time settings and the repeat check entirely; the flag is set so
            // the next non-mock call cannot be skipped and will reload real strings.
            KeyValues.SetMockCultureData(appLanguage);
            Log.Instance.Info("UpdateLocalizationInfo MOCK LANGUAGE: KeyValues.SetMockCultureData completed, now triggering Culture.OnCultureChanged()");
            Culture.OnCultureChanged();
            isMockLanguageActive = true;
            Log.Instance.Info("UpdateLocalizationInfo MOCK LANGUAGE MODE END: Culture.OnCultureChanged() completed");
            return;
        }

        var timeFormat = regional.timeFormat;
        var timeZone = regional.timeZone;
        var timeOffset = regional.timeOffset;

        // All four values must match, outside mock mode, for the update to be skipped; any single
        // change reapplies.
        if (!isMockLanguageActive &&
            appLanguage == Culture.CurrentCultureName &&
            timeZone == TimeFormat.TimeZone &&
            timeFormat == TimeFormat.HourFormat &&
            timeOffset == TimeFormat.TimeOffset)
        {
            Log.Instance.Info($"update repeat regional info");
            return;
        }

        // Falls back to the OS UI culture when no language was resolved. Each time setter below
        // raises TimeFormatChanged only if its own value changed, so one call can raise it up to
        // three times.
        Culture.CurrentCultureName = string.IsNullOrEmpty(appLanguage) ? CultureInfo.CurrentUICulture.Name : appLanguage;
        TimeFormat.HourFormat = timeFormat;
        TimeFormat.TimeZone = timeZone;
        TimeFormat.TimeOffset = timeOffset;
        if (isMockLanguageActive)
        {
            // The culture name may be unchanged, so its setter left the mock strings loaded.
            isMockLanguageActive = false;
            KeyValues.SetCultureInfo(Culture.CurrentCulture);
            Culture.OnCultureChanged();
        }

        Log.Instance.Info($"regional,I18NCulture support cultures Count={SupportCultureList.Count()},Values=({string.Join("|", SupportCultureList)})");
        Log.Instance.Info($"regional,I18NCulture {Culture.CurrentCulture.Name}");
        Log.Instance.Info($"regional,I18NCulture {TimeFormat.TimeZone}, {TimeFormat.HourFormat}, {TimeFormat.TimeOffset}");
    }

    internal static Stream? GetStreamByCultureName(string cultureName)
    {
        var assembly = Assembly.GetExecutingAssembly();
        // GetManifestResourceStream returns null when no resource has that name, for example for
        // an unsupported culture; the caller owns and must dispose a returned stream.
        return assembly.GetManifestResourceStream($"RoomsHost.I18NResources.{cultureName}.json");
    }
}

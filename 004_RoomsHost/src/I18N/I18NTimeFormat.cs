/*
 * Holds the time zone name, UTC offset in minutes and hour format, and raises TimeFormatChanged
 * whenever one of them really changes. It also turns UTC DateTimes into localized date and time
 * strings. Each formatter converts its input from UTC into the zone resolved from TimeZone and
 * TimeOffset. It then looks up per-culture patterns in a fixed table, switching to the default
 * culture, en-US in the short overloads, when the current culture has no entry. The "24h" format
 * prints "HH:mm" in the chosen culture. Otherwise a 12-hour pattern is printed with a separate
 * base culture that supplies the AM/PM designators.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;

namespace RoomsHost.I18N;

public class I18NTimeFormat
{
    /// <summary>
    /// Only this exact string selects 24-hour output; any other value, including empty, gives the
    /// 12-hour pattern.
    /// </summary>
    public const string HOUR_FORMAT_24H = "24h";

    /// <summary>
    /// Raised synchronously from inside the setter that changed, after the new value is stored, so
    /// handlers read the updated state.
    /// </summary>
    public event EventHandler? TimeFormatChanged;

    private string timeZone = string.Empty;
    public string TimeZone
    {
        get
        {
            return timeZone;
        }

        set
        {
            if (timeZone != value)
            {
                timeZone = value;
                OnTimeFormatChanged();
            }
        }
    }

    private string timeFormat = string.Empty;
    /// <summary>
    /// Until regional info is applied, formatting uses this initial offset together with an empty
    /// zone name.
    /// </summary>
    private int timeOffset = GetLocalUTCMinsOffset();

    public int TimeOffset
    {
        get
        {
            return timeOffset;
        }

        set
        {
            if (timeOffset != value)
            {
                timeOffset = value;
                OnTimeFormatChanged();
            }
        }
    }

    public string HourFormat
    {
        get
        {
            return timeFormat;
        }

        set
        {
            if (timeFormat != value)
            {
                timeFormat = value;
                OnTimeFormatChanged();
            }
        }
    }

    public static int GetLocalUTCMinsOffset()
    {
        // BaseUtcOffset ignores daylight saving, and the total minutes are truncated to int; for
        // example, a +05:30 base gives 330.
        return (int)TimeZoneHelper.GetTimeZoneInfoByOlsonNameAndOffsetInMinutes(string.Empty, 0).BaseUtcOffset.TotalMinutes;
    }

    public string GetUTCDateFormat(DateTime dateTime, CultureInfo currentCultureInfo, CultureInfo defaultCultureInfo, bool isFull = false)
    {
        // Cultures missing from the table, such as "de-AT" or a neutral "de", fall back to the
        // default culture, which is then used both for the lookup and for formatting. If the
        // default is also missing, the struct's default has null patterns, so ToString uses its
        // general format.
        if (!timeFormatMap.TryGetValue(currentCultureInfo.Name, out var timeFormatInfo))
        {
            currentCultureInfo = defaultCultureInfo;
            timeFormatInfo = timeFormatMap.GetValueOrDefault(currentCultureInfo.Name);
        }

        // ConvertTimeFromUtc throws for a DateTime whose Kind is Local; Utc and Unspecified inputs
        // are treated as UTC.
        var utcDateTime = TimeZoneInfo.ConvertTimeFromUtc(dateTime, TimeZoneHelper.GetTimeZoneInfoByOlsonNameAndOffsetInMinutes(this.TimeZone, this.TimeOffset));
        if (isFull)
        {
            return utcDateTime.ToString(timeFormatInfo.FullDateFormat, currentCultureInfo); // dddd, d.MMMM yyyy
        }
        else
        {
            return utcDateTime.ToString(timeFormatInfo.DateFormat, currentCultureInfo); // dddd, d.MMMM
        }
    }

    public string GetUTCDateFormat(DateTime dateTime, bool isFull = false)
    {
        // Builds a new en-US CultureInfo on each call to serve as the fallback culture.
        return GetUTCDateFormat(dateTime, I18NManager.Culture.CurrentCulture, new System.Globalization.CultureInfo("en-US"), isFull);
    }

    public string GetCurrentTimeZone()
    {
        // Example: an offset of -330 gives Hours -5 and Minutes -30, printed as "GMT-05:30"; 540
        // gives "GMT+09:00". Only the hour and minute components are printed, so a whole day in
        // the offset would be dropped.
        var offset = TimeSpan.FromMinutes(this.TimeOffset);
        return $"GMT{(offset < TimeSpan.Zero ? "-" : "+")}{Math.Abs(offset.Hours):00}:{Math.Abs(offset.Minutes):00}";
    }

    public string GetUTCTimeFormat(DateTime dateTime, CultureInfo currentCultureInfo, CultureInfo defaultCultureInfo)
    {
        if (!timeFormatMap.TryGetValue(currentCultureInfo.Name, out var timeFormatInfo))
        {
            currentCultureInfo = defaultCultureInfo;
            timeFormatInfo = timeFormatMap.GetValueOrDefault(currentCultureInfo.Name);
        }

        var utcDateTime = TimeZoneInfo.ConvertTimeFromUtc(dateTime, TimeZoneHelper.GetTimeZoneInfoByOlsonNameAndOffsetInMinutes(this.TimeZone, this.TimeOffset));
        // The ':' in a custom pattern is replaced by the culture's time separator, so even 24-hour
        // output depends on the chosen culture.
        if (this.HourFormat == HOUR_FORMAT_24H)
        {
            return utcDateTime.ToString("HH:mm", currentCultureInfo);
        }

        // The designators come from the base culture, not the current one; for example, de-DE at
        // 22:10 prints "10:10 PM" using en-US.
        return utcDateTime.ToString(timeFormatInfo.Time12hFormat, timeFormatInfo.Time12FormatBaseCulture); // PM 10:10
    }

    public string GetUTCTimeFormat(DateTime dateTime)
    {
        return GetUTCTimeFormat(dateTime, I18NManager.Culture.CurrentCulture, new System.Globalization.CultureInfo("en-US"));
    }

    internal void OnTimeFormatChanged()
    {
        TimeFormatChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Keys are exact culture names; the table is built once when the type initializes, and each
    /// entry logs as it is created.
    /// </summary>
    private static readonly Dictionary<string, TimeFormatInfo> timeFormatMap = new()
    {
        { "de-DE", new TimeFormatInfo("dddd, d.MMMM yyyy", "dddd, d.MMMM", "h:mm tt", "en-US") },
        { "en-AU", new TimeFormatInfo("dddd, d MMMM yyyy", "dddd, d MMMM", "h:mm tt", "en-AU") },
        { "en-GB", new TimeFormatInfo("dddd d MMMM yyyy", "dddd d MMMM", "h:mm tt", "en-GB") },
        { "en-US", new TimeFormatInfo("dddd, MMMM d, yyyy", "dddd, MMMM d", "h:mm tt", "en-US") },
        { "es-419", new TimeFormatInfo("dddd, d 'de' MMMM 'de' yyyy", "dddd, d 'de' MMMM", "h:mm tt", "es-419") },
        { "es-ES", new TimeFormatInfo("dddd, d 'de' MMMM 'de' yyyy", "dddd, d 'de' MMMM", "h:mm tt", "es-419") },
        { "fi-FI", new TimeFormatInfo("dddd d. MMMM yyyy", "dddd d. MMMM", "h:mm tt", "fi-FI") },
        { "fr-CA", new TimeFormatInfo("Le dddd d MMMM yyyy", "Le dddd d MMMM", "h:mm tt", "es-419") },
        { "fr-FR", new TimeFormatInfo("dddd d MMMM yyyy", "dddd d MMMM", "h:mm tt", "en-US") },
        { "it-IT", new TimeFormatInfo("dddd d MMMM yyyy", "dddd d MMMM", "h:mm tt", "en-US") },
        { "ja-JP", new TimeFormatInfo("yyyy年MM月d日 dddd", "MM月d日 dddd", "tth:mm", "ja-JP") },
        { "ko-KR", new TimeFormatInfo("yyyy'년' MM'월' d'일' dddd", "MM'월' d'일' dddd", "tt h:mm", "ko-KR") },
        { "nl-NL", new TimeFormatInfo("dddd d MMMM yyyy", "dddd d MMMM", "h:mm tt", "en-US") },
        { "pt-BR", new TimeFormatInfo("dddd, d' de 'MMMM 'de' yyyy", "dddd, d' de 'MMMM", "h:mm tt", "en-US") },
        { "pt-PT", new TimeFormatInfo("dddd, d' de 'MMMM 'de' yyyy", "dddd, d' de 'MMMM", "h:mm tt", "en-US") },
        { "zh-CN", new TimeFormatInfo("yyyy年MM月d日 dddd", "MM月d日 dddd", "tth:mm", "zh-CN") },
        { "zh-HK", new TimeFormatInfo("yyyy年MM月d日 dddd", "MM月d日 dddd", "tth:mm", "zh-HK") },
        { "zh-TW", new TimeFormatInfo("yyyy年MM月d日 dddd", "MM月d日 dddd", "tth:mm", "zh-TW") },
    };

    private struct TimeFormatInfo
    {
        public string FullDateFormat { get; }
        public string DateFormat { get; }
        public string Time12hFormat { get; }
        public CultureInfo Time12FormatBaseCulture { get; }

        public TimeFormatInfo(string fullDateFormat, string dateFormat, string time12Format, string time12FormatBaseCulture)
        {
            FullDateFormat = fullDateFormat;
            DateFormat = dateFormat;
            Time12hFormat = time12Format;
            // GetCultureInfo returns a cached read-only culture and throws
            // CultureNotFoundException for an unknown name, which would fail the type's
            // initialization.
            Time12FormatBaseCulture = CultureInfo.GetCultureInfo(time12FormatBaseCulture);
            Log.Instance.Info($"I18NTimeFormat support DateFormat:{DateFormat} Time12Format:{Time12hFormat} Time12FormatBaseCulture:{Time12FormatBaseCulture.Name}");
        }
    }
}

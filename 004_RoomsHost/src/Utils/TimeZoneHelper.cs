using System;

namespace RoomsHost.Utils
{
    /// <summary>
    /// Turns the time zone that the native core reports (an Olson name and an offset in minutes)
    /// into a TimeZoneInfo.
    /// </summary>
    public static class TimeZoneHelper
    {
        /// <summary>
        /// The zone of that name; a name the system does not know gives a fixed zone of the given
        /// offset; no name and no offset give the local zone.
        /// </summary>
        public static TimeZoneInfo GetTimeZoneInfoByOlsonNameAndOffsetInMinutes(string olsonName, int offsetInMinutes)
        {
            if (!string.IsNullOrEmpty(olsonName)
                && TimeZoneInfo.TryFindSystemTimeZoneById(olsonName, out TimeZoneInfo timeZoneInfo))
            {
                return timeZoneInfo;
            }
            if (string.IsNullOrEmpty(olsonName) && offsetInMinutes == 0)
            {
                return TimeZoneInfo.Local;
            }
            TimeSpan offset = TimeSpan.FromMinutes(offsetInMinutes);
            string id = string.IsNullOrEmpty(olsonName) ? $"UTC{(offset < TimeSpan.Zero ? "-" : "+")}{offset:hh\\:mm}" : olsonName;
            return TimeZoneInfo.CreateCustomTimeZone(id, offset, id, id);
        }

        /// <summary>
        /// Minutes between UTC and the zone now, daylight saving included.
        /// </summary>
        public static double GetMinterDiffWithUTC(string olsonName, int offsetInMinutes)
        {
            return GetTimeZoneInfoByOlsonNameAndOffsetInMinutes(olsonName, offsetInMinutes).GetUtcOffset(DateTime.UtcNow).TotalMinutes;
        }
    }
}

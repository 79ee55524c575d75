namespace RoomsHost.Common.Helpers
{
    /// <summary>
    /// Time stamps for logs and UTC timeout checks.
    /// </summary>
    public static class DateTimeUtil
    {
        private const string LongFormat = "yyyy-MM-dd HH:mm:ss.fff";
        private const string ShortFormat = "HH:mm:ss.fff";

        public static string GetNowLocalTimeStamp() => DateTime.Now.ToString(LongFormat);

        public static string GetNowShortLocalTimeStamp() => DateTime.Now.ToString(ShortFormat);

        public static string GetNowUtcTimeStamp() => DateTime.UtcNow.ToString(LongFormat);

        /// <summary>
        /// Milliseconds since the Unix epoch.
        /// </summary>
        public static long GetUtcTimeStampMilliseconds() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        /// <summary>
        /// The UTC time of a Unix time stamp in milliseconds.
        /// </summary>
        public static DateTime GetDateTimeFromUtcTimestamp(long milliseconds) => DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).UtcDateTime;

        /// <summary>
        /// True once the given milliseconds have passed since the UTC start time.
        /// </summary>
        public static bool CheckUtcTimeoutByMilliseconds(DateTime startUtcTime, double milliseconds) => (DateTime.UtcNow - startUtcTime).TotalMilliseconds >= milliseconds;

        public static bool CheckUtcTimeoutByMinutes(DateTime startUtcTime, double minutes) => CheckUtcTimeoutByMilliseconds(startUtcTime, minutes * 60_000);
    }
}

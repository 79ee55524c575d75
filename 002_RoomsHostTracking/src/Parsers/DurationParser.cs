/*
 * Turns a duration into a tracking value. A TimeSpan becomes its total seconds as a double.
 * Anything NumberParser.IsNumber accepts passes through unchanged, and so does any string.
 */
using System;

namespace RoomsHost.Tracking.Parsers
{
    /// <summary>
    /// 持续时间解析器
    /// </summary>
    internal static class DurationParser
    {
        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="rawDuration">时间长短</param>
        /// <returns>值解析结果</returns>
        public static ValueParseResult Parse(object rawDuration)
        {
            TimeSpan timeSpan;

            switch (rawDuration)
            {
                case null:
                    return ValueParseResult.CreateFail("Can't be null.");

                case TimeSpan _:
                    timeSpan = (TimeSpan)rawDuration;
                    // For example, one minute thirty seconds becomes 90.0.
                    return ValueParseResult.CreateSuccess(timeSpan.TotalSeconds);

                default:
                    if (NumberParser.IsNumber(rawDuration))
                    {
                        return ValueParseResult.CreateSuccess(rawDuration);
                    }

                    break;
            }

            // Reached only for values that are neither null, a TimeSpan nor a number; any string
            // succeeds as is.
            if (rawDuration is string text)
            {
                return ValueParseResult.CreateSuccess(text);
            }

            // All other types fail here, such as a DateTime.
            return ValueParseResult.CreateFail("Expected types are: TimeSpan or number (double, int etc).");
        }
    }
}

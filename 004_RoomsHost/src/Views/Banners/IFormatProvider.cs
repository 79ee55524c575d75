/*
 * Holds the string formatters that banners use for their parameters, exposed as static instances
 * on an interface declared here (not System.IFormatProvider). Each implementation turns one raw
 * value into a sequence that, on every path that completes, holds exactly one display string; none
 * reads formatParams. Some reshape text by dashing, truncating or extracting from parentheses.
 * Others parse a number of seconds and pass the minutes, seconds or hours to an I18NKeys
 * localization lookup. Because every Format is an iterator, no checks run and no exceptions
 * surface until the result is enumerated.
 */
using DranoNex;
using RoomsHost.I18N;

namespace RoomsHost.Views.Banners
{
    // IFormatProvider
    public interface IFormatProvider
    {
        IEnumerable<string> Format(string value, params string[] formatParams);

        public static IFormatProvider BannerMeetingIdConverter { get; } = new BannerMeetingIdConverterProvider();
        public static IFormatProvider BannerUserNameDisplayNameTruncation { get; } = new BannerUserNameDisplayNameTruncationProvider();
        /// <summary>
        /// The explicit 20 equals the default constructor's length, so this instance behaves the
        /// same as BannerUserNameDisplayNameTruncation.
        /// </summary>
        public static IFormatProvider BannerEchoUserNameTruncation { get; } = new BannerUserNameDisplayNameTruncationProvider(20);
        /// <summary>
        /// Despite its name, this extracts the text inside a trailing pair of parentheses rather
        /// than truncating.
        /// </summary>
        public static IFormatProvider BannerDeviceNameTruncation { get; } = new BannerDeviceNameParenProvider();
        public static IFormatProvider BeldavoEventTimeFormat { get; } = new BeldavoEventTimeFormatProvider();
        public static IFormatProvider BeldavoEventIncomingVideoCallFormat { get; } = new BeldavoEventIncomingVideoCallFormatProvider();
        public static IFormatProvider BannerParameterOnOffFormat { get; } = new BannerParameterOnOffFormatProvider();
        public static IFormatProvider BannerWebinarMaxLiveSessionDurationFormat { get; } = new BannerWebinarMaxLiveSessionDurationFormatProvider();
        public static IFormatProvider BannerCalendarUnavalibleFormat { get; } = new BannerCalendarUnavalibleFormatProvider();
        public static IFormatProvider BannerAutoReleaseReservationFormat { get; } = new BannerAutoReleaseReservationFormatProvider();

        /// <summary>
        /// Only 9- or 12-character values are split into groups of three joined by dashes, e.g.
        /// "123456789" becomes "123-456-789". Any other length passes through unchanged.
        /// </summary>
        private class BannerMeetingIdConverterProvider : IFormatProvider
        {
            public IEnumerable<string> Format(string value, params string[] formatParams)
            {
                // A null value is yielded as a null element, not converted to an empty string.
                if (value is null)
                {
                    yield return value!;
                    yield break;
                }

                if (value.Length != 9 && value.Length != 12)
                {
                    yield return value;
                    yield break;
                }

                var meetingId = value.ToString();

                // Index i in 0..Length-1 maps to group key i/3, so the keys are 0..Length/3-1, and
                // key k takes characters 3k to 3k+2. A 12-character value gives four groups.
                var converted = string.Join("-",
                    Enumerable.Range(0, meetingId.Length)
                    .GroupBy(i => i / 3)
                    .Select(g => g.Key)
                    .Select(i => new string(meetingId!.Skip(i * 3).Take(3).ToArray()))
                );

                yield return converted;
            }
        }

        /// <summary>
        /// Values longer than TruncationLength keep TruncationLength-1 characters plus "…", so the
        /// total equals the limit: a 25-character name with limit 20 becomes 19 characters and the
        /// ellipsis. A value exactly at the limit is kept whole. A limit below 1 makes Substring
        /// throw for any longer value.
        /// </summary>
        private class BannerUserNameDisplayNameTruncationProvider : IFormatProvider
        {
            public int TruncationLength { get; private set; }

            public BannerUserNameDisplayNameTruncationProvider()
            {
                this.TruncationLength = 20;
            }

            public BannerUserNameDisplayNameTruncationProvider(int truncationLength)
            {
                this.TruncationLength = truncationLength;
            }

            public IEnumerable<string> Format(string value, params string[] formatParams)
            {
                if (value is null)
                {
                    yield return string.Empty;
                    yield break;
                }

                if (value.Length <= this.TruncationLength)
                {
                    yield return value;
                    yield break;
                }

                yield return value.Substring(0, this.TruncationLength - 1) + "…";
            }
        }

        /// <summary>
        /// For a value ending in ")", scans backward counting parentheses and returns the text
        /// inside the "(" that balances the final ")". "Room (Cam (2))" gives "Cam (2)"; without a
        /// balancing "(", such as "a(b))", the value is returned unchanged.
        /// </summary>
        private class BannerDeviceNameParenProvider : IFormatProvider
        {
            public IEnumerable<string> Format(string value, params string[] formatParams)
            {
                if (value is null)
                {
                    yield return string.Empty;
                    yield break;
                }

                var resultString = value;

                if (value.EndsWith(")"))
                {
                    var unclosedParenCount = 0;
                    for (var ii = value.Length - 1; ii >= 0; --ii)
                    {
                        if (value[ii] == ')') ++unclosedParenCount;
                        else if (value[ii] == '(')
                        {
                            if (--unclosedParenCount == 0)
                            {
                                // The start skips the "(", and the length drops both parentheses:
                                // for "x(ab)", ii is 1, so Substring(2, 2) gives "ab".
                                resultString = value.Substring(ii + 1, value.Length - ii - 2);
                                break;
                            }
                        }
                    }
                }

                yield return resultString;
            }
        }

        /// <summary>
        /// Above 60 seconds the value shows as whole minutes by integer division (125 gives "2");
        /// 60 or fewer shows as seconds. Non-numeric text passes through, and null becomes empty.
        /// </summary>
        private class BeldavoEventTimeFormatProvider : IFormatProvider
        {
            public IEnumerable<string> Format(string value, params string[] formatParams)
            {
                if (int.TryParse(value?.ToString(), out var seconds))
                {
                    if (seconds > 60)
                        yield return I18NKeys.TimeStringMinute.GetLocalizationString((seconds / 60).ToString());
                    else
                        yield return I18NKeys.TimeStringSecond.GetLocalizationString(seconds.ToString());
                }
                else
                {
                    yield return value == null ? string.Empty : value;
                }
            }
        }

        /// <summary>
        /// Unlike the truncation provider, this keeps 20 characters and then appends the ellipsis,
        /// giving 21. A null value throws on enumeration.
        /// </summary>
        private class BeldavoEventIncomingVideoCallFormatProvider : IFormatProvider
        {
            const int INCOMING_CALLER_NAME_LENGTH_MAX = 20;
            const string INCOMING_CALLER_NAME_END = "…";

            public IEnumerable<string> Format(string value, params string[] formatParams)
            {
                if (value.Length > INCOMING_CALLER_NAME_LENGTH_MAX)
                {
                    yield return value.Substring(0, INCOMING_CALLER_NAME_LENGTH_MAX) + INCOMING_CALLER_NAME_END;
                    yield break;
                }

                yield return value;
            }
        }

        /// <summary>
        /// Only exact, case-sensitive "on" and "off" are localized; anything else, null included,
        /// passes through.
        /// </summary>
        private class BannerParameterOnOffFormatProvider : IFormatProvider
        {
            public IEnumerable<string> Format(string value, params string[] formatParams)
            {
                if (value == "on")
                {
                    yield return I18NKeys.BannerParameterOn.GetLocalizationString();
                    yield break;
                }

                if (value == "off")
                {
                    yield return I18NKeys.BannerParameterOff.GetLocalizationString();
                    yield break;
                }

                yield return value;
            }
        }

        private class BannerWebinarMaxLiveSessionDurationFormatProvider : IFormatProvider
        {
            public IEnumerable<string> Format(string value, params string[] formatParams)
            {
                if (int.TryParse(value?.ToString(), out var seconds))
                {
                    // Integer division truncates to whole hours, so 5400 seconds shows "1".
                    yield return (seconds / 3600).ToString();
                }
                else
                {
                    yield return value == null ? string.Empty : value;
                }
            }
        }

        /// <summary>
        /// A non-empty value gains a leading space and parentheses, so "x" gives " (x)". An empty
        /// value is returned as is, and null must not be passed.
        /// </summary>
        private class BannerCalendarUnavalibleFormatProvider : IFormatProvider
        {
            public IEnumerable<string> Format(string value, params string[] formatParams)
            {
                if (value.Length > 0)
                {
                    yield return " (" + value + ")";
                    yield break;
                }

                yield return value;
            }
        }

        private class BannerAutoReleaseReservationFormatProvider : IFormatProvider
        {
            public IEnumerable<string> Format(string value, params string[] formatParams)
            {
                // A failed parse leaves seconds at 0, so null or non-numeric input shows the
                // seconds text with "0". At exactly 60 this shows 1 minute, whereas the event time
                // provider shows 60 seconds.
                int.TryParse(value?.ToString(), out var seconds);
                if (seconds >= 60)
                {
                    yield return I18NKeys.BannerAutoReleaseReservationPartCountdownMin.GetLocalizationString((seconds / 60).ToString());
                }
                else
                {
                    yield return I18NKeys.BannerAutoReleaseReservationPartCountdownSec.GetLocalizationString(seconds.ToString());
                }
            }
        }
    }
}

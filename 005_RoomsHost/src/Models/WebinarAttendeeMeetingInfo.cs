/*
 * Copies webinar meeting details from an Ixvalin.WebinarMeetingInfo and turns the scheduled start
 * string into a UTC DateTime, or null when it is blank. ToString passes the description and title
 * through SensitiveDesensitization before they appear in text.
 */
using RoomsHost.Common.Extensions;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using System;
namespace RoomsHost.Models
{
    public class WebinarAttendeeMeetingInfo
    {
        public DateTime? ScheduledStartTime { get; private set; }
        public string SessionId { get; private set; }
        public string Desc { get; private set; }
        public string Title { get; private set; }
        public void Update(Ixvalin.WebinarMeetingInfo webinarMeetingInfo)
        {
            ScheduledStartTime = ConvertToUTCDateTime(nameof(ScheduledStartTime), webinarMeetingInfo.scheduledStartTime);
            SessionId = webinarMeetingInfo.sessionId;
            Desc = webinarMeetingInfo.des;
            Title = webinarMeetingInfo.title;
        }
        public override string ToString()
        {
            return $"{nameof(ScheduledStartTime)}={ScheduledStartTime}," +
                   $"{nameof(SessionId)}={SessionId}," +
                   $"{nameof(Desc)}={Desc.SensitiveDesensitization()}," +
                   $"{nameof(Title)}={Title.SensitiveDesensitization()}";
        }
        private DateTime? ConvertToUTCDateTime(string name, string dateTimeStr)
        {
            if (StringHelper.IsNullOrEmptyOrWhiteSpace(dateTimeStr))
            {
                Log.Instance.Warn($"{nameof(WebinarAttendeeMeetingInfo)}.{nameof(ConvertToUTCDateTime)}: {name} is null or empty.");
                return null;
            }
            // DateTime.Parse uses the current culture and throws FormatException on text it cannot
            // read. Text without an offset parses with Kind Unspecified, which ToUniversalTime
            // treats as local time. Text with an offset or "Z" is first converted to local time,
            // so the result is the same instant in UTC.
            var dt = DateTime.Parse(dateTimeStr);
            return dt.ToUniversalTime();
        }
    }
}

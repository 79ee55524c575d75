/*
 * Records active-meeting views and meeting ends for an attendee, sending the name of the nested
 * MeetingType enum member as the meetingType value.
 */
using RoomsHost.Extension;
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class WebinarAttendeeTracking
    {
        public void ActiveMeeting(MeetingType meetingType)
        {
            // meetingType is sent as the enum name, such as "BELDAVO".
            DataTracking.Track("Viewed BELDAVO_RoomsHost_activeMeeting Screen", "meetingType", meetingType.ToString());
        }

        /// <param name="meetingType">Webinar/Meeting</param>
        public void EndMeeting(MeetingType meetingType)
        {
            // userRole is always "attendee" and only meetingType varies. Because that value is the
            // enum member's name, renaming a member changes the sent value.
            System.Collections.Concurrent.ConcurrentDictionary<string, object> concurrentDictionary = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
            concurrentDictionary.AddValue("meetingType", meetingType.ToString());
            concurrentDictionary.AddValue("userRole", "attendee");
            DataTracking.Track("BELDAVO_RoomsHost_endMeeting", concurrentDictionary);
        }

        public enum MeetingType
        {
            BELDAVO = 0,
            ELMEREX = 1
        }
    }
}

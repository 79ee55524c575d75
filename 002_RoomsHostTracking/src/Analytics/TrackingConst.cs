/*
 * Holds fixed analytics event names: a lookup from each tracked host event kind to the event name
 * string that is sent, plus two lists of event names kept as plain strings. Both lists are yield
 * iterators, so each read of either property starts a fresh sequence and nothing is cached or
 * shared between readers.
 */
using DranoNex;
using System.Collections.Generic;

namespace RoomsHost.Tracking
{
    public  class TrackingConst
    {
        /// <summary>
        /// Thirteen event kinds are mapped. Reading an unmapped kind through the indexer throws
        /// KeyNotFoundException, whereas TryGetValue returns false. Names are used verbatim, so the
        /// Viewed prefix, the trailing Screen on the home screen name and the RC_ prefix on meeting
        /// minutes are all part of the value.
        /// </summary>
        public static Dictionary<EHostSeganalyticsType, string> TrackingEventTypeMap = new Dictionary<EHostSeganalyticsType, string>()
        {
            { EHostSeganalyticsType.SIGN_IN, "BELDAVO_RoomsHost_SignedIn" },
            { EHostSeganalyticsType.LOGOUT, "BELDAVO_RoomsHost_Logout" },
            { EHostSeganalyticsType.EXIT, "BELDAVO_RoomsHost_Exit" },

            { EHostSeganalyticsType.HOME_SCREEN, "Viewed BELDAVO_RoomsHost_homeScreen Screen" },
            { EHostSeganalyticsType.ACTIVE_MEETING, "Viewed BELDAVO_RoomsHost_activeMeeting" },
            { EHostSeganalyticsType.END_MEETING, "BELDAVO_RoomsHost_endMeeting" },

            { EHostSeganalyticsType.ESCALATE_LOCAL_SHARE, "BELDAVO_RoomsHost_escalateLocalShare" },
            { EHostSeganalyticsType.STOP_LOCAL_SHARE, "BELDAVO_RoomsHost_stopLocalShare" },
            { EHostSeganalyticsType.MOBILE_MEETING_REQUEST, "BELDAVO_RoomsHost_mobileMeetingRequest" },

            { EHostSeganalyticsType.IN_MEETING_SPEAKER_VOLUME, "BELDAVO_RoomsHost_inMeeting_speakerVolume" },
            { EHostSeganalyticsType.MOBILE_CHANGE_VIDEO_AUDIO_STATUS, "BELDAVO_RoomsHost_mobileChangeVideoAudioStatus" },
            { EHostSeganalyticsType.DYNAMIC_E2EE, "BELDAVO_RoomsHost_dynamicE2EE" },
            { EHostSeganalyticsType.PARTICIPANT_MEETING_MINUTES, "RC_inMeeting_participantMeetingMinutes" }
        };

        /// <summary>
        /// Eight of these names exactly equal mapped values above, for example the endMeeting and
        /// dynamicE2EE names. The rest, such as the HDMIshare entry, have no entry in the map.
        /// </summary>
        public static IEnumerable<string> MeetingFullIdWhiteList
        {
            get
            {
                yield return "BELDAVO_RoomsHost_HDMIshare";
                yield return "BELDAVO_RoomsHost_didTerminated";
                yield return "BELDAVO_RoomsHost_dynamicE2EE";
                yield return "BELDAVO_RoomsHost_endMeeting";
                yield return "BELDAVO_RoomsHost_escalateLocalShare";
                yield return "BELDAVO_RoomsHost_inMeeting_audioStatus";
                yield return "BELDAVO_RoomsHost_inMeeting_speakerVolume";
                yield return "BELDAVO_RoomsHost_inMeeting_videoStatus";
                yield return "BELDAVO_RoomsHost_inconsistentCameraStatusAfterJoin";
                yield return "BELDAVO_RoomsHost_isPutBacktoWaiting";
                yield return "BELDAVO_RoomsHost_localShareTerminated";
                yield return "BELDAVO_RoomsHost_meetingSummary";
                yield return "BELDAVO_RoomsHost_mobileChangeVideoAudioStatus";
                yield return "BELDAVO_RoomsHost_mobileMeetingRequest";
                yield return "BELDAVO_RoomsHost_participateBreakoutRoom";
                yield return "BELDAVO_RoomsHost_stopLocalShare";
                yield return "BELDAVO_RoomsHost_waitingResult";
                yield return "Viewed BELDAVO_RoomsHost_SipMeeting Screen";
                yield return "Viewed BELDAVO_RoomsHost_activeMeeting";
            }
        }

        /// <summary>
        /// Its single entry also appears in the whitelist above, so one name can belong to both
        /// lists.
        /// </summary>
        public static IEnumerable<string> MeetingLastSessionList
        {
            get
            {
                yield return "BELDAVO_RoomsHost_isPutBacktoWaiting";
            }
        }
    }
}

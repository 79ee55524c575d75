/*
 * Records invite actions; EnterInvite reuses the toolbar's active-meeting button event with a
 * fixed label.
 */
using RoomsHost.Tracking;

namespace RoomsHost.Analytics.Businesses
{
    public class InviteTracking
    {
        public void EnterInvite()
        {
            DataTracking.Track("BELDAVO_RoomsHost_inMeeting_activeMeetingButton", "tapButton", "invite participant");
        }

        public void InviteByEmail(bool isSuccess)
        {
            // The bool is interpolated, so the sent property is "True" or "False".
            DataTracking.Track("BELDAVO_RoomsHost_invitebyemail", "sent", $"{isSuccess}");
        }

        public void InviteByCompany(bool isSuccess)
        {
            DataTracking.Track("BELDAVO_RoomsHost_inviteParticipantSent", "result", isSuccess ? "success" : "fail");
        }
    }
}

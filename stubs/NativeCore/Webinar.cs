// Stands in for the native meeting core, which cannot be had: the room as a webinar attendee
// (join by link or with an e-mail, leave), reporting the webinar's status as it moves. Once
// connected it waits for the host to start the broadcast, which only the webinar's host can do.
// The calendar's webinars, which the room joins as a panelist, are told from its other meetings.
using System.Net.Mail;
using Ixvalin;

namespace NativeCore;

[NativeBehaviour(typeof(IWebinarAttendeeController))]
internal class WebinarAttendeeController : NativeObject
{
    public void joinWebinarByUrl(string url) => Core.Post(() =>
    {
        if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || uri.Scheme is not ("http" or "https"))
        {
            Keep("WebinarErrorCode", WebinarCode.URLERROR);
            return;
        }
        Notify<IWebinarAttendeeControllerDelegate>(d => d.onPreJoinAttendee(url));
        Join(uri.Segments[^1].Trim('/'));
    });

    public WebinarIxvalinCode joinWithEmail(string email)
    {
        if (!MailAddress.TryCreate(email, out MailAddress address) || address.Address != email)
            return WebinarIxvalinCode.EMAILFORMATINVALID;
        Core.Post(() =>
        {
            Notify<IWebinarAttendeeControllerDelegate>(d => d.onJoinWithEmailUpdated(email));
            Join(Kept<string>("WebinarMeetingId"));
        });
        return WebinarIxvalinCode.SUCCESS;
    }

    private void Join(string webinarId)
    {
        Keep("WebinarErrorCode", WebinarCode.SUCCESS);
        Keep("WebinarStatus", WebinarStatus.CONNECTING);
        Set("WebinarMeetingId", webinarId ?? "");
        Set("IsJoined", true);
        Set("LiveStartTime", Calendar.Now);
        Keep("WebinarMeetingInfo", new WebinarMeetingInfo { sessionId = Guid.NewGuid().ToString("N"), title = webinarId ?? "" });
        Keep("WebinarStatus", WebinarStatus.WAITING_HOST_START);
    }

    public void leaveWebinar() => Core.Post(() =>
    {
        if (!Kept<bool>("IsJoined"))
            return;
        Set("IsJoined", false);
        Keep("WebinarStatus", WebinarStatus.LEAVEBEFOREENDED);
        Notify<IWebinarAttendeeControllerDelegate>(d => d.onLeaveFromController());
        Splash.Next();
    });

    public bool getIsInWebinarMeeting() => Kept<bool>("IsJoined");

    public string getLastSessionId() => Kept<WebinarMeetingInfo>("WebinarMeetingInfo")?.sessionId ?? "";
}

internal partial class RoomApplicationViewModel
{
    /// <summary>A meeting of the calendar whose meetingType names a webinar (WEBINAR_PANELIST, WEBINAR_AUDIENCE).</summary>
    public bool isWebinarMeeting(string meetingid) => Calendar.Day.Any(e => e.meetingId == meetingid && e.meetingType?.StartsWith("WEBINAR_") == true);
}

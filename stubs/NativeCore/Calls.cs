// Stands in for the native meeting core, which cannot be had: the room's calls besides its own
// meetings: SIP calls into other services' meetings of its calendar, and phone calls dialled from
// the touch panel (softphone), with the callee looked up in the directory (contacts.json).
using DranoNex;

namespace NativeCore;

internal static class Calls
{
    private static readonly object s_lock = new();

    public static string SipMeetingId { get; private set; }
    public static string SipType { get; private set; } = "";
    public static string PhoneNumber { get; private set; }
    public static Contact Callee { get; private set; }

    public static bool Busy => SipMeetingId != null || PhoneNumber != null;

    private static string Digits(string number) => new((number ?? "").Where(char.IsAsciiDigit).ToArray());

    /// <summary>Joins a calendar meeting of another service through its SIP gateway.</summary>
    public static bool JoinSip(CalendarEvent e)
    {
        lock (s_lock)
        {
            if (Busy || Meeting.InMeeting)
                return false;
            (SipMeetingId, SipType) = (e.meetingId, e.meetingType ?? "");
        }
        string id = e.meetingId;
        Core.Post(() =>
        {
            NativeObject.Broadcast<IRoomHomeViewModelSink>(s => s.onJoinSipMeeting(id));
            NativeObject.Broadcast<ISipMeetingViewModelSink>(s =>
            {
                s.onJoinSipMeeting(id);
                s.onConnectSipMeeting();
                s.onInSipMeeting();
            });
        });
        return true;
    }

    /// <summary>Dials a number (digits, spaces, +, -, parentheses; three digits at least).</summary>
    public static bool Dial(string number)
    {
        string digits = Digits(number);
        if (digits.Length < 3 || number.Any(c => !char.IsAsciiDigit(c) && !" +-()".Contains(c)))
            return false;
        Contact callee = Contact.All.FirstOrDefault(c => Digits(c.phone) == digits);
        lock (s_lock)
        {
            if (Busy || Meeting.InMeeting)
                return false;
            (PhoneNumber, Callee) = (number, callee);
        }
        Core.Post(() =>
        {
            NativeObject.Broadcast<IRoomSoftphoneViewModelSink>(s =>
            {
                s.onPhoneNumberUpdate(number);
                s.onCalleeNameUpdate(callee?.displayName ?? "");
                s.onRoomExtensionUpdate(callee?.isRoomExtension ?? false);
                s.onManagedCallUpdate(true);
            });
            NativeObject.Broadcast<IRoomHomeViewModelSink>(s => s.onManagedCallUpdate(true));
        });
        return true;
    }

    /// <summary>Ends the SIP call or the phone call.</summary>
    public static bool HangUp()
    {
        string sip, phone;
        lock (s_lock)
        {
            (sip, phone) = (SipMeetingId, PhoneNumber);
            (SipMeetingId, SipType, PhoneNumber, Callee) = (null, "", null, null);
        }
        if (sip == null && phone == null)
            return false;
        Core.Post(() =>
        {
            if (sip != null)
                NativeObject.Broadcast<ISipMeetingViewModelSink>(s => s.onLeaveSipMeeting());
            if (phone == null)
                return;
            NativeObject.Broadcast<IRoomSoftphoneViewModelSink>(s => s.onManagedCallUpdate(false));
            NativeObject.Broadcast<IRoomHomeViewModelSink>(s => s.onManagedCallUpdate(false));
        });
        Splash.Next();
        return true;
    }
}

[NativeBehaviour(typeof(ISipMeetingViewModel))]
internal class SipMeetingViewModel : NativeObject
{
    public string getCurrentSipMeetingType() => Calls.SipType;

    /// <summary>A view model that registers while a SIP call runs is told the call's state.</summary>
    public void init()
    {
        string id = Calls.SipMeetingId;
        if (id != null)
            Core.Post(() => Notify<ISipMeetingViewModelSink>(s =>
            {
                s.onJoinSipMeeting(id);
                s.onConnectSipMeeting();
                s.onInSipMeeting();
            }));
    }
}

[NativeBehaviour(typeof(IRoomSoftphoneViewModel))]
internal class RoomSoftphoneViewModel : NativeObject
{
    public bool getIsManagedCalling() => Calls.PhoneNumber != null;

    public string getPhoneNumber() => Calls.PhoneNumber ?? "";

    public string getCalleeName() => Calls.Callee?.displayName ?? "";

    public bool getIsRoomExtension() => Calls.Callee?.isRoomExtension ?? false;
}

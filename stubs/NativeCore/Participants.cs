// Stands in for the native meeting core, which cannot be had: the live meeting's participants
// (list, lock, moderators to assign), the room's own tiles in the video layouts and the
// invitations sent from the meeting (by e-mail, from the company directory, contacts.json).
using System.Net.Mail;
using DranoNex;

namespace NativeCore;

/// <summary>One person of the company directory (contacts.json).</summary>
internal sealed class Contact
{
    public long id;
    public string displayName;
    public string email;
    public string phone;
    public string subtitle;
    public bool isRoomExtension;

    public static List<Contact> All { get; } = Core.Data<List<Contact>>("contacts.json");

    public static List<Contact> Search(string keyword)
        => All.Where(c => string.IsNullOrEmpty(keyword) || c.displayName.Contains(keyword, StringComparison.OrdinalIgnoreCase)
            || c.email.Contains(keyword, StringComparison.OrdinalIgnoreCase)).ToList();

    public static string Initials(string name)
        => string.Concat(name.Split(' ', StringSplitOptions.RemoveEmptyEntries).Take(2).Select(w => char.ToUpperInvariant(w[0])));

    public ITsInviteContactViewModel View() => NativeObject.Make<ITsInviteContactViewModel>(("Id", id), ("DisplayName", displayName),
        ("InitialsAvatarName", Initials(displayName)), ("Subtitle", subtitle), ("IsRoomExtension", isRoomExtension), ("EmailAddresses", email));
}

/// <summary>The people in the live meeting: the room itself while it is in the meeting.</summary>
internal static class Roster
{
    private const int PageSize = 8;

    private sealed record Person(string Pid, string Name, bool IsMe, bool IsHost);

    private static List<Person> People()
        => Meeting.InMeeting ? new() { new("room-" + (Account.Room?.id ?? 0), Account.Room?.displayName ?? "", true, Meeting.CreatedBySelf) } : new();

    public static int Count => People().Count;

    public static List<IParticipantOperationViewModel> Page(int begin, int pages) => People().Skip(begin * PageSize).Take(pages * PageSize)
        .Select(p => NativeObject.Make<IParticipantOperationViewModel>(("Pid", p.Pid), ("Name", p.Name), ("InitialsAvatarName", Contact.Initials(p.Name)),
            ("Me", p.IsMe), ("Host", p.IsHost), ("RoomExtension", p.IsMe), ("AudioMute", p.IsMe && Meeting.Muted),
            ("VideoMute", p.IsMe && Meeting.VideoMuted), ("ScreenSharing", p.IsMe && Meeting.Sharing))).ToList();

    /// <summary>The others whose name holds the filter: the people who could become moderators.</summary>
    public static List<IParticipantViewModel> Others(string filter) => People()
        .Where(p => !p.IsMe && p.Name.Contains(filter ?? "", StringComparison.OrdinalIgnoreCase))
        .Select(p => NativeObject.Make<IParticipantViewModel>(("Pid", p.Pid), ("Name", p.Name), ("InitialsAvatarName", Contact.Initials(p.Name)))).ToList();

    public static bool Locked { get; set; }

    public static void Changed() => NativeObject.Broadcast<ITsMeetingParticipantsOperationViewModelSink>(s =>
    {
        s.onParticipantsCountUpdated(Count);
        s.onParticipantsListUpdate();
    });
}

/// <summary>
/// The room's own tiles in the layouts while it is in the meeting: its video tile and, while it
/// shares, its share tile. Video frames stay absent.
/// </summary>
internal static class Tiles
{
    private static IViewPortViewModel s_video, s_share;

    /// <summary>New tiles for the meeting the room joins, named as the room is.</summary>
    public static void Make()
    {
        string name = Account.Room?.displayName ?? "";
        var me = NativeObject.Make<IParticipantViewModel>(("Pid", "room-" + (Account.Room?.id ?? 0)), ("ModelId", Account.Room?.id ?? 0L),
            ("Name", name), ("InitialsAvatarName", Contact.Initials(name)), ("Me", true), ("RoomExtension", true));
        (s_video, s_share) = (NativeObject.Make<IViewPortViewModel>(("ViewPortParticiant", me)), NativeObject.Make<IViewPortViewModel>(("ViewPortParticiant", me), ("Share", true)));
    }

    public static IViewPortViewModel Video => Meeting.InMeeting ? s_video : null;

    public static IViewPortViewModel Share => Meeting.InMeeting && Meeting.Sharing ? s_share : null;

    public static List<IViewPortViewModel> All => Video is { } video ? new() { video } : new();

    public static void Gallery(IGalleryViewModelSink s) => s.onViewPortListUpdated(All);

    public static void ActiveSpeaker(IActiveSpeakerViewModelSink s) => s.onActiveViewPortUpdated(Video);

    public static void Filmstrip(IFilmstripViewModelSink s)
    {
        s.onViewPortListUpdated(All);
        s.onActiveViewPortUpdated(Video);
        s.onScreenSharingUpdate(Share != null, false);
        if (Share != null)
            s.onSharingViewPortUpdated(Share);
    }

    public static void ShareContent(IShareContentViewModelSink s)
    {
        if (Share != null)
            s.onShareViewPortUpdated(Share);
    }

    /// <summary>Tells every layout the room's tiles (on join, when sharing starts or stops).</summary>
    public static void Tell()
    {
        if (!Meeting.InMeeting)
            return;
        NativeObject.Broadcast<IGalleryViewModelSink>(Gallery);
        NativeObject.Broadcast<IActiveSpeakerViewModelSink>(ActiveSpeaker);
        NativeObject.Broadcast<IFilmstripViewModelSink>(Filmstrip);
        NativeObject.Broadcast<IShareContentViewModelSink>(ShareContent);
    }

    public static void Muted() => NativeObject.Live<ParticipantViewModel>().Where(p => p.Kept<bool>("Me")).ToList()
        .ForEach(p => p.Notify<IParticipantViewModelSink>(s => s.onAudioUpdate(p.getAudioStatus())));

    public static void VideoOn(bool on) => NativeObject.Live<ViewPortViewModel>().Where(v => !v.Kept<bool>("Share") && v.Kept<IParticipantViewModel>("ViewPortParticiant")?.isMe() == true).ToList()
        .ForEach(v => v.Notify<IViewPortViewModelSink>(s => s.onVideoStateUpdated(on)));
}

/// <summary>A participant a layout shows: the room's own is muted and shares as the meeting holds it.</summary>
[NativeBehaviour(typeof(IParticipantViewModel))]
internal class ParticipantViewModel : NativeObject
{
    public bool isMute() => Kept<bool>("Me") && Meeting.Muted;

    public EAudioStatus getAudioStatus() => isMute() ? EAudioStatus.AUDIO_MUTE : EAudioStatus.AUDIO_NORMAL;

    public bool isScreenSharing() => Kept<bool>("Me") && Meeting.Sharing;
}

/// <summary>A tile: the room's video tile has video while its video is on, its share tile while it shares.</summary>
[NativeBehaviour(typeof(IViewPortViewModel))]
internal class ViewPortViewModel : NativeObject
{
    public bool hasVideo() => Kept<bool>("Share") ? Meeting.Sharing : Kept<IParticipantViewModel>("ViewPortParticiant")?.isMe() == true && !Meeting.VideoMuted;
}

[NativeBehaviour(typeof(IGalleryViewModel))]
internal class GalleryViewModel : NativeObject
{
    public void init() => Core.Post(() => { if (Meeting.InMeeting) Notify<IGalleryViewModelSink>(Tiles.Gallery); });

    public List<IViewPortViewModel> getViewPortList() => Tiles.All;
}

[NativeBehaviour(typeof(IActiveSpeakerViewModel))]
internal class ActiveSpeakerViewModel : NativeObject
{
    public void init() => Core.Post(() => { if (Meeting.InMeeting) Notify<IActiveSpeakerViewModelSink>(Tiles.ActiveSpeaker); });

    public IViewPortViewModel getActiveViewPort() => Tiles.Video;

    public IViewPortViewModel getLocalViewPortViewModel() => Tiles.Video;
}

[NativeBehaviour(typeof(IFilmstripViewModel))]
internal class FilmstripViewModel : NativeObject
{
    public void init() => Core.Post(() => { if (Meeting.InMeeting) Notify<IFilmstripViewModelSink>(Tiles.Filmstrip); });

    public List<IViewPortViewModel> getViewPortList() => Tiles.All;

    public bool isScreenSharing() => Tiles.Share != null;
}

[NativeBehaviour(typeof(IShareContentViewModel))]
internal class ShareContentViewModel : NativeObject
{
    public void init() => Core.Post(() => { if (Meeting.InMeeting) Notify<IShareContentViewModelSink>(Tiles.ShareContent); });

    public IViewPortViewModel getShareViewPort() => Tiles.Share;
}

[NativeBehaviour(typeof(ITsMeetingParticipantsOperationViewModel))]
internal class TsMeetingParticipantsOperationViewModel : NativeObject
{
    public void loadParticipantsList() => Core.Post(() => Notify<ITsMeetingParticipantsOperationViewModelSink>(s =>
    {
        s.onParticipantsCountUpdated(Roster.Count);
        s.onParticipantsListUpdate();
    }));

    public int getParticipantsCount() => Roster.Count;

    public List<IParticipantOperationViewModel> getParticipantsByPageIndex(int beginPageIndex, int pageCount) => Roster.Page(beginPageIndex, pageCount);

    /// <summary>Only the host locks the meeting; the lock shows as a banner.</summary>
    public void lockOrUnlockMeeting(bool allowJoin)
    {
        if (!Meeting.InMeeting || !Meeting.CreatedBySelf || Roster.Locked == !allowJoin)
            return;
        Roster.Locked = !allowJoin;
        Core.Post(() => Banners.Notice(allowJoin ? BeldavoEventName.BeldavoMeetingHostDataNotifyMeetingWasUnlocked : BeldavoEventName.BeldavoMeetingHostDataNotifyMeetingWasLocked));
    }
}

[NativeBehaviour(typeof(ITsMeetingAssignModeratorViewModel))]
internal class TsMeetingAssignModeratorViewModel : NativeObject
{
    private readonly HashSet<string> _checked = new();
    private string _filter = "";

    private List<IParticipantViewModel> Listed => Roster.Others(_filter);

    private void Report() => Core.Post(() => Notify<ITsMeetingAssignModeratorViewModelSink>(s => s.onListUpdate(getCheckedParticipantList())));

    public void loadParticipants() => Report();

    public void search(string filter)
    {
        _filter = filter ?? "";
        Core.Post(() => Notify<ITsMeetingAssignModeratorViewModelSink>(s => s.onIsSearchModelUpdated(_filter.Length > 0)));
        Report();
    }

    public bool getIsSearchModel() => _filter.Length > 0;

    public int numberOfSection() => Listed.Count > 0 ? 1 : 0;

    public EAssignModeratorSectionType sectionType(int section) => EAssignModeratorSectionType.COWORKER;

    public int numberOfRowsInSection(int section) => Listed.Count;

    public IParticipantViewModel cellForRowAtIndex(int section, int index) => Listed.ElementAtOrDefault(index);

    public int count() => Listed.Count;

    public void checkParticipant(string pid)
    {
        if (Roster.Others("").Any(p => p.getPid() == pid))
            _checked.Add(pid);
    }

    public void uncheckParticipant(string pid) => _checked.Remove(pid);

    public bool isParticipantSelectedAsModerator(string pid) => _checked.Contains(pid);

    public long getCheckedCount() => _checked.Count;

    public List<IParticipantViewModel> getCheckedParticipantList() => Roster.Others("").Where(p => _checked.Contains(p.getPid())).ToList();

    public bool isCurrentUserHostOrModerator() => Meeting.InMeeting && Meeting.CreatedBySelf;

    /// <summary>Hands the meeting to the checked people, then the room leaves it.</summary>
    public void assignModerators() => Core.Post(() =>
    {
        bool success = Meeting.InMeeting && _checked.Count > 0;
        Notify<ITsMeetingAssignModeratorViewModelSink>(s => s.onAssignModerator(success));
        if (success)
            Meeting.Leave(Ixvalin.ELeaveMeetingReason.K_BY_ACTION);
    });

    public void assignNoModerator() => leaveMeeting();

    public void leaveMeeting() => Meeting.Leave(Ixvalin.ELeaveMeetingReason.K_BY_ACTION);
}

/// <summary>Invitations sent from the meeting: the core writes the people it would e-mail to the host log.</summary>
internal static class Invitations
{
    public static void Send(IEnumerable<string> emails)
        => Core.Instance<IHostLoggingManager>().writeLog("Invite", ELoggingType.Service, "Invited: " + string.Join(", ", emails), "", nameof(Send), 0);
}

[NativeBehaviour(typeof(ITsRoomInviteByEmailViewModel))]
internal class TsRoomInviteByEmailViewModel : NativeObject
{
    private List<Contact> _found = new();

    public void init() => Core.Post(() => Notify<ITsRoomInviteByEmailViewModelSink>(s => s.onIsAllowInviteUpdated(getIsAllowInvite())));

    public bool getIsAllowInvite() => Meeting.InMeeting;

    /// <summary>The invitation names the meeting, its number and its password.</summary>
    public void getEmailTemplateAsync() => Core.Post(() =>
    {
        if (!Meeting.InMeeting)
        {
            Notify<ITsRoomInviteByEmailViewModelSink>(s => s.onGetEmailInvitationRenderFailed());
            return;
        }
        string name = Meeting.Model.getMeetingName() is { Length: > 0 } title ? title : Core.Instance<Ixvalin.IDynamicBrandController>().getMeetingName("en-US");
        string password = Meeting.Password.Length > 0 ? $"\nPassword: {Meeting.Password}" : "";
        Keep("Subject", $"Invitation: {name}");
        Keep("Content", $"<html><body><pre>{Account.Room?.displayName} invites you to join {name}.\nMeeting ID: {Meeting.Id}{password}</pre></body></html>");
        Keep("EmailInvitationRenderReady", true);
    });

    public void search(string keyword)
    {
        _found = Contact.Search(keyword);
        int count = _found.Count;
        Core.Post(() => Notify<ITsRoomInviteByEmailViewModelSink>(s => s.onSearchResultReady(count)));
    }

    public List<ITsInviteContactViewModel> getSearchResultList(int index, int length) => _found.Skip(index).Take(length).Select(c => c.View()).ToList();

    public void invite(List<string> emailList)
    {
        if (!Meeting.InMeeting)
            return;
        Invitations.Send((emailList ?? new()).Where(e => MailAddress.TryCreate(e, out _)));
    }
}

[NativeBehaviour(typeof(ITsRoomInviteByCompanyViewModel))]
internal class TsRoomInviteByCompanyViewModel : NativeObject
{
    private List<Contact> _found = new();

    public void init() => Core.Post(() => Notify<ITsRoomInviteByCompanyViewModelSink>(s => s.onIsAllowInviteUpdated(getIsAllowInvite())));

    public bool getIsAllowInvite() => Meeting.InMeeting;

    public void search(string keyword)
    {
        _found = Contact.Search(keyword);
        int count = _found.Count;
        Core.Post(() => Notify<ITsRoomInviteByCompanyViewModelSink>(s => s.onSearchResultReady(count)));
    }

    public List<ITsInviteContactViewModel> getSearchResultList(int index, int length) => _found.Skip(index).Take(length).Select(c => c.View()).ToList();

    public void invite(List<long> personIds)
    {
        if (!Meeting.InMeeting)
            return;
        Invitations.Send(Contact.All.Where(c => (personIds ?? new()).Contains(c.id)).Select(c => c.email));
    }
}

// Stands in for the native meeting core, which cannot be had: the room's meeting (join, create,
// leave, end), its live model, the mute, video and share states the in-meeting views show, the
// layout each display shows, the reactions sent into it with their summary and the banners its
// events raise.
using DranoNex;
using Ixvalin;

namespace NativeCore;

/// <summary>The room's one meeting, shared by the meeting objects.</summary>
internal static class Meeting
{
    private static readonly object s_lock = new();
    private static bool s_on;

    public static EAppMainStage MainStage { get; private set; } = EAppMainStage.K_IDEL;
    public static EAppSubStage SubStage { get; private set; } = EAppSubStage.K_HOME;
    public static string Id { get; private set; } = "";
    public static string Password { get; private set; } = "";
    public static bool CreatedBySelf { get; private set; }
    public static ELeaveMeetingReason LeaveReason { get; private set; }
    public static bool Muted { get; private set; }
    public static bool VideoMuted { get; private set; }
    public static bool Sharing { get; private set; }
    public static (int RaiseHand, int SpeedUp, int SlowDown) ReactionSummary { get; private set; }

    /// <summary>The live model: it answers from the state above.</summary>
    public static IBeldavoMeetingModel Model { get; } = Core.Create<IBeldavoMeetingModel>();

    /// <summary>True from a join until the leave, while the stages follow on the core's thread.</summary>
    public static bool InMeeting => s_on;

    public static string NewMeetingId() => Random.Shared.NextInt64(1_000_000_000, 10_000_000_000).ToString();

    public static bool IsValidId(string meetingId) => !string.IsNullOrEmpty(meetingId) && meetingId.All(char.IsAsciiDigit);

    public static IMeetingStage Stage()
    {
        var stage = (NativeObject)Core.Create<IMeetingStage>();
        stage.Keep("MainStage", MainStage);
        stage.Keep("SubStage", SubStage);
        stage.Keep("MeetingId", Id);
        stage.Keep("MeetingType", ERseMeetingType.BELDAVO);
        return (IMeetingStage)stage;
    }

    /// <summary>Starts joining a meeting by its number; the stages follow on the core's thread.</summary>
    public static bool Join(string meetingId, string password, bool createdBySelf)
    {
        lock (s_lock)
        {
            if (!IsValidId(meetingId) || InMeeting || Calls.Busy)
                return false;
            (Id, Password, CreatedBySelf, LeaveReason, Sharing) = (meetingId, password ?? "", createdBySelf, ELeaveMeetingReason.K_UNKNOW, false);
            s_on = true;
        }
        Tiles.Make();
        Core.Post(() =>
        {
            NativeObject.Broadcast<IRoomHomeViewModelSink>(s => s.onMeetingJoin(meetingId));
            Banners.Show(BeldavoEventName.JoinLoading, true);
            MoveTo(EAppMainStage.K_CONNECTING, EAppSubStage.K_JOINING);
            NativeObject.Broadcast<IInmeetingViewModelSink>(s => s.onMeetingState(EMeetingState.Connecting));
            MoveTo(EAppMainStage.K_IN_MEETING, EAppSubStage.K_NORMAL_MEETING);
            Banners.Show(BeldavoEventName.JoinLoading, false);
            Roster.Locked = false;
            Roster.Changed();
            NativeObject.Broadcast<IInmeetingViewModelSink>(s =>
            {
                s.onMeetingState(EMeetingState.InMeeting);
                s.onParticipantCountUpdated(1);
            });
            InmeetingViewModel.TellLayouts();
            Tiles.Tell();
            NativeObject.Broadcast<ITsInMeetingControlPanelViewModelSink>(s =>
            {
                s.onMeetingIdUpdated(meetingId);
                s.onParticipantCountUpdated(1);
                s.onIsHostOrModeratorUpdated(createdBySelf);
            });
        });
        return true;
    }

    /// <summary>Leaves the meeting (ends it for everyone when the room is its host), or the call.</summary>
    public static bool Leave(ELeaveMeetingReason reason)
    {
        if (Calls.Busy)
            return Calls.HangUp();
        lock (s_lock)
        {
            if (!InMeeting)
                return false;
            (LeaveReason, Sharing, s_on) = (reason, false, false);
        }
        Core.Post(() =>
        {
            MoveTo(EAppMainStage.K_IDEL, EAppSubStage.K_HOME);
            NativeObject.Broadcast<IInmeetingViewModelSink>(s =>
            {
                s.onMeetingState(EMeetingState.NotStarted);
                s.onMeetingEnd();
            });
            NativeObject.Broadcast<ITsInMeetingControlPanelViewModelSink>(s => s.onMeetingEnd());
            Roster.Changed();
            if (ReactionSummary != (0, 0, 0))
                TellSummary((0, 0, 0));
        });
        Splash.Next();
        return true;
    }

    /// <summary>Reactions sent into the meeting reach every view of it.</summary>
    public static void React(Action<IRoomsBeldavoMeetingControllerDelegate> report)
    {
        if (InMeeting)
            Core.Post(() => NativeObject.Broadcast(report));
    }

    /// <summary>
    /// The summary of the reactions sent into the meeting (the room's own included) reaches the
    /// in-meeting views.
    /// </summary>
    public static void Summarize(IMeetingReactionModel model)
    {
        if (!InMeeting)
            return;
        (int, int, int) summary = (Count(model, Ixvalin.EReactionAction.RAISE_HAND), Count(model, Ixvalin.EReactionAction.SPEED_UP), Count(model, Ixvalin.EReactionAction.SLOW_DOWN));
        Core.Post(() => TellSummary(summary));
    }

    private static int Count(IMeetingReactionModel model, Ixvalin.EReactionAction action) => model.getReactionCountByAction(action, true);

    private static void TellSummary((int RaiseHand, int SpeedUp, int SlowDown) summary)
    {
        ReactionSummary = summary;
        NativeObject.Broadcast<IInmeetingViewModelSink>(s => s.onReactionSummary(summary.RaiseHand, summary.SpeedUp, summary.SlowDown));
    }

    private static void MoveTo(EAppMainStage main, EAppSubStage sub)
    {
        IMeetingStage old = Stage();
        (MainStage, SubStage) = (main, sub);
        IMeetingStage now = Stage();
        NativeObject.Broadcast<IRoomsBeldavoMeetingControllerDelegate>(d =>
        {
            d.onMeetingStageUpdate(old, now);
            d.onMeetingInfoUpdate(Model);
        });
    }

    public static void SetMuted(bool muted)
    {
        if (Muted == muted)
            return;
        Muted = muted;
        Roster.Changed();
        Tiles.Muted();
        NativeObject.Broadcast<IInmeetingViewModelSink>(s => s.onMuteUpdated(muted));
        NativeObject.Broadcast<ITsInMeetingControlPanelViewModelSink>(s => s.onAudioMuteStatusUpdated(muted));
    }

    public static void SetVideoMuted(bool muted)
    {
        if (VideoMuted == muted)
            return;
        VideoMuted = muted;
        Roster.Changed();
        Tiles.VideoOn(!muted);
        NativeObject.Broadcast<IInmeetingViewModelSink>(s => s.onVideoUpdate(!muted));
        NativeObject.Broadcast<ITsInMeetingControlPanelViewModelSink>(s => s.onVideoMuteStatusUpdated(muted));
    }

    public static void SetSharing(bool sharing)
    {
        if (Sharing == sharing || sharing && !s_on)
            return;
        Sharing = sharing;
        NativeObject.Broadcast<ITsInMeetingControlPanelViewModelSink>(s => s.onShareScreenButtonTextUpdate(sharing));
        Core.Post(() =>
        {
            InmeetingViewModel.TellLayouts();
            Tiles.Tell();
        });
        if (!sharing)
            Banners.Notice(BeldavoEventName.BeldavoEventLocalParticipantStopSharing, Account.Room?.displayName ?? "");
    }
}

[NativeBehaviour(typeof(IRoomsBeldavoMeetingController))]
internal class RoomsBeldavoMeetingController : NativeObject
{
    public IBeldavoMeetingModel getMeetingModel() => Meeting.Model;

    public ERoomParticipantRole getCurrentUserRole() => Meeting.CreatedBySelf ? ERoomParticipantRole.HOST : ERoomParticipantRole.NORMAL;

    public bool joinMeeting(string meetingId) => Meeting.Join(meetingId, "", false);

    public bool joinMeetingWithPwd(string meetingId, string password) => Meeting.Join(meetingId, password, false);

    public void createMeeting() => Meeting.Join(Meeting.NewMeetingId(), "", true);

    public bool leaveMeeting(ELeaveMeetingReason reason) => Meeting.Leave(reason);

    public void endMeeting(ELeaveMeetingReason reason) => Meeting.Leave(Meeting.CreatedBySelf ? ELeaveMeetingReason.K_END_MEETING : reason);

    public void startLocalShare() => Meeting.SetSharing(true);

    public void cancelLocalShare() => Meeting.SetSharing(false);

    public void stopPresentation() => Meeting.SetSharing(false);

    public void pushBulletReaction(string callerSource, List<BulletReaction> reactions)
    {
        if (reactions is { Count: > 0 })
            Meeting.React(d => d.onBulletReactionAdd(reactions));
    }

    public void pushReactionChanged(string callerSource, IMeetingReactionModel model)
    {
        if (model == null)
            return;
        Meeting.React(d => d.onReactionChanged(model));
        Meeting.Summarize(model);
    }
}

[NativeBehaviour(typeof(IBeldavoMeetingModel))]
internal class BeldavoMeetingModel : NativeObject
{
    public IMeetingStage getMeetingStage() => Meeting.Stage();

    public string getMeetingId() => Meeting.Id;

    public string getMeetingName() => Calendar.Day.FirstOrDefault(e => e.meetingId == Meeting.Id)?.title ?? "";

    public string getMeetingPwd() => Meeting.Password;

    public ELeaveMeetingReason getLeaveMeetingReason() => Meeting.LeaveReason;

    public int getMeetingParticipantCount(bool videoOnly, bool includeMe)
        => Meeting.MainStage == EAppMainStage.K_IN_MEETING && includeMe && !(videoOnly && Meeting.VideoMuted) ? 1 : 0;

    public bool isMeetingCreateBySelf() => Meeting.CreatedBySelf;

    public string getDebugInfo()
        => $"meetingId={Meeting.Id}, stage={Meeting.MainStage}/{Meeting.SubStage}, mute={Meeting.Muted}, video={!Meeting.VideoMuted}, share={Meeting.Sharing}";
}

[NativeBehaviour(typeof(IInmeetingViewModel))]
internal class InmeetingViewModel : NativeObject
{
    public void joinMeeting(string meetingId) => Meeting.Join(meetingId, "", false);

    public void leaveMeeting() => Meeting.Leave(ELeaveMeetingReason.K_BY_ACTION);

    public bool isMute() => Meeting.Muted;

    public bool isVideoOn() => !Meeting.VideoMuted;

    public void setAudioMuteStatus(bool status) => Meeting.SetMuted(status);

    public void setVideoMuteStatus(bool status) => Meeting.SetVideoMuted(status);

    public string getMeetingId() => Meeting.Id;

    public bool isLocalSharing() => Meeting.Sharing;

    public int getParticipantCount() => Meeting.Model.getMeetingParticipantCount(false, true);

    public int getReactionSummary(DranoNex.EReactionAction reaction) => reaction switch
    {
        DranoNex.EReactionAction.RAISE_HAND => Meeting.ReactionSummary.RaiseHand,
        DranoNex.EReactionAction.SPEED_UP => Meeting.ReactionSummary.SpeedUp,
        DranoNex.EReactionAction.SLOW_DOWN => Meeting.ReactionSummary.SlowDown,
        _ => 0,
    };

    /// <summary>A view model bound to a display is told the layout that display keeps.</summary>
    public void bindDisplayInfo(string id)
    {
        Set("DisplayId", id ?? "");
        if (Meeting.InMeeting)
            Core.Post(TellLayout);
    }

    private void TellLayout()
    {
        if (!Meeting.InMeeting || !TryGet("DisplayId", out object displayId))
            return;
        DranoNex.EHostMeetingLayoutType layout = LayoutModeSettingController.MeetingLayout((string)displayId);
        Notify<IInmeetingViewModelSink>(s => s.onMeetingLayoutModeChanged(layout, false));
    }

    /// <summary>Tells the in-meeting view models bound to the display (any display when null) its layout.</summary>
    internal static void TellLayouts(string displayId = null)
        => Live<InmeetingViewModel>().Where(vm => displayId == null || vm.Kept<string>("DisplayId") == displayId).ToList().ForEach(vm => vm.TellLayout());
}

[NativeBehaviour(typeof(ITsInMeetingControlPanelViewModel))]
internal class TsInMeetingControlPanelViewModel : NativeObject
{
    public bool getAudioMuteStatus() => Meeting.Muted;

    public void setAudioMuteStatus(bool status) => Meeting.SetMuted(status);

    public bool getVideoMuteStatus() => Meeting.VideoMuted;

    public void setVideoMuteStatus(bool status) => Meeting.SetVideoMuted(status);

    public string getMeetingId() => Meeting.Id;

    public int getParticipantCount() => Meeting.Model.getMeetingParticipantCount(false, true);

    public bool getIsHostOrModerator() => Meeting.InMeeting && Meeting.CreatedBySelf;

    public void leaveMeeting() => Meeting.Leave(ELeaveMeetingReason.K_BY_ACTION);

    public void endMeeting() => Meeting.Leave(Meeting.CreatedBySelf ? ELeaveMeetingReason.K_END_MEETING : ELeaveMeetingReason.K_BY_ACTION);

    public void startShare() => Meeting.SetSharing(true);

    public void stopShare() => Meeting.SetSharing(false);

    public void cancelShare() => Meeting.SetSharing(false);

    public bool isShowStopShareText() => Meeting.Sharing;

    // The room's devices stand in too: those the setting lists (mic, camera, speaker; all when unset).
    public bool getMicDeviceConnectStatus() => HasDevice("mic");

    public bool getVideoDeviceConnectStatus() => HasDevice("camera");

    public bool getSpeakerDeviceConnectStatus() => HasDevice("speaker");

    internal static bool HasDevice(string device)
        => Core.Setting("ROOMSHOST_DEVICES", "mic,camera,speaker").Split(',', StringSplitOptions.TrimEntries).Contains(device);
}

/// <summary>
/// The banners the meeting's events raise (onRoomsUiEvent): a state is shown until the event that
/// ends it hides it; a notice hides itself after the banner time (setBannerTime, else 5 seconds).
/// </summary>
internal static class Banners
{
    private const int NoticeSeconds = 5;
    private static readonly List<RoomsUiEvent> s_current = new();

    public static int Seconds { get; set; }

    public static void Show(BeldavoEventName name, bool show, string param1 = null)
    {
        var uiEvent = new RoomsUiEvent
        {
            name = name.ToString(), type = UiEventType.BANNER, level = UiEventLevel.NORMAL, displayPriority = UiEventDisplayPriority.MEDIUM,
            durationMs = Seconds * 1000, parameters = param1 == null ? new() : new() { ["param1"] = param1 },
        };
        lock (s_current)
        {
            s_current.RemoveAll(e => e.name == uiEvent.name);
            if (show)
                s_current.Add(uiEvent);
        }
        NativeObject.Broadcast<IUiEventSink>(s => s.onRoomsUiEvent(uiEvent, !show));
    }

    public static void Notice(BeldavoEventName name, string param1 = null)
    {
        Show(name, true, param1);
        Task.Delay((Seconds > 0 ? Seconds : NoticeSeconds) * 1000).ContinueWith(_ => Core.Post(() => Show(name, false)));
    }

    public static List<RoomsUiEvent> Current(UiEventType type)
    {
        lock (s_current) { return s_current.Where(e => type == UiEventType.ALL || e.type == type).ToList(); }
    }
}

[NativeBehaviour(typeof(IBannerViewModel))]
internal class BannerViewModel : NativeObject
{
    public List<RoomsUiEvent> getCurrentEvents(UiEventType eventType) => Banners.Current(eventType);

    public void setBannerTime(int second) => Banners.Seconds = second;

    public void resetBannerTime() => Banners.Seconds = 0;
}

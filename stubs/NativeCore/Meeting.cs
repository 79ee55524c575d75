// Stands in for the native meeting core, which cannot be had: the room's meeting (join, create,
// leave, end), its live model, and the mute, video and share states the in-meeting views show.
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

    /// <summary>The live model: it answers from the state above.</summary>
    public static IBeldavoMeetingModel Model { get; } = Core.Create<IBeldavoMeetingModel>();

    /// <summary>True from a join until the leave, while the stages follow on the core's thread.</summary>
    public static bool InMeeting => s_on;

    public static string NewMeetingId() => Random.Shared.NextInt64(1_000_000_000, 10_000_000_000).ToString();

    public static IMeetingStage Stage()
    {
        var stage = (NativeObject)(object)Core.Create<IMeetingStage>();
        stage.Keep("MainStage", MainStage);
        stage.Keep("SubStage", SubStage);
        stage.Keep("MeetingId", Id);
        stage.Keep("MeetingType", ERseMeetingType.BELDAVO);
        return (IMeetingStage)(object)stage;
    }

    /// <summary>Starts joining a meeting by its number; the stages follow on the core's thread.</summary>
    public static bool Join(string meetingId, string password, bool createdBySelf)
    {
        lock (s_lock)
        {
            if (string.IsNullOrEmpty(meetingId) || !meetingId.All(char.IsAsciiDigit) || InMeeting)
                return false;
            (Id, Password, CreatedBySelf, LeaveReason, Sharing) = (meetingId, password ?? "", createdBySelf, ELeaveMeetingReason.K_UNKNOW, false);
            s_on = true;
        }
        Core.Post(() =>
        {
            MoveTo(EAppMainStage.K_CONNECTING, EAppSubStage.K_JOINING);
            NativeObject.Broadcast<IInmeetingViewModelSink>(s => s.onMeetingState(EMeetingState.Connecting));
            MoveTo(EAppMainStage.K_IN_MEETING, EAppSubStage.K_NORMAL_MEETING);
            NativeObject.Broadcast<IInmeetingViewModelSink>(s =>
            {
                s.onMeetingState(EMeetingState.InMeeting);
                s.onParticipantCountUpdated(1);
            });
            NativeObject.Broadcast<ITsInMeetingControlPanelViewModelSink>(s =>
            {
                s.onMeetingIdUpdated(meetingId);
                s.onParticipantCountUpdated(1);
                s.onIsHostOrModeratorUpdated(createdBySelf);
            });
        });
        return true;
    }

    /// <summary>Leaves the meeting (ends it for everyone when the room is its host).</summary>
    public static bool Leave(ELeaveMeetingReason reason)
    {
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
        });
        return true;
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
        NativeObject.Broadcast<IInmeetingViewModelSink>(s => s.onMuteUpdated(muted));
        NativeObject.Broadcast<ITsInMeetingControlPanelViewModelSink>(s => s.onAudioMuteStatusUpdated(muted));
    }

    public static void SetVideoMuted(bool muted)
    {
        if (VideoMuted == muted)
            return;
        VideoMuted = muted;
        NativeObject.Broadcast<IInmeetingViewModelSink>(s => s.onVideoUpdate(!muted));
        NativeObject.Broadcast<ITsInMeetingControlPanelViewModelSink>(s => s.onVideoMuteStatusUpdated(muted));
    }

    public static void SetSharing(bool sharing)
    {
        if (Sharing == sharing || sharing && !s_on)
            return;
        Sharing = sharing;
        NativeObject.Broadcast<ITsInMeetingControlPanelViewModelSink>(s => s.onShareScreenButtonTextUpdate(sharing));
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

    public int getParticipantCount() => Meeting.Model.getMeetingParticipantCount(false, true);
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
}

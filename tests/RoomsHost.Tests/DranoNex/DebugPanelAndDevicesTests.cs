using DranoNex;
using DranoNex.ViewModels;
using Ixvalin;
using Ixvalin.Controllers;
using Ixvalin.Windows;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class DebugPanelAndDevicesTests
{
    [Fact]
    public void DebugPanelJoinsByNumberAsTheHomeDoesAndLeaves()
    {
        using var debug = new DebugPanelViewModel();
        using var home = new RoomHomeViewModel();
        using var controller = new RoomsBeldavoMeetingController();
        var joined = new Calls<string>();
        var stages = new Calls<EAppMainStage>();
        home.OnMeetingJoin += joined.Add;
        controller.OnMeetingStageUpdate += (old, now) => stages.Add(now.getMainStage());

        debug.joinMeeting("12-34");
        debug.joinMeeting("1234567890");
        Assert.Equal("1234567890", joined.Next());
        Assert.Equal(EAppMainStage.K_CONNECTING, stages.Next());
        Assert.Equal(EAppMainStage.K_IN_MEETING, stages.Next());
        debug.leaveMeeting();
        Assert.Equal(EAppMainStage.K_IDEL, stages.Next());
    }

    [Fact]
    public void DebugPanelIssueReportsGoToTheHostLog()
    {
        string documents = Path.Combine(Path.GetTempPath(), "roomshost-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("ROOMSHOST_DOCUMENTS", documents);
        IHostLoggingManager log = IHostLoggingManager.createInstance();
        try
        {
            using var debug = new DebugPanelViewModel();
            log.init();
            debug.sendReportIssue("no audio from the ceiling mic", EReportIssueType.IssueInCall);
            log.clean();
            string text = File.ReadAllText(Directory.GetFiles(Path.Combine(documents, "Logs")).Single());
            Assert.Contains("[ReportIssue]", text);
            Assert.Contains("[IssueInCall] no audio from the ceiling mic", text);
        }
        finally
        {
            log.clean();
            Environment.SetEnvironmentVariable("ROOMSHOST_DOCUMENTS", null);
            Directory.Delete(documents, true);
        }
    }

    [Fact]
    public void LayoutsShowTheRoomsOwnTileAndItsShare()
    {
        using var debug = new DebugPanelViewModel();
        using var inMeeting = new InmeetingViewModel();
        using var toolbar = new TsInMeetingControlPanelViewModel();
        using var share = new ShareContentViewModel();
        var shared = new Calls<IViewPortViewModel>();
        share.OnShareViewPort += shared.Add;

        debug.joinMeeting("1234567890");
        using var gallery = new GalleryViewModel();
        var lists = new Calls<List<IViewPortViewModel>>();
        gallery.OnViewPortList += lists.Add;
        gallery.init();
        IParticipantViewModel room = lists.Next().Single().getViewPortParticiant();
        Assert.True(room.isMe());
        using var participant = new ParticipantViewModel(room);
        var audio = new Calls<EAudioStatus>();
        participant.OnAudioUpdate += audio.Add;
        toolbar.setAudioMuteStatus(true);
        Assert.Equal(EAudioStatus.AUDIO_MUTE, audio.Next());
        toolbar.setAudioMuteStatus(false);

        debug.startHDMISharing();
        Assert.True(inMeeting.isLocalSharing());
        Assert.True(shared.Next().getViewPortParticiant().isScreenSharing());
        debug.leaveMeeting();
        Assert.False(inMeeting.isLocalSharing());
    }

    [Fact]
    public void ASipViewModelRegisteringDuringTheCallIsToldItsState()
    {
        using var panel = new TsHomeControlPanelViewModel();
        using var upcoming = new RoomUpcomingInfoViewModel();
        using var toolbar = new TsInMeetingControlPanelViewModel();
        using var early = new SipMeetingViewModel();
        var inCall = new Calls<bool>();
        early.OnInSipMeeting += () => inCall.Add(true);

        string id = upcoming.getUpcomingInfoList().Single(m => m.sipProvider.Length > 0).meetingId;
        panel.joinScheduleList(panel.getCardViewEventList().Single(c => c.getConferenceData() == id));
        Assert.True(inCall.Next());
        using var late = new SipMeetingViewModel();
        var events = new Calls<string>();
        late.OnJoinSipMeeting += meetingId => events.Add("join " + meetingId);
        late.OnInSipMeeting += () => events.Add("in");
        late.OnLeaveSipMeeting += () => events.Add("left");
        late.init();
        Assert.Equal("join " + id, events.Next());
        Assert.Equal("in", events.Next());
        toolbar.leaveMeeting();
        Assert.Equal("left", events.Next());
    }

    [Fact]
    public void DiagnosisReportsEachCheckAndWhatIsUnavailable()
    {
        Environment.SetEnvironmentVariable("ROOMSHOST_DEVICES", "mic,speaker");
        try
        {
            using var connector = new DiagnosisIssueConnector();
            connector.initialize();
            var progress = new Calls<string>();
            var done = new Calls<(bool, string)>();
            connector.DiagnosisProgress += (sender, e) => progress.Add(e.Message);
            connector.DiagnosisCompleted += (sender, e) => done.Add((e.Success, e.Summary));

            Assert.Matches("^[0-9a-f]{32}$", connector.StartDiagnosis(Ixvalin.DiagnosisType.BasicDiagnosis, false));
            Assert.EndsWith("(local) microphone: ok", progress.Next());
            Assert.EndsWith("(local) camera: unavailable", progress.Next());
            (bool success, string summary) = done.Next();
            Assert.False(success);
            Assert.StartsWith("Unavailable: camera", summary);
            Assert.False(connector.IsDiagnosisRunning());
        }
        finally
        {
            Environment.SetEnvironmentVariable("ROOMSHOST_DEVICES", null);
        }
    }

    [Theory]
    [InlineData(null, "mic", true)]
    [InlineData("camera,speaker", "", false)]
    public void VoiceInputUsesTheMicrophoneTheSettingNames(string devices, string id, bool available)
    {
        Environment.SetEnvironmentVariable("ROOMSHOST_DEVICES", devices);
        try
        {
            using var manager = new VoiceInputDeviceManager();
            manager.Initialize();
            Assert.Equal(id, manager.GetActiveMicrophoneId());
            Assert.Equal(available, manager.IsActiveMicrophoneAvailable());
        }
        finally
        {
            Environment.SetEnvironmentVariable("ROOMSHOST_DEVICES", null);
        }
    }

    [Fact]
    public void UltrasonicPlaysThroughTheHostsProviderUntilStopped()
    {
        using var ultrasonic = new UltrasonicController();
        var states = new Calls<EUltrasonicState>();
        var errors = new Calls<EUltrasonicError>();
        ultrasonic.OnUltrasonicStateChanged += states.Add;
        ultrasonic.OnUltrasonicError += (source, error) => errors.Add(error);
        var speaker = new Speaker();
        ultrasonic.setUltrasonicProvider(speaker);

        ultrasonic.start();
        Assert.Equal(EUltrasonicError.DEVICE_ID_EMPTY, errors.Next());
        Assert.Equal(EUltrasonicState.FAILED, states.Next());
        speaker.Id = "speaker-1";
        ultrasonic.start();
        Assert.Equal(EUltrasonicState.STARTING, states.Next());
        Assert.Equal(EUltrasonicState.PLAYING, states.Next());
        Assert.Equal(0.35, speaker.Gain);
        ultrasonic.stop();
        Assert.Equal(EUltrasonicState.STOPPING, states.Next());
        Assert.Equal(EUltrasonicState.STOPPED, states.Next());
    }

    private sealed class Speaker : UltrasonicProvider
    {
        public string Id = "";
        public double Gain;

        public UltrasonicPlaybackDeviceInfo getPlaybackDeviceInfo() => new() { deviceId = Id, deviceName = "Speaker", systemVolume = 50 };
        public bool getIsSupport(UltrasonicPlaybackDeviceInfo deviceInfo) => true;

        public UltrasonicPlaybackConfig getRuntimePlaybackConfig(UltrasonicPlaybackDeviceInfo deviceInfo, UltrasonicPlaybackConfig defaultConfig)
        {
            defaultConfig.gain = Gain = deviceInfo.systemVolume > 80 ? 0.25 : 0.35;
            return defaultConfig;
        }
    }

    [Fact]
    public void AudioDumpKeepsWhenItWasTurnedOnAndSavesUnderTheDocuments()
    {
        string documents = Path.Combine(Path.GetTempPath(), "roomshost-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("ROOMSHOST_DOCUMENTS", documents);
        try
        {
            using var dump = new AudioDumpController();
            using var debug = new DebugPanelViewModel();
            long before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            dump.setAudioDumpEnable(ERseMeetingType.MeetingTypeUnlink, true);
            debug.setAecDumpEnable(true);
            Assert.InRange(dump.getAudioDumpEnableTimestamp(ERseMeetingType.MeetingTypeUnlink), before, before + 5);
            Assert.True(dump.getAudioDumpEnableTimestamp(ERseMeetingType.BELDAVO) >= before);
            Assert.Equal(Path.Combine(documents, "AudioDump"), dump.getAudioDumpSavePath());

            dump.setAudioDumpEnable(ERseMeetingType.MeetingTypeUnlink, false);
            debug.setAecDumpEnable(false);
            Assert.Equal(0, dump.getAudioDumpEnableTimestamp(ERseMeetingType.MeetingTypeUnlink));
            Assert.Equal("", dump.getAudioDumpSavePath());
        }
        finally
        {
            Environment.SetEnvironmentVariable("ROOMSHOST_DOCUMENTS", null);
            if (Directory.Exists(documents))
                Directory.Delete(documents, true);
        }
    }
}

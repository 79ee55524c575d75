using System.Reflection;
using DranoNex;
using Ixvalin;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Models;
using RoomsHost.Service;
using RoomsHost.Tests.Common;
using RoomsHost.Tests.DranoNex;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.ViewModels.PairingCode;
using RoomsHost.ViewModels.Sip;
using RoomsHost.ViewModels.Toolbar;
using Xunit;

namespace RoomsHost.Tests.App.ViewModels;

[Collection("NativeCore")]
public class JoinedPartsTests
{
    public JoinedPartsTests() => TestLog.Ensure();

    [Theory]
    [InlineData(ESipLayoutUiMode.DominantSpeaker)]
    public void EverySipLayoutShowsAKindTheSipMeetingViewHandles(ESipLayoutUiMode mode)
    {
        var convert = typeof(SipMeetingViewModel).GetMethod("ConvertESipLayoutUiModeToESipVideoViewType", BindingFlags.NonPublic | BindingFlags.Instance);
        var kind = (ESipVideoViewType)convert.Invoke(new SipMeetingViewModel(), new object[] { mode });
        Assert.Contains(kind, new[] { ESipVideoViewType.ActiveSpeakerWithEveryone, ESipVideoViewType.ActiveSpeakerWithoutEveryone,
            ESipVideoViewType.ShareContentWithEveryone, ESipVideoViewType.ShareContentWithoutEveryone });
    }

    [Fact]
    public void TheSipShareContentLayoutShowsTheSharedContent()
    {
        var convert = typeof(SipMeetingViewModel).GetMethod("ConvertESipLayoutUiModeToESipVideoViewType", BindingFlags.NonPublic | BindingFlags.Instance);
        var kind = (ESipVideoViewType)convert.Invoke(new SipMeetingViewModel(), new object[] { ESipLayoutUiMode.ShareContent });
        Assert.Contains(kind, new[] { ESipVideoViewType.ShareContentWithEveryone, ESipVideoViewType.ShareContentWithoutEveryone });
    }

    [Fact]
    public void ThePairingScreenShowsTheCodeTheCoreIssues()
    {
        // Not cleaned: its clean hides the pairing messages, whose localised texts need WPF.
        var viewModel = new PairingCodeViewModel();
        viewModel.Init(new LogTransInfo());
        var codes = new Calls<string>();
        viewModel.ViewModelController.OnPairCodeUpdated += codes.Add;

        // What its start asks for once the screen shows (the window lookup before it needs WPF).
        viewModel.ViewModelController.requestPairCode();
        Assert.Equal(codes.Next(), string.Concat(viewModel.PairingCodes.Select(c => c.Value)));
    }

    /// <summary>The meeting service, initialised, with the calls of its in-meeting status.</summary>
    internal static RoomsBeldavoMeetingService Meeting(out Calls<bool> inMeeting)
    {
        var service = new RoomsBeldavoMeetingService();
        var statuses = new Calls<bool>();
        service.Init();
        service.OnInMeetingStatusChanged += (_, e) => statuses.Add(e.Data);
        inMeeting = statuses;
        return service;
    }

    [Fact]
    public void TheMeetingServiceIsInTheMeetingFromJoinToLeave()
    {
        var service = Meeting(out var inMeeting);
        try
        {
            Assert.True(service.Controller.joinMeeting("1234567890"));
            Assert.True(inMeeting.Next());
            Assert.True(service.IsInMeeting);
            Assert.True(service.Controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION));
            Assert.False(inMeeting.Next());
        }
        finally
        {
            service.Clean();
        }
    }

    [Fact]
    public void TheToolbarShowsTheRoomMutedAndLeavesTheMeeting()
    {
        var service = Meeting(out var inMeeting);
        using var toolbar = new ToolbarViewModel();
        var changed = new Calls<string>();
        toolbar.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        try
        {
            Assert.True(service.Controller.joinMeeting("1234567890"));
            Assert.True(inMeeting.Next());
            toolbar.setAudioMuteStatus(true);
            changed.Next(name => name == nameof(ToolbarViewModel.AudioMuteStatus));
            Assert.True(toolbar.AudioMuteStatus);
            toolbar.setAudioMuteStatus(false);
            toolbar.leaveMeeting();
            Assert.False(inMeeting.Next());
        }
        finally
        {
            service.Clean();
        }
    }

    [Fact]
    public void TheRoomsTileKeepsItsMuteState()
    {
        var service = Meeting(out var inMeeting);
        using var toolbar = new global::DranoNex.ViewModels.TsInMeetingControlPanelViewModel();
        using var gallery = new global::DranoNex.ViewModels.GalleryViewModel();
        var tiles = new Calls<List<IViewPortViewModel>>();
        gallery.OnViewPortList += tiles.Add;
        try
        {
            Assert.True(service.Controller.joinMeeting("1234567890"));
            Assert.True(inMeeting.Next());
            gallery.init();
            var tile = new ParticipantViewModel(tiles.Next().Single().getViewPortParticiant());
            tile.Init(new LogTransInfo());
            tile.Start(new LogTransInfo());
            var audio = new Calls<EAudioStatus>();
            tile.ViewModelController.OnAudioUpdate += audio.Add;
            toolbar.setAudioMuteStatus(true);
            audio.Next();
            Assert.True(tile.IsMute);
            toolbar.setAudioMuteStatus(false);
            audio.Next();
            Assert.False(tile.IsMute);
            tile.Clean(new LogTransInfo());
        }
        finally
        {
            service.Controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION);
            service.Clean();
        }
    }

    [Fact]
    public void AMutedNewSpeakerHidesThePreviousSpeakersName()
    {
        var service = Meeting(out var inMeeting);
        using var toolbar = new global::DranoNex.ViewModels.TsInMeetingControlPanelViewModel();
        using var gallery = new global::DranoNex.ViewModels.GalleryViewModel();
        var tiles = new Calls<List<IViewPortViewModel>>();
        gallery.OnViewPortList += tiles.Add;
        var textual = new TextualParticipantViewModel();
        textual.Init(new LogTransInfo());
        var indicators = new List<SpeakingIndicatorAgrs>();
        textual.OnSpeakingIndicatorUpdated += (_, e) => indicators.Add(e);
        try
        {
            Assert.True(service.Controller.joinMeeting("1234567890"));
            Assert.True(inMeeting.Next());
            gallery.init();
            var room = tiles.Next().Single().getViewPortParticiant();
            toolbar.setAudioMuteStatus(true);
            // The gallery's speaker is another, unmuted participant; then the muted room speaks.
            textual.UpdateSpeaker(new TextualParticipantEventArgs { ParticipantViewModel = gallery.getTextualSpeakingIndicator(), LogTransInfo = new LogTransInfo() });
            int sent = indicators.Count;
            textual.UpdateSpeaker(new TextualParticipantEventArgs { ParticipantViewModel = room, LogTransInfo = new LogTransInfo() });
            Assert.False(indicators.Skip(sent).Single().ShowTextualSpeakingIndicator);
        }
        finally
        {
            textual.Clean(new LogTransInfo());
            toolbar.setAudioMuteStatus(false);
            service.Controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION);
            service.Clean();
        }
    }

    [Fact]
    public void LeavingWithNoModeratorChosenLeavesTheMeeting()
    {
        var service = Meeting(out var inMeeting);
        var moderators = new AssignModeratorViewModel();
        try
        {
            service.Controller.createMeeting();
            Assert.True(inMeeting.Next());
            moderators.Init();
            moderators.LeaveAndAssign();
            Assert.False(inMeeting.Next());
        }
        finally
        {
            moderators.Clean();
            service.Clean();
        }
    }

    [Fact]
    public void TheCrashReportCarriesTheLastLogCallSites()
    {
        RoomsLogHistoryHelper.Instance.Insert("Home.cs", nameof(TheCrashReportCarriesTheLastLogCallSites), 42);
        Assert.Contains($"Home.cs::{nameof(TheCrashReportCarriesTheLastLogCallSites)}:42,", ExceptionInfo.GetAppRuntimeInfo("DispatcherUnhandledException"));
    }

    [Theory]
    [InlineData(ShareGuideType.HDMISHARING, UIShareGuideType.HDMI)]
    public void TheHomeShareGuideShowsTheKindTheCoreAsksFor(ShareGuideType guideType, UIShareGuideType expected)
    {
        var convert = typeof(SipMeetingViewModel).Assembly.GetType("RoomsHost.ViewModels.Meeting.ShareGuideExtension")
            .GetMethod("ToUIShareGuideType", new[] { typeof(ShareGuideType) });
        Assert.Equal(expected, (UIShareGuideType)convert.Invoke(null, new object[] { guideType }));
    }
}

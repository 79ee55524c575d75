using System.Reflection;
using DranoNex;
using Ixvalin;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Models;
using RoomsHost.Service;
using RoomsHost.Tests.Common;
using RoomsHost.Tests.DranoNex;
using RoomsHost.ViewModels.Sip;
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
    public void TheMeetingServiceIsInTheMeetingFromJoinToLeave()
    {
        var service = new RoomsBeldavoMeetingService();
        var statuses = new Calls<bool>();
        service.Init();
        service.OnInMeetingStatusChanged += (_, e) => statuses.Add(e.Data);
        try
        {
            Assert.True(service.Controller.joinMeeting("1234567890"));
            Assert.True(statuses.Next());
            Assert.True(service.IsInMeeting);
            Assert.True(service.Controller.leaveMeeting(ELeaveMeetingReason.K_BY_ACTION));
            Assert.False(statuses.Next());
        }
        finally
        {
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

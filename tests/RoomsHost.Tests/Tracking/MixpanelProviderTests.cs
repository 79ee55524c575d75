using System.Collections.Concurrent;
using System.Reflection;
using System.Text.Json;
using DranoNex.ViewModels;
using MixpanelServer;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service;
using RoomsHost.Tests.Common;
using RoomsHost.Tracking;
using Xunit;

namespace RoomsHost.Tests.Tracking;

/// <summary>
/// Shares the "Mixpanel" collection because both classes set MixpanelConfig.Global.
/// </summary>
[Collection("Mixpanel")]
public class MixpanelProviderTests : IDisposable
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);
    private readonly AnalyticsServer _server = new AnalyticsServer();
    private readonly MixpanelAnalyticsInjectProvider _provider;

    public MixpanelProviderTests()
    {
        TestLog.Ensure();
        // xUnit builds a new instance per test, so each test has its own server and provider.
        MixpanelConfig.Global.BaseUrl = _server.BaseUrl;
        // Created, initialised and registered as 004's DataTrackingService does.
        _provider = new MixpanelAnalyticsInjectProvider();
        _provider.Init();
        var providerService = new CommonProviderUIService();
        providerService.Init();
        providerService.SetAnalyticsDataProvider(_provider.MixpanelData);
        providerService.SetAnalyticsProvider(_provider);
    }

    public void Dispose() => _server.Dispose();

    /// <summary>
    /// Pairs become entries: Props("a", "1", "b", "2") gives {a: 1, b: 2}. An odd count leaves a
    /// one-item last chunk, and p[1] throws.
    /// </summary>
    private static Dictionary<string, string> Props(params string[] pairs)
        => pairs.Chunk(2).ToDictionary(p => p[0], p => p[1]);

    private JsonElement Tracked(string eventName)
    {
        // Single fails if the event came twice or not at all within Wait.
        var messages = _server.WaitForMessages(1, Wait);
        return messages.Single(m => m.Endpoint == "track" && m.Data.GetProperty("event").GetString() == eventName).Data.GetProperty("properties");
    }

    [Fact]
    public void AnEventTheHostTracksReachesTheServerThroughTheCore()
    {
        // Goes through DataTrackingService, so the path through the core is covered, not only the
        // provider.
        var service = new DataTrackingService();
        service.Init();
        try
        {
            service.Track("BELDAVO_RoomsHost_SignedIn", new ConcurrentDictionary<string, object> { ["type"] = "pair sign in" });
            Assert.Equal("pair sign in", Tracked("BELDAVO_RoomsHost_SignedIn").GetProperty("type").GetString());
        }
        finally
        {
            // Cleaned in finally so a failed assert does not leave tracking on for later tests.
            service.Clean();
        }
    }

    [Fact]
    public void TrackedEventArrivesWithBaseDataAndSuperProperties()
    {
        _provider.registerSuperProperties(Props("roomName", "Room A"));
        _provider.track("BELDAVO_RoomsHost_SignedIn", Props("type", "pair sign in"));

        var properties = Tracked("BELDAVO_RoomsHost_SignedIn");
        // Messages[0] holds only if the track post is the only message so far.
        Assert.Equal("?ip=0", _server.Messages[0].Query);
        Assert.Equal("pair sign in", properties.GetProperty("type").GetString());
        Assert.Equal("Room A", properties.GetProperty("roomName").GetString());
        Assert.Equal(RoomsHostManagerService.MixpanelTestToken, properties.GetProperty("token").GetString());
        Assert.Equal("BELDAVO Rooms Host Windows", properties.GetProperty("mp_lib").GetString());
        Assert.Equal(CommonServiceCenter.ApplicationService.GetHostAppVersion(), properties.GetProperty("$app_version_string").GetString());
        Assert.True(Guid.TryParse(properties.GetProperty("$insert_id").GetString(), out _));
        // "time" is in Unix milliseconds and must fall within the last minute.
        Assert.InRange(properties.GetProperty("time").GetInt64(), DateTimeOffset.UtcNow.AddMinutes(-1).ToUnixTimeMilliseconds(), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
    }

    [Fact]
    public void IdentifyAndGroupReachEngageAndGroupsAndTheIdentityStampsLaterEvents()
    {
        // Identify comes before track, so the later event must carry the identified id.
        _provider.identify("room-7", Props("name", "Room 7"));
        _provider.group("acc-1", Props("plan", "pro"));
        _provider.track("BELDAVO_RoomsHost_Exit", Props());

        // Four messages: the $identify event, engage, groups and the Exit event.
        var messages = _server.WaitForMessages(4, Wait);
        var identify = messages.Single(m => m.Endpoint == "track" && m.Data.GetProperty("event").GetString() == "$identify").Data.GetProperty("properties");
        Assert.Equal("room-7", identify.GetProperty("$identified_id").GetString());
        // $anon_id is the anonymous id held before identify.
        Assert.Equal(_provider.MixpanelData.AnonymousId, identify.GetProperty("$anon_id").GetString());
        var people = messages.Single(m => m.Endpoint == "engage").Data;
        Assert.Equal("room-7", people.GetProperty("$distinct_id").GetString());
        Assert.Equal("Room 7", people.GetProperty("$set").GetProperty("name").GetString());
        var group = messages.Single(m => m.Endpoint == "groups").Data;
        // The group key is "rcAccountId" whatever group receives.
        Assert.Equal("rcAccountId", group.GetProperty("$group_key").GetString());
        Assert.Equal("acc-1", group.GetProperty("$group_id").GetString());
        Assert.Equal("pro", group.GetProperty("$set").GetProperty("plan").GetString());
        var exit = Tracked("BELDAVO_RoomsHost_Exit");
        Assert.Equal("room-7", exit.GetProperty("distinct_id").GetString());
        Assert.Equal("room-7", exit.GetProperty("$user_id").GetString());
    }

    /// <summary>
    /// Gives the native core's room application the call and session ids that a joined meeting
    /// leaves, kept in the core stand-in as its own setters keep values.
    /// </summary>
    private static void NativeKeeps(string key, string value)
    {
        // Reaches the private m_source of the singleton and its non-public Set by name. A rename
        // fails at run time, not at build.
        var source = typeof(RoomApplicationViewModel).GetField("m_source", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UIRoomApplicationViewModel.Instance);
        source.GetType().GetMethod("Set", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(source, new object[] { key, value });
    }

    /// <summary>
    /// Lower-case "beldavo" still counts as a meeting and gets the current session.
    /// isPutBacktoWaiting gets the last session. Exit and SIP meetings get neither.
    /// </summary>
    [Theory]
    [InlineData("BELDAVO_RoomsHost_endMeeting", "beldavo", "session-now")]
    [InlineData("BELDAVO_RoomsHost_isPutBacktoWaiting", "BELDAVO", "session-before")]
    [InlineData("BELDAVO_RoomsHost_Exit", "BELDAVO", null)]
    [InlineData("BELDAVO_RoomsHost_endMeeting", "SIP", null)]
    public void OnlyWhitelistedBeldavoMeetingEventsGetMeetingFullIdAndSessionId(string eventName, string meetingType, string sessionId)
    {
        // Set before track, so the stamped properties can come from them.
        NativeKeeps("LastBeldavoCallId", "call-42");
        NativeKeeps("CurrentSessionId", "session-now");
        NativeKeeps("LastSessionId", "session-before");
        _provider.track(eventName, Props("meetingType", meetingType));

        var properties = Tracked(eventName);
        // Both properties must be present together or absent together.
        Assert.Equal(sessionId != null, properties.TryGetProperty("meetingFullId", out var fullId));
        Assert.Equal(sessionId != null, properties.TryGetProperty("sessionID", out var session));
        if (sessionId != null)
        {
            Assert.Equal("call-42", fullId.GetString());
            Assert.Equal(sessionId, session.GetString());
        }
    }

    [Fact]
    public void AMessageWhoseHandlerThrowsDoesNotStopTheMessagesAfterIt()
    {
        var handled = new BlockingCollection<string>();
        using var processor = new MessageProcessor<string>(message =>
        {
            if (message == "first")
            {
                throw new InvalidOperationException("handler failed");
            }
            handled.Add(message);
        });
        processor.EnqueueMessage("first");
        processor.EnqueueMessage("second");

        // "second" must arrive within Wait although the handler threw on "first".
        Assert.True(handled.TryTake(out var next, Wait));
        Assert.Equal("second", next);
    }

    [Fact]
    public void NothingIsSentWhileTrackingIsOff()
    {
        // Never initialised, so track must send nothing.
        var uninitialised = new MixpanelAnalyticsInjectProvider();
        uninitialised.track("BELDAVO_RoomsHost_Exit", Props());
        // After Clean, neither track nor screen may send.
        _provider.Clean();
        _provider.track("BELDAVO_RoomsHost_Exit", Props());
        _provider.screen("BELDAVO_RoomsHost_homeScreen", Props());

        // Absence can only be awaited to a timeout, so one second is waited, not Wait.
        Assert.Empty(_server.WaitForMessages(1, TimeSpan.FromSeconds(1)));
    }
}

using RoomsHost.Event;
using Xunit;

namespace RoomsHost.Tests.Common;

public class EventBusTests
{
    public EventBusTests() => TestLog.Ensure();

    [Fact]
    public void PublishedEventReachesItsSubscriberOnlyUntilRemoved()
    {
        var signIn = new object();
        var logout = new object();
        var received = new List<(object, RoomsEvent)>();
        // RoomsEventManager is static and handlers outlive the test, which is why both are removed
        // at the end.
        RoomsEventManager.AddHandler(signIn, RoomsEventType.SignInSuccess, (r, e) => received.Add((r, e)));
        RoomsEventManager.AddHandler(logout, RoomsEventType.Logout, (r, e) => received.Add((r, e)));
        // A second registration of the same recipient and type is ignored, not doubled.
        RoomsEventManager.AddHandler(signIn, RoomsEventType.SignInSuccess, (r, e) => received.Add((r, e)));

        // Values passed after the event type become its Arguments array.
        RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.SignInSuccess, "room-1"));

        var (recipient, roomsEvent) = Assert.Single(received);
        Assert.Same(signIn, recipient);
        Assert.Equal(RoomsEventType.SignInSuccess, roomsEvent.EventType);
        Assert.Equal(new object[] { "room-1" }, roomsEvent.Arguments);

        RoomsEventManager.RemoveHandler(signIn, RoomsEventType.SignInSuccess);
        RoomsEventManager.Publish(RoomsEventType.SignInSuccess);
        Assert.Single(received);
        // Without a type, every handler of that recipient is removed.
        RoomsEventManager.RemoveHandler(logout);
    }
}

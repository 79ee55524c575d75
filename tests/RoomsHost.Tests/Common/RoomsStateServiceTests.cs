using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.Utils.Logger;
using Xunit;

namespace RoomsHost.Tests.Common;

public class RoomsStateServiceTests
{
    public RoomsStateServiceTests() => TestLog.Ensure();

    [Fact]
    public void MainViewChangeSetsDefaultSubViewAndIsPublishedForThePrimaryWindowOnly()
    {
        var service = new RoomsStateService();
        var published = new List<RoomsMainView>();
        service.RoomsMainViewChanged += (_, e) => published.Add(e.Data);

        service.ChangeRoomsMainView(new LogTransInfo(), true, RoomsMainView.HomeView);
        service.ChangeRoomsMainView(new LogTransInfo(), true, RoomsMainView.HomeView);
        service.ChangeRoomsMainView(new LogTransInfo(), false, RoomsMainView.SipMeetingView);

        Assert.Equal(new[] { RoomsMainView.HomeView }, published);
        Assert.Equal(RoomsSubView.HomeView_Default, service.RoomsStatePrimaryWindow.CurrentRoomsSubView);
        Assert.False(service.IsInMeetingView);

        service.ChangeRoomsMainView(new LogTransInfo(), true, RoomsMainView.BeldavoMeetingView);
        Assert.True(service.IsInMeetingView);
        Assert.Equal(RoomsMainView.HomeView, service.RoomsStatePrimaryWindow.LastRoomsMainView);
    }

    [Fact]
    public void SubViewRevertsOnlyFromTheViewThatIsStillShown()
    {
        var service = new RoomsStateService();
        service.ChangeRoomsMainView(new LogTransInfo(), true, RoomsMainView.HomeView);
        service.ChangeRoomsSubView(new LogTransInfo(), true, RoomsSubView.HomeView_PhoneCall);

        service.RevertRoomsSubView(new LogTransInfo(), true, RoomsSubView.HomeView_Default);
        Assert.Equal(RoomsSubView.HomeView_PhoneCall, service.RoomsStatePrimaryWindow.CurrentRoomsSubView);
        service.RevertRoomsSubView(new LogTransInfo(), true, RoomsSubView.HomeView_PhoneCall);
        Assert.Equal(RoomsSubView.HomeView_Default, service.RoomsStatePrimaryWindow.CurrentRoomsSubView);
    }

    [Fact]
    public void InteractiveModeCanSwitchBackAndRepeatsAreIgnored()
    {
        var service = new RoomsStateService();
        var published = new List<RoomsInteractiveMode>();
        service.RoomsInteractiveModelChanged += (_, e) => published.Add(e.Data);

        service.ChangeRoomsInteractiveModel(new LogTransInfo(), RoomsInteractiveMode.TouchRooms);
        service.ChangeRoomsInteractiveModel(new LogTransInfo(), RoomsInteractiveMode.TouchRooms);
        service.ChangeRoomsInteractiveModel(new LogTransInfo(), RoomsInteractiveMode.StandardRooms);
        service.ChangeRoomsInteractiveModel(new LogTransInfo(), RoomsInteractiveMode.TouchRooms);

        Assert.Equal(new[] { RoomsInteractiveMode.TouchRooms, RoomsInteractiveMode.StandardRooms, RoomsInteractiveMode.TouchRooms }, published);
        Assert.Equal(RoomsInteractiveMode.TouchRooms, service.CurrentRoomsInteractiveMode);
        Assert.Equal(RoomsInteractiveMode.StandardRooms, service.LastRoomsInteractiveMode);
    }

    [Fact]
    public void BusinessModeCanSwitchBackAndRepeatsAreIgnored()
    {
        var service = new RoomsStateService();
        var published = new List<RoomsBusinessMode>();
        service.RoomsBusinessModeChanged += (_, e) => published.Add(e.Data);

        service.ChangeRoomsBusinessMode(new LogTransInfo(), RoomsBusinessMode.MeetingRooms);
        service.ChangeRoomsBusinessMode(new LogTransInfo(), RoomsBusinessMode.DigitalSignageOnlyRooms);
        service.ChangeRoomsBusinessMode(new LogTransInfo(), RoomsBusinessMode.MeetingRooms);
        service.ChangeRoomsBusinessMode(new LogTransInfo(), RoomsBusinessMode.MeetingRooms);

        Assert.Equal(new[] { RoomsBusinessMode.MeetingRooms, RoomsBusinessMode.DigitalSignageOnlyRooms, RoomsBusinessMode.MeetingRooms }, published);
        Assert.Equal(RoomsBusinessMode.MeetingRooms, service.CurrentRoomsBusinessMode);
    }
}

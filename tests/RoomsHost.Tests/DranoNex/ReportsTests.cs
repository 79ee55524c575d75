using Ixvalin;
using Ixvalin.Controllers;
using Xunit;

namespace RoomsHost.Tests.DranoNex;

[Collection("NativeCore")]
public class ReportsTests
{
    [Fact]
    public void StatisticsArePulledThroughTheDelegateUntilClean()
    {
        using var controller = new HostStatisticsController();
        var triggers = new Calls<bool>();
        var pulls = new Calls<long>();
        controller.OnTriggerUpdated += triggers.Add;
        controller.OnProvideNetworkData += intervalMs =>
        {
            pulls.Add(intervalMs);
            return new StatisticsNetworkData();
        };

        controller.initialize();
        Assert.False(triggers.Next());
        Assert.True(pulls.Next() > 0);
        controller.clean();
        Assert.True(triggers.Next());
        Assert.Equal(2, controller.provideBuiltInParticipantData(new List<long> { 11, 12 }).Count);
    }
}

using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Helpers;
using RoomsHost.Common.Models;
using RoomsHost.Service;
using RoomsHost.Utils.Logger;
using Xunit;

namespace RoomsHost.Tests.Common;

[Collection("NativeCore")]
public class AutoTestServiceTests
{
    [Fact]
    public async Task TestRequestReachesTheHandlersOfItsCommandAndIsAnswered()
    {
        TestLog.Ensure();
        // Port 0 lets the system pick a free loopback port; the listener is stopped at once so the
        // service can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // Set before Init so the service listens on the chosen port.
        Environment.SetEnvironmentVariable(RoomsAutoTestService.PortSetting, port.ToString());
        var service = new MockAutoTestService();
        service.Init();
        // Plain objects serve as recipients so Assert.Same can tell which registration received
        // the request.
        var signIn = new object();
        var viewPort = new object();
        var received = new ConcurrentQueue<(object, MockAutoTestCommandEntity)>();
        service.AddRegisterAutoTestEvent(new LogTransInfo(), signIn, MockAutoTestCommand.PluginAccount, (r, e) => received.Enqueue((r, e.Data)));
        service.AddRegisterAutoTestEvent(new LogTransInfo(), viewPort, MockAutoTestCommand.PrintVideoResolution, (r, e) => received.Enqueue((r, e.Data)));
        using var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}/") };
        try
        {
            // NavigateToEnterAccountView arrives as the PluginAccount command, and query values
            // such as tid pass through in Values.
            HttpResponseMessage answer = await http.GetAsync("?command=NavigateToEnterAccountView&tid=7");
            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
            var (recipient, entity) = Assert.Single(received);
            Assert.Same(signIn, recipient);
            Assert.Equal(MockAutoTestCommand.PluginAccount, entity.AutoTestCommand);
            Assert.Equal("7", entity.Values["tid"]);
            Assert.Equal("127.0.0.1", entity.Host);

            // Once its recipient is removed, PluginAccount is still answered OK but reaches no
            // handler; an unknown command is answered BadRequest.
            service.RemoveRegisterEvent(new LogTransInfo(), signIn);
            Assert.Equal(HttpStatusCode.OK, (await http.GetAsync("?command=PluginAccount")).StatusCode);
            Assert.Single(received);
            Assert.Equal(HttpStatusCode.BadRequest, (await http.GetAsync("?command=Dance")).StatusCode);
        }
        finally
        {
            service.Clean();
            // Cleared so later tests do not pick up this port.
            Environment.SetEnvironmentVariable(RoomsAutoTestService.PortSetting, null);
        }
    }
}

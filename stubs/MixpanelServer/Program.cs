// Starts the analytics server stand-in: dotnet run --project stubs/MixpanelServer -- [port] (8090 when none is given)
using MixpanelServer;

var port = args.Length > 0 ? int.Parse(args[0]) : 8090;
using var server = new AnalyticsServer(port);
server.Received = message => Console.WriteLine($"/{message.Endpoint}{message.Query} {message.Data.GetRawText()}");
Console.WriteLine($"Analytics stand-in listening on {server.BaseUrl}; set ROOMSHOST_MIXPANEL_URL={server.BaseUrl}. Ctrl+C stops.");
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
stop.Wait();

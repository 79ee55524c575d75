// Starts the sign-in pages stand-in: dotnet run --project stubs/SignInPages -- [port] (8080 when none is given)
using SignInPages;

var port = args.Length > 0 ? int.Parse(args[0]) : 8080;
using var server = new PagesServer(port);
server.Redirected = location => Console.WriteLine($"redirect {location}");
Console.WriteLine($"Sign-in pages stand-in listening on {server.BaseUrl}; set ROOMSHOST_SIGNIN_URL={server.BaseUrl}/ when not on 8080. Ctrl+C stops.");
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
stop.Wait();

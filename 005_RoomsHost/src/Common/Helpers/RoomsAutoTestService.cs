using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Ixvalin;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.UIController;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Helpers
{
    /// <summary>
    /// Hands the automation test commands that the native core reports (OnATDataUpdated, whose
    /// "command" names a MockAutoTestCommand) to the handlers registered for them, on the main
    /// dispatcher, and replies through the core. With ROOMSHOST_AUTOTEST_PORT set, a loopback HTTP
    /// server takes the test requests (handleATEventRequest) and answers each with the core's reply.
    /// </summary>
    public class RoomsAutoTestService : RoomsBaseClass, IRoomsAutoTestService, IAtHttpServerProvider
    {
        public const string PortSetting = "ROOMSHOST_AUTOTEST_PORT";
        private const string CommandKey = "command";
        private const string RequestIdKey = "requestId";

        /// <summary>
        /// This is its own messenger, kept apart from the default one. Recipients are held weakly,
        /// so a collected recipient stops getting commands.
        /// </summary>
        private readonly WeakReferenceMessenger _messenger = new();
        /// <summary>A request waiting for its reply, or a reply that came before its request was kept.</summary>
        private readonly Dictionary<string, object> _halves = new();
        private UIApplicationController _controller;
        private HttpListener _listener;

        public bool IsSupportAuoTestHttpServer => Port > 0;

        /// <summary>
        /// Read on every use. An unset, unparsable, zero or negative value means there is no HTTP
        /// server.
        /// </summary>
        private static int Port => int.TryParse(Environment.GetEnvironmentVariable(PortSetting), out int port) ? port : 0;

        public void Init(LogTransInfo logTransInfo, UIApplicationController applicationController)
        {
            _controller = applicationController;
            // Test commands are handled whether or not the HTTP server runs.
            _controller.OnATDataUpdated += OnATDataUpdated;
            if (!IsSupportAuoTestHttpServer)
            {
                LogInfo("No test HTTP server", logTransInfo);
                return;
            }
            // The core learns of the server only when the port is set. Clean undoes it under the
            // same check, re-reading the variable.
            _controller.setHttpServerProvider(this);
            try
            {
                _listener = new HttpListener();
                // Listens on the loopback address only.
                _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
                _listener.Start();
                // Not awaited. The loop runs until the listener stops, and its end is not
                // observed.
                _ = ListenAsync(_listener);
                LogInfo($"Test HTTP server on port {Port}", logTransInfo);
            }
            catch (HttpListenerException e)
            {
                LogError($"Test HTTP server not started, port {Port}: {e.Message}", logTransInfo);
                // Commands from the core still work; only HTTP requests go unserved.
                _listener = null;
            }
        }

        public void Clean(LogTransInfo logTransInfo)
        {
            if (_controller != null)
            {
                _controller.OnATDataUpdated -= OnATDataUpdated;
                if (IsSupportAuoTestHttpServer)
                {
                    _controller.setHttpServerProvider(null);
                }
            }
            // Closing ends the listen loop, because GetContextAsync then throws and ListenAsync
            // returns.
            _listener?.Close();
            (_controller, _listener) = (null, null);
            lock (_halves)
            {
                // Halves still waiting are dropped, and Answer is never called for them.
                _halves.Clear();
            }
            LogInfo("End", logTransInfo);
        }

        public void AddRegisterAutoTestEvent(LogTransInfo logTransInfo, object recipient, MockAutoTestCommand mockAutoTestCommand,
            MessageHandler<object, TransEntity<MockAutoTestCommandEntity>> handler)
        {
            LogInfo($"Recipient={recipient}, Command={mockAutoTestCommand}", logTransInfo);
            // One handler per recipient and command. A repeat registration is skipped and the
            // first handler stays, since Register throws for a pair already registered.
            if (!_messenger.IsRegistered<TransEntity<MockAutoTestCommandEntity>, int>(recipient, (int)mockAutoTestCommand))
            {
                _messenger.Register(recipient, (int)mockAutoTestCommand, handler);
            }
        }

        public void RemoveRegisterEvent(LogTransInfo logTransInfo, object recipient)
        {
            LogInfo($"Recipient={recipient}", logTransInfo);
            // Removes every command this recipient registered.
            _messenger.UnregisterAll(recipient);
        }

        /// <summary>The core's reply to a request of the test HTTP server.</summary>
        public void replyATMockRequest(Dictionary<string, string> @params)
        {
            // A reply without a request id can't be matched and is dropped.
            if (@params != null && @params.TryGetValue(RequestIdKey, out string requestId))
            {
                Meet(requestId, @params);
            }
        }

        /// <summary>
        /// Takes one request at a time and doesn't wait for its reply, which Meet sends later.
        /// </summary>
        private async Task ListenAsync(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception e) when (e is HttpListenerException or ObjectDisposedException)
                {
                    return;
                }
                // A non-empty id means the core took the request. The matching reply comes through
                // replyATMockRequest, possibly before Meet stores the context.
                string requestId = _controller?.handleATEventRequest(context.Request.Url?.AbsoluteUri);
                if (string.IsNullOrEmpty(requestId))
                {
                    // "rejected" is not "ok", so this answer gets status 400.
                    Answer(context, new Dictionary<string, string> { ["result"] = "rejected" });
                }
                else
                {
                    Meet(requestId, context);
                }
            }
        }

        /// <summary>Whichever of a request and its reply comes second answers the request.</summary>
        private void Meet(string requestId, object half)
        {
            object other;
            lock (_halves)
            {
                // Taking the other half out under the lock ensures each meeting answers once.
                if (!_halves.Remove(requestId, out other))
                {
                    // The first half to arrive waits here until the other comes.
                    _halves[requestId] = half;
                    return;
                }
            }
            // One half is the context and the other the reply. The write runs outside the lock, so
            // a slow client doesn't hold up other ids.
            Answer((half as HttpListenerContext) ?? (HttpListenerContext)other, (half as Dictionary<string, string>) ?? (Dictionary<string, string>)other);
        }

        private static void Answer(HttpListenerContext context, Dictionary<string, string> reply)
        {
            try
            {
                byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
                // 200 only for "ok". Unknown commands, handler failures and rejections get 400
                // with the same JSON body.
                context.Response.StatusCode = reply.GetValueOrDefault("result") == "ok" ? 200 : 400;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                // Closing the response sends it. The client waits until then.
                context.Response.Close();
            }
            catch (Exception e) when (e is HttpListenerException or ObjectDisposedException)
            {
                Log.Instance.Warn($"Reply not sent: {e.Message}");
            }
        }

        private void OnATDataUpdated(string host, Dictionary<string, string> @params)
        {
            LogTransInfo logTransInfo = new();
            // A missing command is logged as empty and answered with "unknown command".
            string name = @params?.GetValueOrDefault(CommandKey) ?? string.Empty;
            LogInfo($"Start,Host={host}, Command={name}", logTransInfo);
            string result = "unknown command";
            // TryParse also accepts plain numbers such as "99" that name no member; IsDefined
            // refuses those. None is refused explicitly.
            if (Enum.TryParse(name, true, out MockAutoTestCommand command) && command != MockAutoTestCommand.None && Enum.IsDefined(command))
            {
                var message = new TransEntity<MockAutoTestCommandEntity>(logTransInfo, new MockAutoTestCommandEntity(host, @params, command));
                result = Dispatch(() =>
                {
                    if (command == MockAutoTestCommand.EnterAutoTestMode)
                    {
                        // Auto-test mode is entered before the message is sent, so handlers
                        // already see the mode.
                        Global.EnterAutoTestMode(logTransInfo);
                    }
                    _messenger.Send(message, (int)command);
                });
            }
            var reply = new Dictionary<string, string> { [CommandKey] = name, ["result"] = result };
            // The request id is copied into the reply so the answer can be matched to its HTTP
            // request.
            if (@params?.TryGetValue(RequestIdKey, out string requestId) == true)
            {
                reply[RequestIdKey] = requestId;
            }
            _controller?.replyATMockRequest(reply);
            LogInfo($"End,Result={result}", logTransInfo);
        }

        /// <summary>
        /// The handlers touch views: they run on the main dispatcher, on the calling thread while
        /// no main dispatcher exists yet.
        /// </summary>
        private string Dispatch(Action send)
        {
            try
            {
                if (RoomsDispatcherManager.MainDispatcher is { } main)
                {
                    main.DispatchToInvoke(send);
                }
                else
                {
                    send();
                }
                return "ok";
            }
            catch (Exception e)
            {
                LogError($"Handler failed: {e}");
                // The tester gets only the message. The full exception goes to the log.
                return "failed: " + e.Message;
            }
        }
    }
}

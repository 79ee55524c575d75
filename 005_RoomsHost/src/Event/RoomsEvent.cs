/*
 * Routes app-wide notifications through the CommunityToolkit WeakReferenceMessenger, using each
 * RoomsEventType's name string as the token so publishers and handlers agree without sharing
 * objects. RoomsEvent and RoomsEventMessage<TMessage> carry the event type, a payload and the
 * token. RoomsEventManager logs each call and then sends, registers or unregisters on the default
 * messenger. RoomsEventToken caches the name per type in one static dictionary that every message
 * and registration uses. RoomsEventSource and its generic form are a separate path without the
 * messenger: they raise an ordinary .NET event to direct subscribers.
 */
using CommunityToolkit.Mvvm.Messaging;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace RoomsHost.Event
{
    public class RoomsEvent : RoomsEventMessage<object[]>
    {
        /// <summary>
        /// Holds the same array instance that the base Message holds, so the two never differ.
        /// </summary>
        public object[] Arguments { get; private set; }

        /// <summary>
        /// Passing an existing object[] keeps that array as it is. Loose arguments are collected
        /// into a new array, and calling with none gives an empty array.
        /// </summary>
        public RoomsEvent(RoomsEventType roomsEventType, params object[] message)
          : base(roomsEventType, message)
        {
            Arguments = message;
        }

        /// <summary>
        /// Wraps one value into a one-element array, so a single argument gives the same payload
        /// shape as the params overload.
        /// </summary>
        public RoomsEvent(RoomsEventType roomsEventType, object message)
          : base(roomsEventType, new object[] { message })
        {
            Arguments = new object[] { message };
        }

        /// <summary>
        /// Uses the shared empty array, so an event type without a payload allocates nothing and
        /// ToString prints Empty.
        /// </summary>
        public RoomsEvent(RoomsEventType roomsEventType)
          : base(roomsEventType, Array.Empty<object>())
        {
            Arguments = Array.Empty<object>();
        }

        public override string ToString()
        {
            string text = string.Empty;
            // Joins the payload with "|": arguments {3, "on"} give "3|on". A null or empty payload
            // prints Empty instead.
            if (base.Message != null && base.Message.Length != 0)
            {
                text = string.Join("|", base.Message);
            }
            else
            {
                text = "Empty";
            }

            return $"RoomsEventMessage(Message={text},RoomsEventType={base.EventType},Hashcode={GetHashCode()})";
        }
    }

    /// <summary>
    /// Token is computed from the event type at construction and is the key the messenger sends and
    /// registers with.
    /// </summary>
    public class RoomsEventMessage<TMessage>
    {
        public TMessage Message { get; private set; }

        public RoomsEventType EventType { get; private set; }

        public string Token { get; private set; } = string.Empty;


        public RoomsEventMessage(RoomsEventType roomsEventType, TMessage message)
        {
            Message = message;
            EventType = roomsEventType;
            // Tokens come from the shared cache, so every instance with the same event type gets
            // the same string and matches handlers registered for that type.
            Token = RoomsEventToken.GetRoomsEventToken(roomsEventType);
        }

        public override string ToString()
        {
            return $"RoomsEventMessage(Message={Message},RoomsEventType={EventType},Hashcode={GetHashCode()})";
        }
    }

    /// <summary>
    /// Subscribers are invoked synchronously on the publishing thread. Publishing with no
    /// subscribers does nothing.
    /// </summary>
    public class RoomsEventSource
    {
        public event EventHandler<RoomsEvent> CommonEvent;

        public void Publish(RoomsEvent roomsEvent)
        {
            CommonEvent?.Invoke(this, roomsEvent);
        }
    }

    public class RoomsEventSource<T> where T : EventArgs
    {
        /// <summary>
        /// Holds the literal "CommonEvent", for code that refers to the event by name.
        /// </summary>
        public const string EVENT_NAME = nameof(CommonEvent);

        public event EventHandler<T>? CommonEvent;

        public void Publish(T roomsEvent)
        {
            CommonEvent?.Invoke(this, roomsEvent);
        }
    }

    public class RoomsWindowEvent : RoomsEvent
    {
        public string DeviceId { get; private set; }

        public RoomsWindowEvent(RoomsEventType eventType, string DeviceId, params object[] args)
          : base(eventType, args)
        {
            this.DeviceId = DeviceId;
        }
    }

    public static class RoomsEventToken
    {
        /// <summary>
        /// Returns the enum's name as the token and creates the cache entry on first use. An entry
        /// found as null is refilled with the name.
        /// </summary>
        public static string GetRoomsEventToken(RoomsEventType roomsEventType)
        {
            if (s_roomsEventTypes.TryGetValue(roomsEventType, out var value))
            {
                if (value == null)
                {
                    s_roomsEventTypes[roomsEventType] = roomsEventType.ToString();
                    return s_roomsEventTypes[roomsEventType];
                }

                return value;
            }

            s_roomsEventTypes.Add(roomsEventType, roomsEventType.ToString());
            return roomsEventType.ToString();
        }

        private static readonly Dictionary<RoomsEventType, string> s_roomsEventTypes = new Dictionary<RoomsEventType, string>();
    }

    public class RoomsEventManager
    {
        /// <summary>
        /// Sends with the static type RoomsEvent. The messenger matches the message type exactly,
        /// so only handlers registered through the non-generic AddHandler with the same token
        /// receive it.
        /// </summary>
        public static void Publish(RoomsEvent message, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            Log.Instance.Info(message: "RoomsEvent=" + message.Token + ", Caller=" + Log.GetCallerMethodName(callerFilePath, callerMemberName));
            WeakReferenceMessenger.Default.Send(message, message.Token);
        }

        public static void Publish(RoomsEventType roomsEventType, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            Publish(new RoomsEvent(roomsEventType), callerMemberName, callerFilePath);
        }

        /// <summary>
        /// Counterpart for RoomsEventMessage&lt;TMessage&gt;: it reaches handlers registered
        /// through AddHandler&lt;TMessage&gt; with the same TMessage and event type.
        /// </summary>
        public static void Publish<TMessage>(RoomsEventMessage<TMessage> message, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            Log.Instance.Info($"message={message}, Caller={Log.GetCallerMethodName(callerFilePath, callerMemberName)}");
            WeakReferenceMessenger.Default.Send(message, message.Token);
        }

        public static void AddHandler<TMessage>(object recipient, RoomsEventType roomsEventType, MessageHandler<object, RoomsEventMessage<TMessage>> handler, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            Log.Instance.Info($"Recipient={recipient}, RoomsEvent={roomsEventType}, Caller={Log.GetCallerMethodName(callerFilePath, callerMemberName)}");
            Register(recipient, RoomsEventToken.GetRoomsEventToken(roomsEventType), handler);
        }

        public static void AddHandler(object recipient, RoomsEventType roomsEventType, MessageHandler<object, RoomsEvent> handler, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            Log.Instance.Info($"Recipient={recipient}, RoomsEvent={roomsEventType}, Caller={Log.GetCallerMethodName(callerFilePath, callerMemberName)}");
            Register(recipient, RoomsEventToken.GetRoomsEventToken(roomsEventType), handler);
        }

        /// <summary>
        /// Registers one handler under every listed type, with each token registered separately, so
        /// RemoveHandler with one type leaves the others active.
        /// </summary>
        [Obsolete]
        public static void AddHandler(object recipient, IEnumerable<RoomsEventType> roomsEventTypes, MessageHandler<object, RoomsEvent> handler, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            foreach (RoomsEventType item in roomsEventTypes)
            {
                Log.Instance.Info($"Recipient={recipient}, RoomsEvent={item}, Caller={Log.GetCallerMethodName(callerFilePath, callerMemberName)}");
                Register(recipient, RoomsEventToken.GetRoomsEventToken(item), handler);
            }
        }

        /// <summary>
        /// The messenger refuses a second registration of the same recipient, message type and
        /// token. The existing registration is kept and the new handler is dropped without notice.
        /// </summary>
        private static void Register<TRecipient, TMessage, TToken>(TRecipient recipient, TToken token, MessageHandler<TRecipient, TMessage> handler)
          where TRecipient : class
          where TMessage : class
          where TToken : IEquatable<TToken>
        {
            //note 增加是否已经注册的判断，避免重复注册导致的问题
            if (WeakReferenceMessenger.Default.IsRegistered<TMessage, TToken>(recipient, token))
                return;
            WeakReferenceMessenger.Default.Register(recipient, token, handler);
        }

        public static void RemoveHandler(object recipient, RoomsEventType roomsEventType, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            Log.Instance.Info($"Recipient={recipient}, RoomsEvent={roomsEventType}, Caller={Log.GetCallerMethodName(callerFilePath, callerMemberName)}");
            // Drops every message type this recipient registered under this event's token.
            WeakReferenceMessenger.Default.UnregisterAll(recipient, RoomsEventToken.GetRoomsEventToken(roomsEventType));
        }

        public static void RemoveHandler(object recipient, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            Log.Instance.Info($"Recipient={recipient}, Caller={Log.GetCallerMethodName(callerFilePath, callerMemberName)}");
            // Drops all of the recipient's registrations, for every token and message type.
            WeakReferenceMessenger.Default.UnregisterAll(recipient);
        }
    }
}

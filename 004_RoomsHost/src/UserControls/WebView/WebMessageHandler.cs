/*
 * Classifies a raw JSON string from the page by plain substring search and, for keyboard messages,
 * deserializes it and acts on it. CheckMessageType stores the string in _souceMessage and sets
 * MessageType. HandleKeyboardMessage reads that stored string, so it must follow CheckMessageType
 * on the same instance and always acts on the most recently checked message.
 */
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.VirtualKeyboard;
using System;
using System.Linq;

namespace RoomsHost.UserControls.WebView
{
    public class WebMessageHandler
    {
        public WebMessageType MessageType { get; private set; }
        private string _logKey => $"[WebMessageHandler]<{GetHashCode()}>";
        public WebMessageType CheckMessageType(string jsonMessage)
        {
            _souceMessage = jsonMessage;
            // MessageType resets to None first, so an empty string, or one matching no keyword,
            // yields None.
            MessageType = WebMessageType.None;
            if (!string.IsNullOrEmpty(_souceMessage))
            {
                // The tests search the whole JSON text, not parsed fields, so a keyword anywhere,
                // even inside a value, counts. trackEvent is tested first and wins over
                // notification.
                if (_souceMessage.Contains(MessageIdConst.DATA_TRACKING))
                {
                    MessageType = WebMessageType.DataTracking;
                }
                else if (_souceMessage.Contains(MessageIdConst.NOTIFICATION))
                {
                    // Inside a notification, info or error takes precedence over keyboardToggle.
                    // For example, text containing notification, error and keyboardToggle becomes
                    // Banner, and a notification with none of these stays None.
                    if (_souceMessage.Contains(MessageKeywordsConst.INFO) || _souceMessage.Contains(MessageKeywordsConst.ERROR))
                    {
                        MessageType = WebMessageType.Banner;
                    }
                    else if (_souceMessage.Contains(MessageKeywordsConst.KEYBOARD_TOGGLE))
                    {
                        MessageType = WebMessageType.KeyboardToggle;
                    }
                }
            }
            if (Global.IsSensitiveLogEnabled)
            {
                Log.Instance.Info($"{_logKey} MessageType:{MessageType}, souceMessage:{_souceMessage}");
            }
            else
            {
                Log.Instance.Info($"{_logKey} MessageType:{MessageType}");
            }
            return MessageType;
        }

        public void HandleKeyboardMessage()
        {
            if (string.IsNullOrEmpty(_souceMessage))
            {
                Log.Instance.Warn($"{_logKey} _souceMessage is null, return!");
                return;
            }
            try
            {
                // Both sides are lower-cased, so KEYBOARDTOGGLE also matches. A null payload.type
                // throws inside the try and is logged as a deserialize failure.
                var keywords = MessageKeywordsConst.KEYBOARD_TOGGLE.ToLower();
                var msg = System.Text.Json.JsonSerializer.Deserialize<WebMessage<WebKeyboardMessage>>(_souceMessage);
                if (msg != null && msg.payload != null && msg.payload.type.ToLower().Contains(keywords))
                {
                    // Only true shows the keyboard; false falls through with no action and no log.
                    if (msg.payload.message)
                    {
                        VirtualKeyboardHelper.ShowVirtualKeyboard("Whiteboard.ShowKeyboard");
                        Log.Instance.Warn($"{_logKey} {msg.messageId} show VirtualKeyboard!");
                    }
                }
                else
                {
                    Log.Instance.Error($"{_logKey} {msg?.messageId} keyboard message wrong!");
                }
            }
            catch (Exception)
            {
                Log.Instance.Error($"{_logKey} deserialize failed, souceMessage:{_souceMessage}");
            }
        }
        /// <summary>
        /// Starts empty, so HandleKeyboardMessage returns early if it is called before any
        /// CheckMessageType.
        /// </summary>
        private string _souceMessage = string.Empty;
    }

    public class MessageIdConst
    {
        public const string DATA_TRACKING = "trackEvent";
        public const string NOTIFICATION = "notification";
    }

    /// <summary>
    /// Repeats the two id values of MessageIdConst and adds the keywords that subdivide
    /// notifications.
    /// </summary>
    public class MessageKeywordsConst
    {
        public const string DATA_TRACKING = "trackEvent";
        public const string NOTIFICATION = "notification";
        public const string INFO = "info";
        public const string ERROR = "error";
        public const string KEYBOARD_TOGGLE = "keyboardToggle";
    }
}

/*
 * Plain data classes that mirror JSON messages from the page: a typed envelope, an untyped
 * envelope, a keyboard payload and a tracking event with its properties. Default System.Text.Json
 * deserialization is case-sensitive, so JSON keys must match these property names exactly,
 * lower-case ones included.
 */
namespace RoomsHost.UserControls.WebView
{
    /// <summary>
    /// The caller chooses the payload type; WebMessageHandler reads keyboard messages as
    /// WebMessage&lt;WebKeyboardMessage&gt;.
    /// </summary>
    public class WebMessage<T>
    {
        public string messageId { get; set; }

        public T payload { get; set; }

        public string Source { get; set; }
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccessed { get; set; } = true;
    }

    /// <summary>
    /// 键盘消息体
    /// </summary>
    public class WebKeyboardMessage
    {
        /// <summary>
        /// 消息类型
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// show：True
        /// </summary>
        public bool message { get; set; }
    }

    /// <summary>
    /// 消息体
    /// </summary>
    public class WebMessageRoot
    {
        public string messageId { get; set; }

        public object payload { get; set; }

        public string Source { get; set; }
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccessed { get; set; } = true;
    }

    /// <summary>
    /// WebView埋点消息
    /// </summary>
    public class WebDataTracking
    {
        public string eventName { get; set; }

        public WebTrackingProps props { get; set; }
    }

    public class WebTrackingProps
    {
        public string isViewOnly { get; set; }

        public string isOpen { get; set; }
        public string tool { get; set; }

        public string endPoint { get; set; }
    }
}

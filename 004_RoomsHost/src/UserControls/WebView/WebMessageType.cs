/*
 * Lists the kinds of web message: banner, keyboard toggle and data tracking.
 */
namespace RoomsHost.UserControls.WebView
{
    public enum WebMessageType
    {
        None,
        Banner,
        KeyboardToggle,
        DataTracking
    }
}

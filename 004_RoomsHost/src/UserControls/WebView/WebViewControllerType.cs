/*
 * Marks the controller type enum, None or Whiteboard, as obsolete.
 */
using System;

namespace RoomsHost.UserControls.WebView
{
    [Obsolete]
    public enum WebViewControllerType
    {
        None,
        Whiteboard
    }
}

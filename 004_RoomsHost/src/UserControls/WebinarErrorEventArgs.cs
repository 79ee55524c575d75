using DranoNex;
using System;

namespace RoomsHost.UserControls;

/// <summary>
/// The webinar error a RoomsEvent carries to the home view, which then shows the error page.
/// </summary>
public class WebinarErrorEventArgs : EventArgs
{
    public WebinarErrorEventArgs(EHomeviewWebinarError webinarError)
    {
        WebinarError = webinarError;
    }

    public EHomeviewWebinarError WebinarError { get; set; }
}

/*
 * Lists render controller types, where WebView is the only kind other than None.
 */
using RoomsHost.Utils.Render.RenderElements;
using System.ComponentModel.Design;

namespace RoomsHost.Utils.Render
{
    public enum ControllerType
    {
        None,
        WebView
    }
}

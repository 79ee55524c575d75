/*
 * Describes a video host by its window handle, keyword, automation id, optional background color
 * and a text form of its position.
 */
using System;

namespace RoomsHost.Utils.Render
{
    public interface IVideoHost
    {
        IntPtr Handle { get; }

        string KeyWord { get; }

        string AutomationId { get; }

        int? BgColor { get; }

        string GetPositionInfo();
    }
}

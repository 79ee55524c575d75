using System;

namespace RoomsHost.Common.Interfaces;

public interface IRoomsBase
{
    /// <summary>
    /// Identity and the display the item belongs to.
    /// </summary>
    string KeyWord { get; }

    string DeviceId { get; }

    int DisplayIndex { get; }

    bool IsPrimaryWindow { get; }

    string TypeName { get; }

    int HashCode { get; }
}

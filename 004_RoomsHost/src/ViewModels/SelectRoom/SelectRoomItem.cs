/*
 * Copies a room's display name, id and digital-signage flag into read-only properties when
 * constructed, so later changes to the RoomInfo are not seen. ToString lists all three, with the
 * name passed through SensitiveDesensitization.
 */
using Ixvalin;
using RoomsHost.Common.Extensions;

namespace RoomsHost.ViewModels.SelectRoom;

public class SelectRoomItem
{
    public string DisplayName { get; }

    public long ExtensionId { get; }

    public bool IsDigitalSignageRoom { get; }

    public SelectRoomItem(RoomInfo roomItem)
    {
        DisplayName = roomItem.displayName!;
        ExtensionId = roomItem.id;
        IsDigitalSignageRoom = roomItem.isDigital;
    }

    public override string ToString()
    {
        return
            $"DisplayName={DisplayName.SensitiveDesensitization()},ExtensionId={ExtensionId},IsDigitalSignageRoom={IsDigitalSignageRoom}";
    }
}

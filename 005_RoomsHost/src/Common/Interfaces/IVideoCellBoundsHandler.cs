/*
 * Declares receiving video cell bounds, with a flag that marks multiple cells.
 */
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Interfaces;

public interface IVideoCellBoundsHandler
{
    void SetVideoCellBounds(LogTransInfo logTransInfo, bool isMultiple, BoundsSize size);
}

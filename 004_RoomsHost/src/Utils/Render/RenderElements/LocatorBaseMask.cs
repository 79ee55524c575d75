/*
 * Keeps a set of colored mask grids on the canvas, one for each masked region, and reuses them
 * across updates. ClearMaskGrids collapses every active grid and moves it to the pool.
 * AddMaskGrids takes the most recently pooled grid, or creates one and adds it to Children. It
 * then positions the grid in WinForms coordinates relative to ContentBounds. Grids are never
 * removed from Children; they are only hidden and reused.
 */
using System.Windows;
using System.Windows.Controls;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Extension;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Utils.Render.RenderElements;

public partial class LocatorBase
{
    /// <summary>
    /// Hidden grids that are still children of the canvas and are ready for reuse.
    /// </summary>
    private readonly List<Grid> _maskGridPool = new List<Grid>();
    /// <summary>
    /// Grids currently shown; ClearMaskGrids moves each one to the pool.
    /// </summary>
    private readonly List<Grid> _maskGrids = new List<Grid>();

    protected void ClearMaskGrids(LogTransInfo logTransInfo)
    {
        var transToken = new LogTransInfo(logTransInfo);

        foreach (var item in _maskGrids)
        {
            item.Visibility = Visibility.Collapsed;
            _maskGridPool.Add(item);
        }

        _maskGrids.Clear();

        LogInfo($"ClearMaskGrids,maskGridPoolCount={_maskGridPool.Count}", transToken);
    }

    protected void AddMaskGrids(LogTransInfo logTransInfo, WinformsBounds bounds)
    {
        // An empty region takes no grid from the pool and creates none.
        if (bounds.IsEmpty)
        {
            return;
        }

        var transToken = new LogTransInfo(logTransInfo);

        Grid maskGrid;
        if (_maskGridPool.Count > 0)
        {
            // Taken from the end of the list, so reuse is last in, first out.
            maskGrid = _maskGridPool[_maskGridPool.Count - 1];
            _maskGridPool.RemoveAt(_maskGridPool.Count - 1);
            maskGrid.Visibility = Visibility.Visible;
        }
        else
        {
            maskGrid = new Grid() { Background = ResourceUtil.GetSolidColorBrushResource(SolidColorBrushResourceKey.VideoMasked) };
            // Only new grids are added to Children; pooled grids are already there.
            Children.Add(maskGrid);
        }

        _maskGrids.Add(maskGrid);

        SetWpfControlBouns(transToken, maskGrid, bounds);
        LogInfo($"AddMaskGrids,{bounds}", transToken);
    }
}

/*
 * Declares a delegate that computes a popup's placement point from sizes, bounds and an offset.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoomsHost.UserControls.Popups
{
    public delegate Point CustomPopupPlacementCallback(Size limitSize, Size popupSize, Rect targetBounds, Point offset);
}

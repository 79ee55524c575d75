/*
 * Declares a sub view model that also takes cell bounds, receives its active content view model
 * with a ViewType, and accepts viewport view updates.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.Common.Models;
using DranoNex;

namespace RoomsHost.Common.Interfaces;

public interface IActiveSubViewModel : IVideoCellBoundsHandler
{
    void SetViewModel(ViewType viewName, IActiveContentViewModel activeContentViewModel);

    void UpdateViewPortView(LogTransInfo logTransInfo, IViewPortViewModel viewPortView);
}

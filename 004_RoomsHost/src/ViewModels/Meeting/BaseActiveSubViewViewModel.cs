/*
 * Base view model for an active meeting sub-view. It holds the active content view model and the
 * current view port, and passes video cell bounds on to that content. SetViewModel binds the
 * content and its view type. SetActiveViewPort swaps the view port and raises the change
 * notification. Subclasses decide how a view port view is applied through UpdateViewPortView.
 */
using DranoNex;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Models;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.ViewModels.ViewPortViewModel;

namespace RoomsHost.ViewModels.Meeting;

public abstract class BaseActiveSubViewViewModel: ViewModelBase, IActiveSubViewModel, IVideoCellBoundsHandler
{
    public IActiveContentViewModel? ActiveContentViewModel { get; private set; } = null;
    public ViewPortViewModelBase ActiveViewPort { get; private set; }

    public void SetViewModel(ViewType viewName, IActiveContentViewModel activeContentViewModel)
    {
        ActiveContentViewModel = activeContentViewModel;
        // ViewName keeps its VIEW_MGR default until this is first called.
        ViewName = viewName;
    }

    public ViewType ViewName { get; private set; } = ViewType.VIEW_MGR;

    protected void SetActiveViewPort(LogTransInfo logTransInfo, ViewPortViewModelBase viewPortViewModel)
    {
        LogTransInfo pLogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo("Start", pLogTransInfo);
        ActiveViewPort = viewPortViewModel;
        // The auto-property's private setter raises no notification, so bindings only see the new
        // port through this explicit call.
        OnPropertyChanged(nameof(ActiveViewPort));
        LogInfo("End", pLogTransInfo);
    }
    
    public void SetVideoCellBounds(LogTransInfo logTransInfo, bool isMultiple, BoundsSize size)
    {
        LogTransInfo pLogTransInfo = new LogTransInfo(logTransInfo);
        LogInfo($"size:{size}", pLogTransInfo);
        // If no content has been set yet, the null-conditional call makes the bounds update a
        // no-op. Nothing is stored here.
        ActiveContentViewModel?.SetVideoCellBounds(pLogTransInfo, isMultiple, size);
    }
    
    protected override void OnInit(LogTransInfo logTransInfo)
    {
        base.OnInit(logTransInfo);
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        base.OnClean(logTransInfo);
    }
    
    public abstract void UpdateViewPortView(LogTransInfo logTransInfo, IViewPortViewModel viewPortView);
}

/*
 * Swaps the sub view shown in a content control whenever the view model reports a new active
 * viewport. Init subscribes to the view model's event, and Clean unsubscribes and clears the
 * container. For each event, if the type is unchanged the current sub view is updated in place.
 * Otherwise a new sub view of the requested type is built and shown.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Interfaces;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Models;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using System.Windows.Controls;
using DranoNex;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.Meeting;

internal class ActiveViewPortManager : SimpleRoomsLifecycleClass
{
    public readonly MutualContainerManager MutualContainer;

    /// <summary>
    /// Type of the sub view currently shown; it is set only after ShowContent has returned in the
    /// change handler.
    /// </summary>
    public ActiveViewPortType CurrentTileContentType { get; private set; }

    public readonly IActiveContentViewModel ActiveContentViewModel;

    /// <summary>
    /// DataContext of the current sub view. It stays null until the first event, so that event
    /// always builds a sub view, whatever its type.
    /// </summary>
    private IActiveSubViewModel _activeSubViewModel = null;

    public ActiveViewPortManager(ContentControl contentControl, IActiveContentViewModel activeContentViewModel)
    {
        MutualContainer = new MutualContainerManager(contentControl);
        ActiveContentViewModel = activeContentViewModel;
    }

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        ActiveContentViewModel.OnActiveViewPortChanged += OnActiveViewPortChanged;
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        // Unsubscribing before clearing means no later event can put a new sub view into the
        // cleared container.
        ActiveContentViewModel.OnActiveViewPortChanged -= OnActiveViewPortChanged;

        MutualContainer.ClearContent(logTransInfo);
    }

    private void OnActiveViewPortChanged(object sender, ActiveViewPortTransEntity activeViewPortTransEntity)
    {
        LogTransInfo logTransInfo = new LogTransInfo(activeViewPortTransEntity.LogTransInfo);
        ActiveViewPortType type = activeViewPortTransEntity.Type;
        IViewPortViewModel viewPortView = activeViewPortTransEntity.ViewPortView;
        ViewType viewName = activeViewPortTransEntity.ViewName;
        LogInfo("Start", logTransInfo);

        // Example: VideoSpeaker followed by VideoSpeaker only refreshes the viewport, while
        // VideoSpeaker followed by VideoShare builds a VideoShareSubView.
        if (CurrentTileContentType == type && _activeSubViewModel is not null)
        {
            _activeSubViewModel.UpdateViewPortView(logTransInfo, viewPortView);
            LogInfo("Return,TileContentType not changed", logTransInfo);
            return;
        }

        RoomsUserControl activeSubView = type switch
        {
            ActiveViewPortType.VideoShare => new VideoShareSubView(viewName),
            ActiveViewPortType.WhiteboardShare => new WhiteboardShareSubView(viewName),
            ActiveViewPortType.VideoSpeaker => new VideoSpeakerSubView(viewName),
        };
        _activeSubViewModel = activeSubView.DataContext as IActiveSubViewModel;

        _activeSubViewModel.SetViewModel(viewName, ActiveContentViewModel);
        _activeSubViewModel.UpdateViewPortView(logTransInfo, viewPortView);

        MutualContainer.ShowContent(logTransInfo, activeSubView, nameof(OnActiveViewPortChanged));

        CurrentTileContentType = type;
    }
}

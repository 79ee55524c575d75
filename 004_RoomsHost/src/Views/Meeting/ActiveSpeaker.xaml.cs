/*
 * Hosts the active speaker layout, fitting itself to its parent and connecting its locator to the
 * view model when the view first loads.
 */
using RoomsHost.UserControls;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.Meeting;

public partial class ActiveSpeaker : RoomsViewLifecycle<ActiveSpeakerViewModel>
{
    public ActiveSpeaker()
    {
        InitializeComponent();
    }

    protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
    {
        base.OnViewFirstLoaded(logTransInfo);

        // Sizes this view to the enclosing BeldavoContentControl before the locator reads its bounds.
        VisualTreeUtil.SyncWithParentSize<BeldavoContentControl>(this);

        // Initialize runs before SetBoundsHandler, and both calls are skipped when the locator is
        // absent.
        activeSpeakerLocator?.Initialize(logTransInfo);
        activeSpeakerLocator?.SetBoundsHandler(ViewModel);
    }
}

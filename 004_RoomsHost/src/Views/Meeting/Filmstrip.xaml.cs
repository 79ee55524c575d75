/*
 * Hosts the filmstrip layout. On initialize it builds an ActiveViewPortManager over MainContent,
 * driven by the view model, and it cleans that manager before the base view is cleaned.
 */
using System.Windows.Controls;
using RoomsHost.UserControls;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Render.RenderElements;
using RoomsHost.ViewModels.Meeting;
using RoomsHost.Views.Bases;

namespace RoomsHost.Views.Meeting;

public partial class Filmstrip : RoomsViewLifecycle<FilmstripViewModel>
{
    ActiveViewPortManager _activeViewPortManager = null;
    public Filmstrip()
    {
        InitializeComponent();
    }
    protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
    {
        base.OnViewFirstLoaded(logTransInfo);

        VisualTreeUtil.SyncWithParentSize<BeldavoContentControl>(this, false);

        filmstripLocator?.Initialize(logTransInfo);
    }

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);

        // The manager is constructed here, and it subscribes through Init only after the locator's
        // bounds handler has been set.
        _activeViewPortManager = new ActiveViewPortManager(MainContent, ViewModel);

        filmstripLocator?.SetBoundsHandler(ViewModel);

        _activeViewPortManager.Init();
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        // The manager is cleaned before base.OnClean, which reverses the order of setup.
        _activeViewPortManager.Clean();

        base.OnClean(logTransInfo);
    }
}

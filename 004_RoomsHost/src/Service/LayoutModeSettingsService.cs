/*
 * Listens to UILayoutModeSettingController for layout mode updates and keeps the latest view model
 * per display id in a concurrent dictionary. The public getters return the controller's current
 * feature and view model for a display.
 */
using System.Collections.Concurrent;
using Ixvalin;
using Ixvalin.Controllers;
using RoomsHost.Common.UIControllers;
using RoomsHost.Service.Base;
using RoomsHost.Utils.Logger;

namespace RoomsHost.Service;

public class LayoutModeSettingsService : ServiceBase<UILayoutModeSettingController>
{
    private ConcurrentDictionary<string, ILayoutModeViewModel> layoutModeViewModelDict = new ConcurrentDictionary<string, ILayoutModeViewModel>();

    protected override void OnInit(LogTransInfo logTransInfo)
    {
        Controller.OnLayoutModeFeatureUpdated += OnLayoutModeFeatureUpdated;
        Controller.OnLayoutModeUpdated += OnLayoutModeUpdated;
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        Controller.OnLayoutModeUpdated -= OnLayoutModeUpdated;
        Controller.OnLayoutModeFeatureUpdated -= OnLayoutModeFeatureUpdated;
    }

    private void OnLayoutModeUpdated(ILayoutModeViewModel viewModel, string displayId)
    {
        // AddOrUpdate replaces any earlier view model for the same display id with the new one, so
        // each id keeps only its latest update.
        layoutModeViewModelDict.AddOrUpdate(displayId, viewModel, ( key, oldValue ) => { return viewModel; });
    }

    private void OnLayoutModeFeatureUpdated(ELayoutModeFeature feature)
    {
    }

    public ELayoutModeFeature GetLayoutModeFeature()
    {
        return Controller.getLayoutModeFeature();
    }

    public ILayoutModeViewModel? GetLayoutModeViewModel(string displayIndex)
    {
        return Controller.getLayoutModeViewModel(displayIndex);
    }
}

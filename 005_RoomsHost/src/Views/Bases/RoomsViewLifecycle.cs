/*
 * Pairs a lifecycle UserControl with a TViewModel kept as its DataContext and driven through Init,
 * BindDisplayInfo, Start and Clean. The constructor creates the first model, and OnInitialize
 * begins watching DataContext so that a replaced model is cleaned and the new one adopted.
 * OnViewFirstLoaded starts the model on first load only if the view was initialized already, and
 * OnClean stops watching, cleans the model and clears both references.
 */
using System.Windows;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;

namespace RoomsHost.Views.Bases;

/// <summary>
/// 提供标准ViewModel生命周期的UserControl
/// </summary>
/// <typeparam name="TViewModel"></typeparam>
public class RoomsViewLifecycle<TViewModel> : RoomsUserControlLifecycle where TViewModel : ViewModelBase, new()
{
    public TViewModel ViewModel { get; private set; }
    public RoomsViewLifecycle()
    {
        // The handler is not attached yet, so this assignment does not run the DataContextChanged
        // logic.
        ViewModel = new TViewModel();
        DataContext = ViewModel;
    }

    private void RoomsViewLifecycle_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        LogTransInfo logTransInfo = new();
        LogInfo("Start,[RoomsLifecycleMonitor]", logTransInfo);

        var newViewModel = e.NewValue as TViewModel;
        var oldViewModel = e.OldValue as TViewModel;

        // A value that is not a TViewModel counts as null here, so setting DataContext to null or
        // to another object cleans the old model.
        if (newViewModel == null || oldViewModel != newViewModel)
        {
            if (oldViewModel is not null)
            {
                oldViewModel.Clean(logTransInfo);
            }
        }
        if (newViewModel is not null)
        {
            ViewModel = newViewModel;
            if (IsLoaded)
            {
                newViewModel.Init(logTransInfo);
                newViewModel.Start(logTransInfo);
            }
        }

        LogInfo("End,[RoomsLifecycleMonitor]", logTransInfo);
    }

    protected override void OnInitialize(LogTransInfo logTransInfo)
    {
        base.OnInitialize(logTransInfo);
        DataContextChanged += RoomsViewLifecycle_DataContextChanged;

        // After a Clean cycle ViewModel is null. The handler attached above then sees an old value
        // of null and the new model, adopts it, and runs Init and Start if the control is loaded.
        if (ViewModel is null)
        {
            ViewModel = new TViewModel();
            DataContext = ViewModel;
        }
    }

    protected override void OnClean(LogTransInfo logTransInfo)
    {
        // Detached first so that clearing DataContext below does not reach the handler and clean
        // the model a second time.
        DataContextChanged -= RoomsViewLifecycle_DataContextChanged;
        if (ViewModel != null)
        {
            ViewModel.Clean(logTransInfo);
        }
        DataContext = null;
        ViewModel = default!;

        base.OnClean(logTransInfo);
    }

    protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
    {
        base.OnBindDisplayInfo(logTransInfo, deviceId);

        if (ViewModel is not null)
            ViewModel.BindDisplayInfo(logTransInfo, deviceId);
    }

    protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
    {
        base.OnViewFirstLoaded(logTransInfo);

        if (!isInit)
        {
            LogInfo("[RoomsLifecycleMonitor],View not Init", logTransInfo);
            return;
        }
        if (ViewModel is null)
        {
            LogInfo("[RoomsLifecycleMonitor],ViewModel is null", logTransInfo);
            return;
        }
        ViewModel!.Init(logTransInfo);
        if (!string.IsNullOrEmpty(DeviceId))
        {
            ViewModel!.BindDisplayInfo(logTransInfo, DeviceId);
        }
        ViewModel!.Start(logTransInfo);
    }
}

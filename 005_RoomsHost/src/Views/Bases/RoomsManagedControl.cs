/*
 * Ties a view model of type TViewModel to a RoomsUserControl. Initialize stores it and binds the
 * device before calling the inherited Initialize, and Clean releases it after the base cleanup.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;
using System.Runtime.CompilerServices;

namespace RoomsHost.Views.Bases;

public class RoomsManagedControl<TViewModel> : RoomsUserControl where TViewModel : ViewModelBase
{
    public TViewModel? ViewModel { get; private set; }

    public new void Initialize(LogTransInfo logTransInfo, TViewModel viewModel, string deviceId)
    {
        ViewModel = viewModel;
        // Bound before logging, so the log prefix already carries the display details.
        UpdateDeviceId(deviceId: deviceId);
        LogInfo($"[RoomsLifecycleMonitor],ViewModel={ViewModel},DeviceId={deviceId}", logTransInfo);
        Initialize(logTransInfo: logTransInfo, deviceId: deviceId);
    }

    public new void Clean(LogTransInfo logTransInfo)
    {
        base.Clean(logTransInfo);
        ViewModel = default;
    }
}

/*
 * Window base classes that implement IRoomsViewLifecycle. The generic one creates its view model
 * during initialization, makes it the DataContext, passes display information to it, and releases
 * it during cleanup.
 */
using RoomsHost.Utils.Logger;
using RoomsHost.ViewModels;

namespace RoomsHost.Views.Bases
{
    /// <summary>
    /// Adds nothing to RoomsWindow beyond declaring the lifecycle interface.
    /// </summary>
    public class RoomsWindowLifecycle :RoomsWindow,IRoomsViewLifecycle
    {

    }

    public class RoomsWindowLifecycle <TViewModel> : RoomsWindow, IRoomsViewLifecycle where TViewModel : ViewModelBase,new()
    {
        public TViewModel ViewModel { get; private set; }
        /// <summary>
        /// 初始化
        /// </summary>
        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            LogInfo("Start,[RoomsLifecycleMonitor]", logTransInfo);
            // Order matters: create, set DataContext, Init, bind the display of the monitor this
            // window is on, then Start, so the view model has its device id before Start runs.
            ViewModel = new TViewModel();
            DataContext = ViewModel;
            ViewModel.Init(logTransInfo);
            var monitorInfo = IOC.WindowManager.GetCurrentMonitorInfo(this);
            BindDisplayInfo(logTransInfo, monitorInfo.DeviceId);
            ViewModel.Start(logTransInfo);
            LogInfo("End,[RoomsLifecycleMonitor]", logTransInfo);
        }

        /// <summary>
        /// 清理
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            // Teardown runs in reverse: the view model is cleaned, references are dropped, and the
            // base cleanup runs last.
            ViewModel?.Clean(logTransInfo);
            DataContext = null;
            ViewModel = null;
            base.OnClean(logTransInfo);
        }
        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // Before initialization or after cleanup ViewModel is null, and forwarding is skipped.
            ViewModel?.BindDisplayInfo(logTransInfo, deviceId);
        }
    }

}

/*
 * Shows or clears a single UpgradeView in the container, following the upgrade service's show
 * flag. It subscribes to that flag in OnInitialize and unsubscribes in OnClean. On first load it
 * applies the service's current value, to catch up on any change made before loading. Change
 * events run on the floating-info dispatcher. A successful show switches the rooms sub-view to
 * WebViewUpgrade, and a successful clear reverts it.
 */
using RoomsHost.Common.Enums;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Services;
using RoomsHost.Service;
using RoomsHost.UserControls.Base;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RoomsHost.UserControls.UpgradeContent
{
    public partial class UpgradeContainer : RoomsUserControl
    {
        MutualContainerManager _mutualContainerManager;
        UpgradeView? _upgradeView;
        public UpgradeContainer()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because that call creates the named container
            // element.
            _mutualContainerManager = new MutualContainerManager(container);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);
            ServiceCenter.UpgradeService.OnShowUpgradeViewStatusChanged += OnShowUpgradeViewStatusChanged;
        }
        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);

            UpdateUpgradeViewStatus(logTransInfo, ServiceCenter.UpgradeService.IsShowUpgradeView);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            ServiceCenter.UpgradeService.OnShowUpgradeViewStatusChanged -= OnShowUpgradeViewStatusChanged;
            base.OnClean(logTransInfo);
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);
            // Passes the bound device id on to the container manager.
            _mutualContainerManager.BindDisplayInfo(logTransInfo, deviceId);
        }
        void OnShowUpgradeViewStatusChanged(object? sender, Common.Models.TransEntity<bool> e)
        {
            // The update runs asynchronously on that dispatcher at Normal priority, so this
            // handler returns before the view changes.
            RoomsDispatcherManager.FloatingInfoDispatcher.DispatchToInvokeAsync(() =>
            {
                // Copies the event's log context for this update.
                var logTransInfo = new LogTransInfo(e.LogTransInfo);

                var isShowUpgradeView = e.Data;

                LogInfo($"Start,isShowUpgradeView={isShowUpgradeView}", logTransInfo);
                UpdateUpgradeViewStatus(logTransInfo, isShowUpgradeView);
                LogInfo("End", logTransInfo);
            }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// The compiler fills in the caller attributes with the calling member and its file, which
        /// are used only to log who asked for the change.
        /// </summary>
        void UpdateUpgradeViewStatus(LogTransInfo logTransInfo, bool isShowUpgradeView, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var newLogTransInfo = new LogTransInfo(logTransInfo);

            var callerMethodName = Log.GetCallerMethodName(callerFilePath, callerMemberName);
            LogInfo($"Start,isShowUpgradeView={isShowUpgradeView},Caller={callerMethodName}", newLogTransInfo);

            var resultState = ResultState.None;
            if (isShowUpgradeView)
            {
                // The view is created on the first show and kept after a clear, so later shows
                // reuse the same instance.
                if (_upgradeView == null)
                    _upgradeView = new UpgradeView();

                resultState = _mutualContainerManager.ShowContent(newLogTransInfo, _upgradeView);

                // The sub-view state changes only when the manager reports Success; any other
                // result leaves it untouched and is only logged.
                if (resultState == ResultState.Success)
                {
                    CommonServiceCenter.RoomsStateService.ChangeRoomsSubView(newLogTransInfo, IsPrimaryWindow,
                    RoomsSubView.WebViewUpgrade);
                }
            }
            else
            {
                resultState = _mutualContainerManager.ClearContent(newLogTransInfo);

                if (resultState == ResultState.Success)
                {
                    // Reverts the WebViewUpgrade sub-view only after the content was actually
                    // cleared.
                    CommonServiceCenter.RoomsStateService.RevertRoomsSubView(newLogTransInfo, IsPrimaryWindow, RoomsSubView.WebViewUpgrade);
                }
            }

            LogInfo($"End,Result={resultState},isShowUpgradeView={isShowUpgradeView}", newLogTransInfo);
        }
    }
}

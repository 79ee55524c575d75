/*
 * Mirrors the global loading state from LoadingHelper into this control. It subscribes to
 * LoadingSpinnerStatusChanged on initialize and unsubscribes on clean. When the view first loads,
 * it reads LoadingHelper.IsShow once, so a state set before loading is not missed. Each later
 * change is queued onto the FloatingInfoDispatcher. Showing places a lazily created
 * LoadingSpinnerPanel into the container through MutualContainerManager, and hiding clears that
 * container.
 */
using RoomsHost.Common.Helper;
using RoomsHost.Common.Managers;
using RoomsHost.Common.Services;
using RoomsHost.Common;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Loading;
using RoomsHost.Utils;
using RoomsHost.Views.Bases;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

namespace RoomsHost.UserControls.LoadingContent
{
    /// <summary>
    /// LoadingSpinnerContainer.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingSpinnerContainer : RoomsUserControl
    {
        private MutualContainerManager _mutualContainerManager;

        private LoadingSpinnerPanel _loadingSpinner;

        public LoadingSpinnerContainer()
        {
            InitializeComponent();
            // The manager wraps the XAML element named container, so it can only be created after
            // InitializeComponent has built that element.
            _mutualContainerManager = new MutualContainerManager(container);
        }

        protected override void OnInitialize(LogTransInfo logTransInfo)
        {
            base.OnInitialize(logTransInfo);

            LoadingHelper.LoadingSpinnerStatusChanged += LoadingHelper_LoadingSpinnerStatusChanged;
        }

        protected override void OnViewFirstLoaded(LogTransInfo logTransInfo)
        {
            base.OnViewFirstLoaded(logTransInfo);

            // Syncs with a status that was raised before the subscription took effect or before
            // the view was loaded.
            UpdateLoadingSpinnerStatus(LoadingHelper.IsShow);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            LoadingHelper.LoadingSpinnerStatusChanged -= LoadingHelper_LoadingSpinnerStatusChanged;

            base.OnClean(logTransInfo);
        }

        protected override void OnBindDisplayInfo(LogTransInfo logTransInfo, string deviceId)
        {
            base.OnBindDisplayInfo(logTransInfo, deviceId);

            // Passes the device id on to the manager so the content it shows is tied to the same
            // display.
            _mutualContainerManager.BindDisplayInfo(logTransInfo, deviceId);
        }

        private void LoadingHelper_LoadingSpinnerStatusChanged(object sender, bool isShow)
        {
            // The update is queued asynchronously on the floating-info dispatcher rather than run
            // inside the handler, so it happens after the event returns.
            RoomsDispatcherManager.FloatingInfoDispatcher.DispatchToInvokeAsync(()=> UpdateLoadingSpinnerStatus(isShow));
        }

        private void UpdateLoadingSpinnerStatus(bool isShow, [CallerMemberName] string callerMemberName = "Unknow", [CallerFilePath] string callerFilePath = "Unknow")
        {
            var logTransInfo = new LogTransInfo();
            var caller = Log.GetCallerMethodName(callerFilePath, callerMemberName);

            LogInfo($"Start,{nameof(isShow)}={isShow},Caller={caller}", logTransInfo);

            if (isShow)
            {
                // Built once and reused on every later show, so repeated show and hide cycles keep
                // the same panel instance.
                if (_loadingSpinner == null)
                {
                    _loadingSpinner = new LoadingSpinnerPanel();
                }

                _mutualContainerManager.ShowContent(logTransInfo, _loadingSpinner);
            }
            else
            {
                _mutualContainerManager.ClearContent(logTransInfo);
            }

            LogInfo($"End,{nameof(isShow)}={isShow}", logTransInfo);
        }
    }
}

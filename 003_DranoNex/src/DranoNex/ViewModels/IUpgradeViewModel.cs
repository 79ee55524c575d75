/*
 * Contract for a view model tracking an upgrade. Five events report controller and host
 * verification results, upgrading status, an upgrading result, transfer progress, and a final
 * status with its failure reason. Besides the IViewModel lifecycle it has its own init and clean,
 * a sink add and remove pair, and three methods that feed results and progress in or reset the
 * result.
 */
namespace DranoNex
{
    public partial interface IUpgradeViewModel : System.ComponentModel.INotifyPropertyChanged, ViewModels.IViewModel, IUpgradeViewModelNative
    {
        event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        public delegate void OnVerifyUpgradeInfoDelegate(EVerifyUpgradeResult controllerStatus, EVerifyUpgradeResult hostStatus, EForceUpgradeReason hostReason);
        public delegate void OnSyncUpgradingStatusDelegate(EUpgradingStatus status);
        public delegate void OnSyncUpgradingResultDelegate(EUpgradingResult status);
        /// <summary>
        /// Both sizes arrive as strings, so a consumer that wants a fraction or percentage must
        /// parse them itself.
        /// </summary>
        public delegate void OnSyncUpgradingProcessDelegate(string recvSize, string totalSize);
        public delegate void OnUpdateFinalUpgradeResultDelegate(ERemoteUpgradeStatus status, ERemoteUpgradeFailedReason reason);
        event IUpgradeViewModel.OnVerifyUpgradeInfoDelegate OnVerifyUpgradeInfo;
        event IUpgradeViewModel.OnSyncUpgradingStatusDelegate OnSyncUpgradingStatus;
        event IUpgradeViewModel.OnSyncUpgradingResultDelegate OnSyncUpgradingResult;
        event IUpgradeViewModel.OnSyncUpgradingProcessDelegate OnSyncUpgradingProcess;
        event IUpgradeViewModel.OnUpdateFinalUpgradeResultDelegate OnUpdateFinalUpgradeResult;
        void init();
        void clean();
        void addSink(IUpgradeViewModelSink sink);
        void removeSink(IUpgradeViewModelSink sink);
        void onSyncUpgradingResult(EUpgradingResult status);
        void resetUpgradingResult();
        void onSyncUpgradingProcess(string recvSize, string totalSize);
    }
}

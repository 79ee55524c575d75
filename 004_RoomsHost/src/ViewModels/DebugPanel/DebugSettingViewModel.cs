/*
 * Binds a view to the sensitive-log switch held by its controller. Turning the switch on asks the
 * user to confirm in a dialog first, while turning it off goes straight through. Handlers for the
 * controller's two events are attached in OnInit and removed in OnClean. OnStarted raises a change
 * notice so the view reads the controller's current value once it starts.
 */
using Ixvalin.ViewModels;
using RoomsHost.Common.UIControllers;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;


namespace RoomsHost.ViewModels.DebugPanel {
    public class DebugSettingViewModel : ViewModelBase<UIDebugSettingViewModel> {

        public bool SensitiveLogEnabled {
            get {
                // Reads as false when there is no controller.
                return ViewModelController != null && ViewModelController.SensitiveLogEnabled;
            }
            set {
                // Only enabling needs confirmation; if the user cancels, the setter returns and
                // the controller keeps its old value.
                if (value && !DialogUtil.ShowConfirmDialog(
                    I18NKeys.SensitiveLogConfirmTitle,
                    I18NKeys.SensitiveLogConfirmContent,
                    I18NKeys.SensitiveLogConfirmTurnOnButtonText,
                    I18NKeys.ButtonCancel)) {
                    return;
                }
                if (ViewModelController != null) {
                    ViewModelController.SensitiveLogEnabled = value;
                }
            }
        }

        protected override void OnInit(LogTransInfo logTransInfo) {
            base.OnInit(logTransInfo);
            if (ViewModelController == null) {
                Log.Instance.Warn($"{KeyWord},ViewModelController is null");
                return;
            }
            // When the controller is null neither handler is attached, which matches the null
            // check in OnClean.
            ViewModelController.OnSensitiveLogEnabled += ViewModelController_OnSensitiveLogEnabled;
            ViewModelController.OnSensitiveLogActiveInterval += ViewModelController_OnSensitiveLogActiveInterval;
        }

        protected override void OnStarted(LogTransInfo logTransInfo) {
            base.OnStarted(logTransInfo);
            OnPropertyChanged(nameof(SensitiveLogEnabled));
        }

        protected override void OnClean(LogTransInfo logTransInfo) {
            if (ViewModelController == null) {
                Log.Instance.Warn($"{KeyWord},ViewModelController is null");
            } else {
                // Detaches both handlers before the base cleanup so the controller no longer calls
                // into this instance.
                ViewModelController.OnSensitiveLogEnabled -= ViewModelController_OnSensitiveLogEnabled;
                ViewModelController.OnSensitiveLogActiveInterval -= ViewModelController_OnSensitiveLogActiveInterval;
            }
            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// Raised by the controller, so the view also follows changes made outside this setter.
        /// </summary>
        private void ViewModelController_OnSensitiveLogEnabled(bool sensitiveLogEnabled) {
            Log.Instance.Info($"{KeyWord}, sensitiveLogEnabled:{sensitiveLogEnabled}");
            OnPropertyChanged(nameof(SensitiveLogEnabled));
        }

        /// <summary>
        /// The interval is only logged and changes no property.
        /// </summary>
        private void ViewModelController_OnSensitiveLogActiveInterval(long sensitiveLogActiveInterval) {
            Log.Instance.Info($"{KeyWord}, sensitiveLogActiveInterval:{sensitiveLogActiveInterval}");
        }

    }
}

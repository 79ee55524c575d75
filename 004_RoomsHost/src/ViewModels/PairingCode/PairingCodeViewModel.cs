/*
 * Shows an eight-character pairing code as a bound collection of single-character cells and reacts
 * to controller events during pairing and host sign-in. OnInit subscribes handlers to the
 * controller's events and to the AltF4Exit event, and OnClean detaches the same set and hides the
 * pairing flow. OnStarted reads network and primary-window state, binds the version text, fills
 * the cells with the placeholder and then asks the controller for a code. New codes arrive through
 * OnPairCodeUpdated, and network recovery triggers a fresh request.
 */
using Ixvalin;
using Ixvalin.ViewModels;
using RoomsHost.Common;
using RoomsHost.Common.Enums;
using RoomsHost.Common.Services;
using RoomsHost.Common.UIControllers;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using static RoomsHost.Tracking.DataTracking;
using RoomsHost.UserControls;
using RoomsHost.Utils;
using RoomsHost.Utils.Loading;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Windows;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace RoomsHost.ViewModels.PairingCode
{
    public class PairingCodeViewModel : ViewModelBase<UIHostPairCodeViewModel>
    {
        /// <summary>
        /// Eight dashes, the same length UpdatePairingCodes accepts, so the placeholder passes its
        /// check and fills all eight cells.
        /// </summary>
        public const string DefaultPairingCode = "--------";

        /// <summary>
        /// Holds one entry per character with Index 0 to 7; it is cleared and refilled rather than
        /// replaced, so a view bound to this instance sees each update.
        /// </summary>
        public ObservableCollection<PairingCodeStruct> PairingCodes { get; private set; } = new ObservableCollection<PairingCodeStruct>();

        private bool isNetworkAvailable = false;
        /// <summary>
        /// Raises change notification so the view can react when OnNetworkUnaviable or
        /// OnNetworkRecover flips the value.
        /// </summary>
        public bool IsNetworkAvailable
        {
            get
            {
                return isNetworkAvailable;
            }
            private set
            {
                isNetworkAvailable = value;
                OnPropertyChanged(nameof(IsNetworkAvailable));
            }
        }

        private string roomHostVersion = string.Empty;
        /// <summary>
        /// Set through the I18N binding made in OnStarted, which combines the VersionInfo key with
        /// the host application version.
        /// </summary>
        public string RoomsHostVersion
        {
            get
            {
                return roomHostVersion;
            }
            private set
            {
                roomHostVersion = value;
                OnPropertyChanged(nameof(RoomsHostVersion));
            }
        }

        /// <summary>
        /// Cached in OnStarted; AltF4ExitHandler exits the application only when this is true, so
        /// other windows ignore the event.
        /// </summary>
        private bool isPrimaryWindow = false;

        /// <summary>
        /// Any null, empty or non-eight-character code is replaced by the placeholder before
        /// splitting; for example "1234" becomes eight "-" cells, while "AB12CD34" becomes cells
        /// "A", "B", "1" and so on. The fixed loop of 8 depends on this check.
        /// </summary>
        private void UpdatePairingCodes(LogTransInfo logTransInfo,string userCode)
        {
            // Wraps the caller's log context so this call's entries are grouped under it.
            logTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start,userCode=" + userCode, logTransInfo);
            if (string.IsNullOrEmpty(userCode))
            {
                userCode = DefaultPairingCode;
                LogInfo($"userCode IsNullOrEmpty ,Set userCode to DefaultPairingCode", logTransInfo);
	        }
            else if (userCode.Length != 8)
            {
				userCode= DefaultPairingCode;
                LogInfo("userCode.Length!=8,Set userCode to DefaultPairingCode", logTransInfo);
			}
			// Without clearing first, a second update would append to the old cells and leave
			// sixteen entries.
			PairingCodes.Clear();
            for (int i = 0; i < 8; i++)
            {
                PairingCodeStruct pairingCodeStruct = new PairingCodeStruct();
                pairingCodeStruct.Index = i;
                pairingCodeStruct.Value = userCode[i].ToString();
                PairingCodes.Add(pairingCodeStruct);
			}
            LogInfo("End,userCode=" + userCode, logTransInfo);
		}

        /// <summary>
        /// If the controller is null, only a warning is logged and no controller events will
        /// arrive, but the exit handler is still registered.
        /// </summary>
        protected override void OnInit(LogTransInfo logTransInfo)
        {
            base.OnInit(logTransInfo);
            if (ViewModelController == null)
            {
                LogWarn("ViewModelController is null", logTransInfo);
            }
            else
            {
                ViewModelController.OnPairCodeUpdated += OnPairCodeUpdated;
                ViewModelController.OnSelectRoom += OnSelectRoom;
                ViewModelController.OnHostSigninSuccess += OnHostSigninSuccess;
                ViewModelController.OnHostSigninProcess += OnHostSigninProcess;
                ViewModelController.OnHostSigninError += OnHostSigninError;
                ViewModelController.OnNetworkUnaviable += OnNetworkUnaviable;
                ViewModelController.OnNetworkRecover += OnNetworkRecover;
                ViewModelController.OnPaired += OnPaired;
                ViewModelController.OnUnpair += OnUnpair;
            }
            // Registered with this instance as owner so OnClean can remove it with
            // RemoveHandler(this).
            RoomsEventManager.AddHandler(this,RoomsEventType.AltF4Exit, AltF4ExitHandler);
        }

        /// <summary>
        /// The placeholder is shown before the request, so the cells display dashes until the
        /// controller raises OnPairCodeUpdated.
        /// </summary>
        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);
            CacheHelper.Instance.ResetUserCache();
            IsNetworkAvailable = RoomsApplication.Instance.IsNetworkAvailable;
            isPrimaryWindow = WindowManager.Instance.IsPrimaryWindow(DeviceId);
            I18NKeysExtensions.BindingExpression<PairingCodeViewModel>(I18NKeys.VersionInfo,
                this, x => x.RoomsHostVersion, CommonServiceCenter.ApplicationService.GetHostAppVersion());
            UpdatePairingCodes(logTransInfo, DefaultPairingCode);
            RequestPairCode(logTransInfo);
        }

        /// <summary>
        /// Must mirror the subscriptions in OnInit; a handler left attached keeps this instance
        /// reachable from the controller and would still run after cleanup. The base cleanup runs
        /// last, after everything is detached.
        /// </summary>
        protected override void OnClean(LogTransInfo logTransInfo)
        {
            if (ViewModelController == null)
            {
                LogWarn("ViewModelController is null", logTransInfo);
            }
            else
            {
                ViewModelController.OnPairCodeUpdated -= OnPairCodeUpdated;
                ViewModelController.OnSelectRoom -= OnSelectRoom;
                ViewModelController.OnHostSigninSuccess -= OnHostSigninSuccess;
                ViewModelController.OnHostSigninProcess -= OnHostSigninProcess;
                ViewModelController.OnHostSigninError -= OnHostSigninError;
                ViewModelController.OnNetworkUnaviable -= OnNetworkUnaviable;
                ViewModelController.OnNetworkRecover -= OnNetworkRecover;
                ViewModelController.OnPaired -= OnPaired;
                ViewModelController.OnUnpair -= OnUnpair;
            }
            RoomsEventManager.RemoveHandler(this);
            PairingFlowDataCenter.Instance.HideAll(logTransInfo);
            base.OnClean(logTransInfo);
        }

        /// <summary>
        /// Starts a fresh log context and exits with the same ExitType as the AltF4Exit handler.
        /// </summary>
        public void Exit()
        {
			LogTransInfo logTransInfo = new LogTransInfo();
			LogInfo("Start", logTransInfo);
			RoomsApplication.Instance.Exit(logTransInfo, ExitType.UserSettings);
			LogInfo("End", logTransInfo);
		}

        /// <summary>
        /// Changes the pairing flow message to the wait-for-sign-in key; OnSelectRoom does the same
        /// with the select-room key.
        /// </summary>
        private void OnPaired()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            PairingFlowDataCenter.Instance.SetSignFlowMessageKey(logTransInfo, I18NKeys.MsgWaitSignInCotroller);
            LogInfo("End", logTransInfo);
        }

        private void OnUnpair()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            PairingFlowDataCenter.Instance.HideAll(logTransInfo);
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Besides setting the flag, asks for a new code so the cells are refreshed once the
        /// network is back.
        /// </summary>
        private void OnNetworkRecover()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            LoadingHelper.Hide(nameof(OnNetworkRecover));
            IsNetworkAvailable = true;
            RequestPairCode(logTransInfo);
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Only hides the loading indicator and clears the flag; the cells keep whatever code they
        /// last showed.
        /// </summary>
        private void OnNetworkUnaviable()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            LoadingHelper.Hide(nameof(OnNetworkUnaviable));
            IsNetworkAvailable = false;
            LogInfo("End", logTransInfo);
        }

        private void OnHostSigninProcess()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            PairingFlowDataCenter.Instance.ShowEmpty(logTransInfo);
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Marks the host as signed in, then publishes SignInHostSuccess so other listeners can
        /// react.
        /// </summary>
        private void OnHostSigninSuccess()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            RoomHostStatus.SignedIn(SignInType.SignIn);
            LoadingHelper.Hide(nameof(OnHostSigninSuccess));
            RoomsEventManager.Publish(RoomsEventType.SignInHostSuccess, nameof(OnHostSigninSuccess));
            RoomsApplication.Instance.PrintOperationSystemAccount();
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// The error code is only logged; the pairing flow is hidden, as on unpair.
        /// </summary>
        private void OnHostSigninError(ESignInoutErrorCode code)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo($"Start,code={code}", logTransInfo);
            LoadingHelper.Hide(nameof(OnHostSigninError));
            PairingFlowDataCenter.Instance.HideAll(logTransInfo);
            LogInfo("End", logTransInfo);
        }

        private void OnSelectRoom()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            PairingFlowDataCenter.Instance.SetSignFlowMessageKey(logTransInfo, I18NKeys.MsgWaitSelectRoomCotroller);
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Tracking runs even when the code was rejected and the placeholder is displayed; touch
        /// mode selects a separate tracking event.
        /// </summary>
        private void OnPairCodeUpdated(string userCode)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            LogInfo("Start,userCode=" + userCode, logTransInfo);
            LoadingHelper.Hide(nameof(OnPairCodeUpdated));
            UpdatePairingCodes(logTransInfo, userCode);
            if (RoomsApplication.Instance.IsTouchMode)
            {
                RoomsHost.Tracking.DataTracking.PairingCode.TouchDisplayPairingCode();
            }
            else
            {
                RoomsHost.Tracking.DataTracking.PairingCode.DisplayPairingCode();
            }
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Wraps the log context and returns early when there is no controller, so a request made
        /// in that state is dropped.
        /// </summary>
        private void RequestPairCode(LogTransInfo logTransInfo)
        {
            logTransInfo = new LogTransInfo(logTransInfo);
            LogInfo("Start", logTransInfo);
            if (ViewModelController == null)
            {
                LogWarn("ViewModelController is null", logTransInfo);
                return;
            }
            ViewModelController.requestPairCode();
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Only the primary window exits, so one AltF4Exit event does not trigger an exit from
        /// every open pairing view.
        /// </summary>
        private void AltF4ExitHandler(object sender, Event.RoomsEvent e)
        {
            if (isPrimaryWindow)
            {
                LogTransInfo logTransInfo = new LogTransInfo();
                LogInfo("Start", logTransInfo);
                RoomsApplication.Instance.Exit(logTransInfo, ExitType.UserSettings);
                LogInfo("End", logTransInfo);
            }
        }

        /// <summary>
        /// A value type, so changing an item read from PairingCodes alters only a copy; updates go
        /// through UpdatePairingCodes instead.
        /// </summary>
        public struct PairingCodeStruct
        {
            public int Index { get; set; }

            public string Value { get; set; }
        }
    }
}

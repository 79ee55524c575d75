/*
 * Drives a room-picker screen: it asks a controller for the room list filtered by a search
 * pattern, shows the results as items, and turns the user's pick into a sign-in by room extension
 * id. The controller answers through eight events that OnInit subscribes and OnClean unsubscribes,
 * and each handler hides the loading indicator that the matching request showed. Typing into
 * Pattern reloads the list through a rate limiter, while Loaded fetches the unfiltered list only
 * the first time the view appears. Sign-in and sign-out failures show dialogs, and results reach
 * other windows through published RoomsEventManager events.
 */
using System.Collections.ObjectModel;
using System.Windows.Threading;
using RoomsHost.Common.Enums;
using RoomsHost.Common.UIControllers;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Loading;
using RoomsHost.Utils.Windows;

namespace RoomsHost.ViewModels.SelectRoom
{
    public class SelectRoomViewModel : ViewModelBase<UISelectRoomViewModel>
    {
        /// <summary>
        /// Runs the Pattern reload callback at ApplicationIdle dispatcher priority, so the reload
        /// waits behind pending UI work.
        /// </summary>
        private readonly RateLimiter rateLimiter = new(DispatcherPriority.ApplicationIdle);
        /// <summary>
        /// Lets Loaded fetch the list only once per view model; it is cleared after the first
        /// request.
        /// </summary>
        private bool isFirstLoad = true;
        /// <summary>
        /// Stays false until OnStarted runs, so an Alt+F4 exit event that arrives before then is
        /// ignored.
        /// </summary>
        private bool isPrimaryWindow;
        private string pattern = "";
        private SelectRoomItem? selectedItem;
        private ObservableCollection<SelectRoomItem> selectRoomItems = new();

        public ObservableCollection<SelectRoomItem> SelectRoomItems
        {
            get => selectRoomItems;
            // The collection is always replaced as a whole, never edited in place, so the
            // IsMatched notification here is the only place that flag is refreshed.
            private set
            {
                selectRoomItems = value;
                OnPropertyChanged(nameof(SelectRoomItems));
                OnPropertyChanged(nameof(IsMatched));
            }
        }

        public string Pattern
        {
            get => pattern;
            // The field changes at once, but the reload and the change notifications run only
            // inside the rate-limited callback. That callback reads Pattern when it runs, not the
            // value captured here, so it loads the latest text. Assigning the current value does
            // nothing, so no reload is started.
            set
            {
                if (pattern != value)
                {
                    pattern = value;
                    rateLimiter.Debounce(100, () =>
                    {
                        LoadRoomListByPattern(Pattern);
                        OnPropertyChanged(nameof(Pattern));
                        OnPropertyChanged(nameof(IsPatternEmpty));
                    }
                    );
                }
            }
        }

        /// <summary>
        /// Example: pattern "abc" with zero items gives false (no match), while an empty pattern
        /// with zero items gives true, so an empty list is not reported as a failed search.
        /// </summary>
        public bool IsMatched => SelectRoomItems.Count != 0 || IsPatternEmpty;
        public bool IsPatternEmpty => Pattern.Length == 0;

        public SelectRoomItem? SelectedItem
        {
            get => selectedItem;
            // Assignments are not compared with the current item, so setting the same non-null
            // item again starts another login. Error handlers set null to clear the selection;
            // that raises the change and then returns before any login.
            set
            {
                selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
                if (selectedItem == null)
                {
                    LogWarn("selectedItem is null,Return");
                    return;
                }

                if (ViewModelController == null)
                {
                    LogWarn("ViewModelController is null,Return");
                    return;
                }
                // The loading indicator shown here is hidden by whichever of OnSigninSuccess,
                // OnSigninError, onRoomAuthCodeError or OnShowExistRoomsAlert the controller
                // raises next.
                LoadingHelper.Show(nameof(SelectedItem));
                ViewModelController.loginViaRoomExtensionId(selectedItem.ExtensionId);
                LogInfo($"loginViaRoomExtensionId={selectedItem.ExtensionId}");

                if (RoomsApplication.Instance.IsTouchMode)
                    DataTracking.SelectRoom.TouchSelectRooms();
                else
                    DataTracking.SelectRoom.SelectRooms();
            }
        }

        /// <summary>
        /// Each subscription here must have a matching unsubscribe in OnClean, or the handler stays
        /// attached to the controller after cleanup. The Alt+F4 handler is registered even when
        /// there is no controller.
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
                ViewModelController.OnRoomListUpdated += OnRoomListUpdated;
                ViewModelController.OnRefreshRoomListError += OnRefreshRoomListError;
                ViewModelController.OnRoomAuthcodeError += onRoomAuthCodeError;
                ViewModelController.OnSigninError += OnSigninError;
                ViewModelController.OnSigninSuccess += OnSigninSuccess;
                ViewModelController.OnRoomAdminSignoutError += OnRoomAdminSignoutError;
                ViewModelController.OnRoomAdminSignoutSuccess += OnRoomAdminSignoutSuccess;
                ViewModelController.OnShowExistRoomsAlert += OnShowExistRoomsAlert;
            }
            RoomsEventManager.AddHandler(this, RoomsEventType.SelectRoomConfirmSignout, AltF4ExitHandler);
        }

        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);
            // Resolved from DeviceId so that, with several windows open, only the primary window's
            // Alt+F4 handler exits the application.
            isPrimaryWindow = WindowManager.Instance.IsPrimaryWindow(DeviceId);
        }

        protected override void OnClean(LogTransInfo logTransInfo)
        {
            if (ViewModelController == null)
            {
                LogWarn("ViewModelController is null");
            }
            else
            {
                ViewModelController.OnRoomListUpdated -= OnRoomListUpdated;
                ViewModelController.OnRefreshRoomListError -= OnRefreshRoomListError;
                ViewModelController.OnRoomAuthcodeError -= onRoomAuthCodeError;
                ViewModelController.OnSigninError -= OnSigninError;
                ViewModelController.OnSigninSuccess -= OnSigninSuccess;
                ViewModelController.OnRoomAdminSignoutError -= OnRoomAdminSignoutError;
                ViewModelController.OnRoomAdminSignoutSuccess -= OnRoomAdminSignoutSuccess;
                ViewModelController.OnShowExistRoomsAlert -= OnShowExistRoomsAlert;
            }
            // Undoes the AddHandler from OnInit before the base cleanup runs.
            RoomsEventManager.RemoveHandler(this);
            base.OnClean(logTransInfo);
        }

        private void AltF4ExitHandler(object sender, RoomsEvent roomsEvent)
        {
            if (isPrimaryWindow)
            {
                var logTransInfo = new LogTransInfo();
                LogInfo("Start,Exit AltF4ExitHandler", logTransInfo);
                RoomsApplication.Instance.Exit(logTransInfo, ExitType.SelectRoomConfirmSignout);
                LogInfo("End", logTransInfo);
            }
        }

        /// <summary>
        /// Callback for the exist-rooms confirm dialog: true takes the Cancel path and false takes
        /// the Continue path, as the userOption label records.
        /// </summary>
        private void AlertConfirm(bool isPrimary)
        {
            var userOption = isPrimary ? "Cancel" : "Continue";
            LogInfo($"Start,Action={userOption}");
            if (ViewModelController == null)
            {
                LogWarn("ViewModelController is null");
                return;
            }
            if (isPrimary)
            {
                ViewModelController.cancelToSignIn();
                // Clears the backing field directly instead of using the SelectedItem setter,
                // which avoids its null warning. It then raises the change by hand so the view
                // drops its highlight.
                selectedItem = null;
                OnPropertyChanged(nameof(SelectedItem));
            }
            else
            {
                // Loading stays visible until the controller reports the outcome of continuing,
                // through the sign-in success or error handlers.
                LoadingHelper.Show(nameof(AlertConfirm));
                ViewModelController.continueToSignIn();
            }
            LogInfo($"End,Action={userOption}");
        }

        public void Loaded()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            if (!isFirstLoad)
            {
                LogWarn($"Return,isFirstLoad={isFirstLoad}", logTransInfo);
                return;
            }

            LoadingHelper.Show(nameof(Loaded));
            // Requests the unfiltered list. The indicator shown just above is hidden by
            // OnRoomListUpdated or OnRefreshRoomListError.
            LoadRoomListByPattern(string.Empty);

            isFirstLoad = false;
            LogInfo("End", logTransInfo);
        }

        public void CleanPattern()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            // Goes through the Pattern setter, so the reload with an empty pattern is deferred by
            // the rate limiter. If the pattern is already empty, no reload happens. The log below
            // prints the field right away.
            Pattern = string.Empty;
            LogInfo($"{nameof(pattern)}={pattern}");
        }

        /// <summary>
        /// The parameter hides the pattern field. Callers pass either the current Pattern or an
        /// empty string.
        /// </summary>
        public void LoadRoomListByPattern(string pattern)
        {
            if (ViewModelController == null)
            {
                LogWarn("ViewModelController is null");
                return;
            }
            ViewModelController.loadRoomList(pattern);

            LogInfo($"{nameof(pattern)}={pattern}");
        }

        public void Exit()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            RoomsApplication.Instance.Exit(logTransInfo, ExitType.SelectRoomConfirmSignout);
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Nothing reaches the controller unless the user confirms the dialog.
        /// </summary>
        public void SignOut()
        {
            var signOutConfirmed = DialogUtil.ShowConfirmDialog(I18NKeys.SignOutConfirmTitle.GetLocalizationString(),
                I18NKeys.SignOutConfirmMessage.GetLocalizationString());
            if (signOutConfirmed)
            {
                if (ViewModelController == null)
                {
                    LogWarn("ViewModelController is null");
                    return;
                }
                // Hidden by OnRoomAdminSignoutError. The success handler does not hide it and only
                // publishes events.
                LoadingHelper.Show(nameof(SignOut));

                DataTracking.RoomHostStatus.Logout(LogoutType.LogoutButtonPressed);

                ViewModelController.roomAdminSignOut();

                LogInfo(nameof(SignOut));
            }
            else
                LogWarn($"User Click Cancel");
        }

        /// <summary>
        /// After a failed list refresh, the handler clears the selection and shows a dialog only
        /// for NO_ROOMS. It then resets the search. Example: with pattern "abc", CleanPattern sets
        /// it to "", and once the rate limiter fires, loadRoomList("") is requested.
        /// </summary>
        public void OnRefreshRoomListError(Ixvalin.ESignInoutErrorCode errorCode)
        {
            var logTransInfo = new LogTransInfo();
            var loc = $"{nameof(errorCode)}={errorCode}";
            LogInfo($"Start,{loc}", logTransInfo);
            LoadingHelper.Hide(nameof(OnRefreshRoomListError));
            SelectedItem = null;
            switch (errorCode)
            {
                case Ixvalin.ESignInoutErrorCode.NO_ROOMS:
                    DialogUtil.ShowSimpleDialogAsync(I18NKeys.SelectRoomNoRoomsFoundTitle.GetLocalizationString(),
                        I18NKeys.SelectRoomNoRoomsFoundMessage.GetLocalizationString());
                    break;
                default:
                    break;
            }
            CleanPattern();
            LogInfo($"End,{loc}", logTransInfo);
        }

        /// <summary>
        /// Every error code, NONE included, ends with SelectRoomBackToMyRooms being published. Only
        /// NONE skips the dialog.
        /// </summary>
        public void onRoomAuthCodeError(Ixvalin.ESignInoutErrorCode errorCode)
        {
            var logTransInfo = new LogTransInfo();
            var loc = $"{nameof(errorCode)}={errorCode}";
            LogInfo($"Start,{loc}", logTransInfo);
            LoadingHelper.Hide(nameof(onRoomAuthCodeError));
            SelectedItem = null;
            switch (errorCode)
            {
                case Ixvalin.ESignInoutErrorCode.NO_INTERNET:
                    DialogUtil.ShowSimpleDialogAsync(I18NKeys.SelectRoomCannotSelectTitle.GetLocalizationString(),
                        I18NKeys.SelectRoomCannotSelectMessageCheckNetwork.GetLocalizationString());
                    break;
                case Ixvalin.ESignInoutErrorCode.RINGOUT_DEVICE_NOT_ASSIGNED:
                    DialogUtil.ShowSimpleDialogAsync(I18NKeys.SelectRoomCannotSelectTitle.GetLocalizationString(),
                        I18NKeys.SelectRoomCannotSelectMessageDeleted.GetLocalizationString());
                    break;
                // NONE shows no dialog but still falls through to the publish below.
                case Ixvalin.ESignInoutErrorCode.NONE:
                    break;
                default:
                    DialogUtil.ShowSimpleDialogAsync(I18NKeys.SelectRoomCannotSelectTitle.GetLocalizationString(),
                        I18NKeys.SelectRoomUnknowError.GetLocalizationString());
                    break;
            }
            RoomsEventManager.Publish(RoomsEventType.SelectRoomBackToMyRooms);
            LogInfo($"End,{loc}", logTransInfo);
        }

        /// <summary>
        /// Each RoomInfo becomes one SelectRoomItem in the same order. Assigning a new collection
        /// raises the SelectRoomItems and IsMatched notifications.
        /// </summary>
        public void OnRoomListUpdated(List<Ixvalin.RoomInfo> roomInfos)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,input RoomsInfos count={roomInfos?.Count}", logTransInfo);
            var options = roomInfos.Select(r => new SelectRoomItem(r));
            SelectRoomItems = new ObservableCollection<SelectRoomItem>(options);
            LoadingHelper.Hide(nameof(OnRoomListUpdated));
            LogInfo($"End,select room options count:{SelectRoomItems?.Count}", logTransInfo);
        }

        /// <summary>
        /// Runs like onRoomAuthCodeError, with sign-in-specific messages: no-internet and timeout
        /// get their own text, and every other code gets the generic failure message.
        /// </summary>
        public void OnSigninError(Ixvalin.ESignInoutErrorCode errorType)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,{nameof(errorType)}={errorType}", logTransInfo);
            LoadingHelper.Hide(nameof(OnSigninError));
            SelectedItem = null;
            switch (errorType)
            {
                case Ixvalin.ESignInoutErrorCode.NO_INTERNET:
                    DialogUtil.ShowSimpleDialogAsync(I18NKeys.NoInternetConnection.GetLocalizationString(), I18NKeys.NoInternetConnectionMessage.GetLocalizationString());
                    break;
                case Ixvalin.ESignInoutErrorCode.API_REQUEST_TIMEOUT:
                    DialogUtil.ShowSimpleDialogAsync(I18NKeys.SignInErrorFailedTitle.GetLocalizationString(), I18NKeys.RequestTimeoutMessage.GetLocalizationString());
                    break;
                default:
                    DialogUtil.ShowSimpleDialogAsync(I18NKeys.SignInErrorFailedTitle.GetLocalizationString(), I18NKeys.SignInErrorUnknownMessage.GetLocalizationString());
                    break;
            }
            // Sends the user back to the room list after any sign-in failure, whichever dialog was
            // shown.
            RoomsEventManager.Publish(new RoomsEvent(RoomsEventType.SelectRoomBackToMyRooms));
            LogInfo($"End,{nameof(errorType)}={errorType}", logTransInfo);
        }

        public void OnSigninSuccess()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);

            DataTracking.RoomHostStatus.SignedIn(SignInType.SelectedMyRoom);

            LoadingHelper.Hide(nameof(OnSigninSuccess));
            // Tells listeners to go on with the sign-in in the next window. This view model takes
            // no further step itself.
            RoomsEventManager.Publish(RoomsEventType.SelectRoomStartToSigninNextWindow);
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// The error code is only logged. Every sign-out failure shows the same message.
        /// </summary>
        public void OnRoomAdminSignoutError(Ixvalin.ESignInoutErrorCode errorType)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            // Uses the blocking dialog, unlike the async ones used elsewhere. The loading indicator
            // shown by SignOut is hidden first.
            LoadingHelper.Hide(nameof(OnRoomAdminSignoutError));
            DialogUtil.ShowSimpleDialog(I18NKeys.SignOutFailedTitle.GetLocalizationString(), I18NKeys.SignOutFailedMessage.GetLocalizationString());
            LogInfo($"End,{nameof(errorType)} ={errorType}", logTransInfo);
        }

        public void OnRoomAdminSignoutSuccess()
        {
            var logTransInfo = new LogTransInfo();
            LogInfo("Start", logTransInfo);
            // Publishes a general sign-out event first, then a window event carrying DeviceId, so
            // the window manager knows which window finished signing out.
            RoomsEventManager.Publish(RoomsEventType.SelectRoomSignOut);
            RoomsEventManager.Publish(new RoomsWindowEvent(RoomsEventType.WindowMgrSignedOutComplete, DeviceId));
            LogInfo("End", logTransInfo);
        }

        /// <summary>
        /// Hides loading before any dialog appears. Each of the three system cases opens a confirm
        /// dialog whose choice goes to AlertConfirm, which cancels or continues the sign-in. These
        /// calls pass I18N keys instead of localized strings, unlike the simple-dialog calls.
        /// </summary>
        private void OnShowExistRoomsAlert(Ixvalin.EShowExistRoomsAlertType alertType)
        {
            var logTransInfo = new LogTransInfo();
            LogInfo($"Start,{nameof(Ixvalin.EShowExistRoomsAlertType)}={alertType}", logTransInfo);
            LoadingHelper.Hide(nameof(OnShowExistRoomsAlert));
            switch (alertType)
            {
                case Ixvalin.EShowExistRoomsAlertType.EXIST_ROOMS_SYSTEM:
                    DialogUtil.ShowConfirmDialog(
                        I18NKeys.ExistRoomsAlertExistRoomsSystemTitle,
                        I18NKeys.ExistRoomsAlertExistRoomsSystemContent,
                        I18NKeys.ExistRoomsAlertButtonCancel,
                        I18NKeys.ExistRoomsAlertButtonContinue,
                        AlertConfirm);
                    break;

                case Ixvalin.EShowExistRoomsAlertType.EXIST_ROOMS_SYSTEM_INMEETING:
                    DialogUtil.ShowConfirmDialog(
                   I18NKeys.ExistRoomsAlertExistRoomsSystemInMeetingTitle,
                   I18NKeys.ExistRoomsAlertExistRoomsSystemInMeetingContent,
                   I18NKeys.ExistRoomsAlertButtonCancel,
                   I18NKeys.ExistRoomsAlertButtonContinue,
                   AlertConfirm);
                    break;
                case Ixvalin.EShowExistRoomsAlertType.EXIST_OLD_WIN_ROOMS_SYSTEM:
                    DialogUtil.ShowConfirmDialog(
                   I18NKeys.ExistRoomsAlertExistOldWinRoomsSystemTitle,
                   I18NKeys.ExistRoomsAlertExistOldWinRoomsSystemContent,
                   I18NKeys.ExistRoomsAlertButtonCancel,
                   I18NKeys.ExistRoomsAlertButtonContinue,
                   AlertConfirm);

                    break;
                // Shows a blocking notice only. AlertConfirm is not called, so neither
                // cancelToSignIn nor continueToSignIn is sent from here.
                case Ixvalin.EShowExistRoomsAlertType.FAILED_TO_CHECK_EXIST_ROOMS2:
                    DialogUtil.ShowSimpleDialog(
                   I18NKeys.ExistRoomsAlertFailedToCheckExistRoomsTitle.GetLocalizationString(),
                   I18NKeys.ExistRoomsAlertFailedToCheckExistRoomsContent.GetLocalizationString());
                    break;
                // The device cases and any other value show nothing and make no controller call;
                // only the loading indicator has been hidden.
                case Ixvalin.EShowExistRoomsAlertType.EXIST_ROOMS_DEVICE:
                    break;
                case Ixvalin.EShowExistRoomsAlertType.EXIST_OLD_WIN_ROOMS_DEVICE:
                    break;
                default:
                    break;
            }
            LogInfo($"End,{nameof(Ixvalin.EShowExistRoomsAlertType)}={alertType}", logTransInfo);
        }
    }
}

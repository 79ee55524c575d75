/*
 * Lists a fixed set of named dialog triggers and shows the matching dialog or passcode panel when
 * one is picked by index. A static map ties each key string to an action that builds its dialog
 * from localized text. RefreshMessageBoxListInfo, run when the view model starts, copies the map's
 * keys into an array and into an observable list in the same order. Setting MessageBoxSelectIndex
 * then looks up the key at that position in the array and runs its action. Until the first refresh
 * the key array is null, so picking an index has no effect.
 */
using CommunityToolkit.Mvvm.Input;
using DranoNex;
using Ixvalin;
using RoomsHost.Event;
using RoomsHost.I18N;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.UserControls.Passcode;
using RoomsHost.ViewModels.SelectRoom;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace RoomsHost.ViewModels.DebugPanel
{
    /// <summary>
    /// The view model holds per-instance selection state, while the key map and the passcode panels
    /// are static and shared by every instance.
    /// </summary>
    public class MessageBoxInfoViewModel:ViewModelBase
    {
        /// <summary>
        /// A value of -1 falls outside the setter's range check, so it means nothing is selected
        /// and no action runs.
        /// </summary>
        private int messageBoxSelectIndex = -1;
        /// <summary>
        /// Created on first use through MessageBoxList and then kept. Refreshing clears and refills
        /// this one instance rather than replacing it.
        /// </summary>
        private ObservableCollection<string> messageBoxList;
        /// <summary>
        /// Holds the keys in the same order as MessageBoxList, so a list position can be turned
        /// back into a map key. It stays null until RefreshMessageBoxListInfo has run.
        /// </summary>
        private string[] allMessageBoxKeys;

        /// <summary>
        /// Built once when the type is initialized and reused each time the passcode entry is
        /// picked.
        /// </summary>
        private static PasscodeFloating<PasscodePanel> PasscodeFloating { get; } = new PasscodeFloating<PasscodePanel>();
        private static PasscodeFloating<PasscodePanelTouch> PasscodeFloatingTouch { get; } = new PasscodeFloating<PasscodePanelTouch>();

        /// <summary>
        /// Never returns null, because the collection is created the first time it is read. A view
        /// watching it sees the Clear and Add calls from a refresh through the collection's change
        /// notifications.
        /// </summary>
        public ObservableCollection<string> MessageBoxList
        { 
            get
            {
                return messageBoxList ?? (messageBoxList = new ObservableCollection<string>());
            }
        }

        /// <summary>
        /// The map is built once for the type and shared by all instances. The collection
        /// initializer adds each pair with Add, so two entries with the same key string would throw
        /// while the type initializes. The actions are lambdas, so localized strings, the brand
        /// name and the dialogs are only fetched when an entry is run, not when the map is built.
        /// </summary>
        private static readonly Dictionary<string, Action> errorHandlingMap =
            new Dictionary<string, Action>
            {
                #region SignInoutErrorCode
                {
                    "SelectRoomViewModel.onSignoutCodeError",
                    () =>
                    {
                        // The sign-out failure dialog uses the non-Async helper, unlike most
                        // entries below.
                        DialogUtil.ShowSimpleDialog(I18NKeysExtensions.GetLocalizationString(I18NKeys.SignOutFailedTitle),
                           I18NKeysExtensions.GetLocalizationString(I18NKeys.SignOutFailedMessage));
                    }
                },
                {
                    $"{nameof(RoomsEventType.Meeting)}.{RoomsEventType.ForceLogout}",
                    () =>
                    {
                        // The dialog is shown without waiting for it to close.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.ForceLogoutTitle),
                                I18NKeysExtensions.GetLocalizationString(I18NKeys.ForceLogoutMessage)
                        );
                    }
                },
                {
                    "SignInViewModel.TimeoutHandle",
                    () =>
                    {
                        // The timeout key and the NoInternetConnection key below show the same
                        // title and message.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.NoInternetConnection),
                                I18NKeysExtensions.GetLocalizationString(I18NKeys.NoInternetConnectionMessage));
                    }
                },
                {
                    $"SignInViewModel.{ESignInoutErrorCode.NoInternetConnection}",
                    () =>
                    {
                        // Interpolating an enum value writes its member name, so this key reads
                        // "SignInViewModel.NoInternetConnection", as long as NoInternetConnection
                        // is a named member of the enum.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.NoInternetConnection),
                                I18NKeysExtensions.GetLocalizationString(I18NKeys.NoInternetConnectionMessage));
                    }
                },
                {
                    $"SignInViewModel.{ESignInoutErrorCode.IncorrectEmailOrPassword}",
                    () =>
                    {
                        // The title argument is left empty, and only the localized incorrect email
                        // or password message is supplied.
                        DialogUtil.ShowSimpleDialogAsync(
                                "",
                                I18NKeysExtensions.GetLocalizationString(I18NKeys
                                    .SignInErrorIncorrectEmailOrPassword));
                    }
                },
                {
                    $"SignInViewModel.{ESignInoutErrorCode.AccountLocked}",
                    () =>
                    {
                        // The localized title and message are looked up each time the entry runs,
                        // so they follow the language active at that moment.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorAccountLockedTitle),
                                I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorAccountLockedMessage));
                    }
                },
                {
                    $"SignInViewModel.{ESignInoutErrorCode.Others}",
                    () =>
                    {
                        // This pairs the generic sign-in failed title with the request timeout
                        // message rather than a message for this error code.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorFailedTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.RequestTimeoutMessage));
                    }
                },
                {
                    $"SignInViewModel.{ESignInoutErrorCode.UsernameDoesNotMatch}",
                    () =>
                    {
                        // The title and message come from the sign-in unsuccessful and account
                        // extension mismatch keys.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInUnsuccessfulTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInAccountExtensionMismatchErrorMessage));
                    }
                },
                {
                    $"SignInViewModel.{ESignInoutErrorCode.AccountNoPermission}",
                    () =>
                    {
                        // The title is the generic sign-in failed title, and the message is the
                        // no-permission text.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorFailedTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorAccountNoPermissionMessage));
                    }
                },
                {
                    $"SignInViewModel.{ESignInoutErrorCode.AccountNotConfigured}",
                    () =>
                    {
                        // For this code under SignInViewModel the message is the not-configured
                        // text. The SelectRoomViewModel entry for the same code shows the
                        // no-rooms-found dialog instead.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorFailedTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorAccountNotConfigureMessage));
                    }
                },
                {
                    "SignInViewModel.ErrorParser.ErrorType.BRAND_NOT_SUPPORT",
                    () =>
                    {
                        // The brand name is passed as an extra argument to the localization call
                        // and is read from DynamicBrandService each time this entry runs.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorFailedTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorUnsupportedMessage,
                                DynamicBrandService.GetBrandName()));
                    }
                },
                {
                    "SignInViewModel.ErrorParser.ErrorType.NON_RC_ACCOUNT",
                    () =>
                    {
                        // Same failed title as the entries around it, with the message for the
                        // RC-account case.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorFailedTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorRcAccountUnsupportedMessage));
                    }
                },
                {
                    "SignInViewModel.ErrorParser.ErrorType.UNKNOWN",
                    () =>
                    {
                        // Same failed title, with the unknown-error message.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorFailedTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorUnknownMessage));
                    }
                },

                {
                    $"{nameof(SelectRoomViewModel)}.{ESignInoutErrorCode.AccountNotConfigured}",
                    () =>
                    {
                        // nameof gives "SelectRoomViewModel", so this key is
                        // "SelectRoomViewModel.AccountNotConfigured". It shares that prefix with
                        // the plain string keys such as "SelectRoomViewModel.SignOut", and all of
                        // them must stay distinct.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SelectRoomNoRoomsFoundTitle),
                                I18NKeysExtensions.GetLocalizationString(I18NKeys.SelectRoomNoRoomsFoundMessage));
                    }
                },
                {
                    $"{nameof(SelectRoomViewModel)}.{ESignInoutErrorCode.RoomDeleted}",
                    () =>
                    {
                        // The room-deleted case uses the cannot-select title with the deleted
                        // message.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SelectRoomCannotSelectTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SelectRoomCannotSelectMessageDeleted));
                    }
                },
                {
                    $"{nameof(SelectRoomViewModel)}.onRoomAuthCodeError.{ESignInoutErrorCode.NoInternetConnection}",
                    () =>
                    {
                        // The key has three parts, for example
                        // "SelectRoomViewModel.onRoomAuthCodeError.NoInternetConnection". It uses
                        // the cannot-select title with the check-network message.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SelectRoomCannotSelectTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SelectRoomCannotSelectMessageCheckNetwork));
                    }
                },
                {
                    $"{nameof(SelectRoomViewModel)}.onRoomAuthCodeError.Default",
                    () =>
                    {
                        // The fallback for room auth errors pairs the cannot-select title with the
                        // unknown-error text.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SelectRoomCannotSelectTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SelectRoomUnknowError));
                    }
                },
                {
                    $"{nameof(SelectRoomViewModel)}.onSigninCodeError.{ESignInoutErrorCode.NoInternetConnection}",
                    () =>
                    {
                        // Shows the same no-internet title and message as the SignInViewModel
                        // network entries above.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.NoInternetConnection),
                                I18NKeysExtensions.GetLocalizationString(I18NKeys.NoInternetConnectionMessage));
                    }
                },
                {
                    $"{nameof(SelectRoomViewModel)}.{ESignInoutErrorCode.Others}",
                    () =>
                    {
                        // Like the SignInViewModel Others entry, this pairs the failed title with
                        // the request timeout message.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorFailedTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.RequestTimeoutMessage));
                    }
                },
                {
                    $"{nameof(SelectRoomViewModel)}.onSigninCodeError.Default",
                    () =>
                    {
                        // The fallback for sign-in errors pairs the failed title with the
                        // unknown-error message.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorFailedTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignInErrorUnknownMessage));
                    }
                },

                #endregion

                #region Local Error
                {
                    "NetworkChange_NetworkAvailabilityChanged.Default",
                    () =>
                    {
                        // The dialog is fetched first and shown only if one was returned. When
                        // GetSimpleDialog gives null, the null-conditional call skips Show and
                        // nothing appears.
                        DialogUtil.GetSimpleDialog(
                        I18NKeysExtensions.GetLocalizationString(I18NKeys.NoInternetConnection),
                        I18NKeysExtensions.GetLocalizationString(I18NKeys.NoInternetConnectionMessage))?.Show();
                    }
                },
                {
                    "SelectRoomViewModel.SignOut",
                    () =>
                    {
                        // Only the title and message are passed to the confirm dialog, so this
                        // debug entry attaches no handling for the user's choice.
                        DialogUtil.ShowConfirmDialog(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignOutConfirmTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.SignOutConfirmMessage)
                        );
                    }
                },

                #endregion

                #region event
                {
                    $"HomeViewModel.TriggerPasscodeEvent",
                    () =>
                    {
                        // Shows the shared static panel instance rather than creating a new one
                        // for each selection.
                        PasscodeFloating.Show();
                    }
                },
                {
                    "AssignModeratorViewModel.ShowDialogModeratorNotAssigned",
                    () =>
                    {
                        // Unlike the string-based calls above, this passes the I18NKeys values
                        // themselves for the title, content and both buttons. As with the network
                        // dialog, Show is skipped if no dialog is returned.
                        DialogUtil.GetConfirmDialog(
                            I18NKeys.ToolbarAssignModeratorParticipantsPanelAssignFailDialogTitle,
                            I18NKeys.ToolbarAssignModeratorParticipantsPanelAssignFailDialogContent,
                            I18NKeys.ToolbarAssignModeratorParticipantsPanelAssignFailDialogButtonLeave,
                            I18NKeys.ToolbarAssignModeratorParticipantsPanelAssignFailDialogButtonTryagain
                            )?.Show();
                    }
                },
                #endregion

                #region Touch event

                {
                    $"{BeldavoEventName.TouchSendMeetingExtDataError}",
                    () =>
                    {
                        // Each touch entry's key is the interpolated value of a BeldavoEventName
                        // member. Its dialog uses the shared local-share error title with a text
                        // that fits the case, here the timeout text.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.TouchLocalShareErrorTitle),
                                I18NKeysExtensions.GetLocalizationString(I18NKeys.TouchLocalShareTimeoutErrorText));
                    }
                },
                {
                    $"{BeldavoEventName.TouchCommonSvrStatusNOK}",
                    () =>
                    {
                        // Same local-share error title, with the server error text.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.TouchLocalShareErrorTitle),
                                I18NKeysExtensions.GetLocalizationString(I18NKeys.TouchLocalShareServerErrorText));
                    }
                },
                {
                    $"{BeldavoEventName.TouchCommonUnknownError}",
                    () =>
                    {
                        // Same local-share error title, with the unknown error text.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.TouchLocalShareErrorTitle),
                                I18NKeysExtensions.GetLocalizationString(I18NKeys.TouchLocalShareUnknownErrorText));
                    }
                },
                {
                    $"{BeldavoEventName.TouchCommonMeetingExpired}",
                    () =>
                    {
                        // Same local-share error title, with the meeting limitation text.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.TouchLocalShareErrorTitle),
                                I18NKeysExtensions.GetLocalizationString(I18NKeys.TouchLocalShareMeetingLimitationErrorText));
                    }
                },
                {
                    $"{BeldavoEventName.TouchPresCannotStart}",
                    () =>
                    {
                        // This touch entry uses its own cannot-start title and the cannot-start
                        // banner text as the message.
                        DialogUtil.ShowSimpleDialogAsync(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.TouchCanNotStartMeetingTitle),
                                I18NKeysExtensions.GetLocalizationString(I18NKeys.BannerCannotStartMeeting));
                    }
                },

                #endregion

                #region ActivationCodeSignInController
                {
                    "ActivationCodeSignInController.OnShowExistRoomsAlert.EXIST_ROOMS_SYSTEM",
                    () =>
                    {
                        // The three exist-rooms confirm entries share the Cancel and Continue
                        // button keys and differ only in their title and content keys.
                        DialogUtil.ShowConfirmDialog(
                            I18NKeys.ExistRoomsAlertExistRoomsSystemTitle,
                            I18NKeys.ExistRoomsAlertExistRoomsSystemContent,
                            I18NKeys.ExistRoomsAlertButtonCancel,
                            I18NKeys.ExistRoomsAlertButtonContinue
                        );
                    }
                },
                {
                    "ActivationCodeSignInController.OnShowExistRoomsAlert.EXIST_ROOMS_SYSTEM_IN_MEETING",
                    () =>
                    {
                        // This is the variant for an existing system that is in a meeting.
                        DialogUtil.ShowConfirmDialog(
                            I18NKeys.ExistRoomsAlertExistRoomsSystemInMeetingTitle,
                            I18NKeys.ExistRoomsAlertExistRoomsSystemInMeetingContent,
                            I18NKeys.ExistRoomsAlertButtonCancel,
                            I18NKeys.ExistRoomsAlertButtonContinue
                        );
                    }
                },
                {
                    "ActivationCodeSignInController.OnShowExistRoomsAlert.EXIST_OLD_WIN_ROOMS_SYSTEM",
                    () =>
                    {
                        // This is the variant for an existing old Windows system.
                        DialogUtil.ShowConfirmDialog(
                            I18NKeys.ExistRoomsAlertExistOldWinRoomsSystemTitle,
                            I18NKeys.ExistRoomsAlertExistOldWinRoomsSystemContent,
                            I18NKeys.ExistRoomsAlertButtonCancel,
                            I18NKeys.ExistRoomsAlertButtonContinue
                        );
                    }
                },
                {
                    "ActivationCodeSignInController.OnShowExistRoomsAlert.FAILED_TO_CHECK_EXIST_ROOMS",
                    () =>
                    {
                        // When the existing-rooms check fails, a simple dialog with the
                        // activation-code title and content is shown instead of a confirm dialog.
                        DialogUtil.ShowSimpleDialog(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.ExistRoomsAlertFailedToCheckExistRoomsActivationCodeTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.ExistRoomsAlertFailedToCheckExistRoomsActivationCodeContent)
                        );
                    }
                },
                #endregion
                #region SelectRoomViewModel
                {
                    "SelectRoomViewModel.OnShowExistRoomsAlert.FAILED_TO_CHECK_EXIST_ROOMS",
                    () =>
                    {
                        // This uses the SelectRoomViewModel title and content keys, not the
                        // activation-code ones in the entry above.
                        DialogUtil.ShowSimpleDialog(
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.ExistRoomsAlertFailedToCheckExistRoomsTitle),
                            I18NKeysExtensions.GetLocalizationString(I18NKeys.ExistRoomsAlertFailedToCheckExistRoomsContent)
                        );
                    }
                },
                #endregion
            };

        /// <summary>
        /// Setting this runs an action as a side effect, so each assignment of a valid index shows
        /// a dialog. That includes setting the same index again, because there is no check for an
        /// unchanged value.
        /// </summary>
        public int MessageBoxSelectIndex
        { 
            get
            { 
                return messageBoxSelectIndex; 
            }
            set
            {
                // The value is stored before the range check, so an out-of-range index is still
                // kept and reported, but it runs nothing.
                messageBoxSelectIndex = value;
                // The check rejects -1, any index at or beyond the key count, and any set that
                // happens before the first refresh. For example, with 40 keys only 0 to 39 run an
                // action.
                if (allMessageBoxKeys != null && messageBoxSelectIndex >= 0 && messageBoxSelectIndex < allMessageBoxKeys.Length)
                {
                    // The array and MessageBoxList come from one snapshot, so the row at index 2
                    // in the list always maps to allMessageBoxKeys[2].
                    var messageKey = allMessageBoxKeys[messageBoxSelectIndex];
                    // The key was read from this map, and nothing shown here changes the map
                    // afterwards, so the indexer finds it.
                    errorHandlingMap[messageKey]();
                }
                // The change is reported after the action has run, and it is reported even when no
                // action ran.
                OnPropertyChanged(nameof(MessageBoxSelectIndex));
            }
        }

        /// <summary>
        /// The base start logic runs first. The list is then rebuilt from the map each time the
        /// view model starts.
        /// </summary>
        protected override void OnStarted(LogTransInfo logTransInfo)
        {
            base.OnStarted(logTransInfo);
            RefreshMessageBoxListInfo();
        }

        /// <summary>
        /// It can be called again at any time, and each call yields the same keys, because the map
        /// is fixed. Calling it before selecting keeps the array and the list in step.
        /// </summary>
        public void RefreshMessageBoxListInfo()
        {
            if (errorHandlingMap == null)
            {
                return;
            }

            // The keys are copied once into an array and the list is filled from that same array,
            // so positions match even though a Dictionary makes no promise about its enumeration
            // order.
            allMessageBoxKeys = errorHandlingMap.Select(x => x.Key).ToArray();
            // The list is cleared before refilling, so calling this again does not add the keys
            // twice.
            MessageBoxList.Clear();

            // Items are added one at a time, and each Add raises its own change notification.
            foreach (var key in allMessageBoxKeys)
            {
                MessageBoxList.Add(key);
            }
        }
    }
}

/*
 * Drives account sign-in in the web view through RoomAdminViewModel events. GetTargetUrl asks the
 * view model for a sign-in URL, which comes back through OnSignUrlUpdate and becomes the web view
 * target. Success, whether raised directly or reported as ECODE_SUCCESS on the error event, ends
 * in DoSigninSuccess, which shows loading and publishes a SignInSuccess window event. Any other
 * code hides loading and shows a localized dialog whose callback is RefreshWebView.
 * SubscribeEvents and UnsubscribeEvents attach and detach the same three handlers.
 */
using Ixvalin;

using RoomsHost.Common.Extensions;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.WebView;

namespace RoomsHost.ViewModels.SignIn
{
    public sealed class SigninAccountController : BaseSigninController<Ixvalin.ViewModels.RoomAdminViewModel>
    {
        public SigninAccountController(SignInWebView signInWebView, SigninControllerType type) : base(signInWebView, type)
        {

        }

        public override void GetTargetUrl()
        {
            // No URL is returned here. It arrives through the OnAdminSignInUrlUpdate event, so the
            // handler has to be subscribed before this call for the web view to get a target.
            this._viewModel.requestSigninUrl();
        }

        protected override void SubscribeEvents()
        {
            this._viewModel.OnAdminSignInUrlUpdate += OnSignUrlUpdate;
            this._viewModel.OnRoomadminSigninError += OnSigninCodeError;
            this._viewModel.OnRoomadminSigninSuccess += OnSigninSuccess;
        }

        protected override void UnsubscribeEvents()
        {
            // Detaches exactly the three handlers attached in SubscribeEvents. Otherwise the view
            // model would keep a reference to this controller and keep driving its web view.
            this._viewModel.OnAdminSignInUrlUpdate -= OnSignUrlUpdate;
            this._viewModel.OnRoomadminSigninError -= OnSigninCodeError;
            this._viewModel.OnRoomadminSigninSuccess -= OnSigninSuccess;
        }

        private void OnSignUrlUpdate(string url)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            // Only the UrlDesensitization form of the URL goes to the log, while SetTargetUri
            // receives the URL unchanged.
            this.LogInfo("Start,url=" + url.UrlDesensitization(), logTransInfo);
            this.SetTargetUri(url);
            this.LogInfo("End", logTransInfo);
        }

        private void OnSigninSuccess()
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            this.LogInfo("Start", logTransInfo);
            this.DoSigninSuccess(logTransInfo);
            this.LogInfo("End", logTransInfo);
        }

        private void DoSigninSuccess(LogTransInfo logTransInfo)
        {
            // Derived from the caller's LogTransInfo. Both OnSigninSuccess and the ECODE_SUCCESS
            // branch of OnSigninCodeError reach this method.
            LogTransInfo logTransInfo2 = new LogTransInfo(logTransInfo);
            this.LogInfo("Start", logTransInfo2);
            this._signInWebView.ShowLoading();
            // The event targets the main monitor's DeviceId and carries no extra arguments. The
            // last argument is the string "DoSigninSuccess", matching this method's name.
            RoomsEventManager.Publish(new RoomsWindowEvent(RoomsEventType.SignInSuccess, Utils.Windows.WindowManager.Instance.MainMonitorInfo.DeviceId, Array.Empty<object>()), "DoSigninSuccess");
            RoomsApplication.Instance.PrintOperationSystemAccount();
            this.LogInfo("End", logTransInfo2);
        }

        private void OnSigninCodeError(ESignInoutErrorCode errorCode)
        {
            LogTransInfo logTransInfo = new LogTransInfo();
            this.LogInfo($"Start,ErrorCodeType={errorCode}", logTransInfo);

            // Loading is hidden before the switch for every code. So for ECODE_SUCCESS the view
            // first hides loading, and then DoSigninSuccess shows it again.
            this._signInWebView.HideLoading();
            switch (errorCode)
            {
                case ESignInoutErrorCode.ECODE_SUCCESS:
                    // return rather than break, so this path skips the End log below, and
                    // DoSigninSuccess writes its own Start and End lines instead.
                    this.DoSigninSuccess(logTransInfo);
                    return;
                case ESignInoutErrorCode.ECODE_NETWORK:
                    {
                        // Like every error branch below, the dialog gets RefreshWebView as its
                        // callback and "OnSigninCodeError" as its source tag.
                        this._signInWebView.ShowErrorDialog(logTransInfo, I18NKeys.NoInternetConnection.GetLocalizationString(), I18NKeys.NoInternetConnectionMessage.GetLocalizationString(), this._signInWebView.RefreshWebView, "OnSigninCodeError");
                        break;
                    }
                case ESignInoutErrorCode.ECODE_INCORRECT_USERNAME_PASSWORD:
                    {
                        this._signInWebView.ShowErrorDialog(logTransInfo, "", I18NKeys.SignInErrorIncorrectEmailOrPassword.GetLocalizationString(), this._signInWebView.RefreshWebView, "OnSigninCodeError");
                        break;
                    }
                case ESignInoutErrorCode.ECODE_ACCOUNT_IS_LOCKED:
                    {
                        this._signInWebView.ShowErrorDialog(logTransInfo, I18NKeys.SignInErrorAccountLockedTitle.GetLocalizationString(), I18NKeys.SignInErrorAccountLockedMessage.GetLocalizationString(), this._signInWebView.RefreshWebView, "OnSigninCodeError");
                        break;
                    }
                case ESignInoutErrorCode.ECODE_REQUEST_TIMEOUT:
                    {
                        this._signInWebView.ShowErrorDialog(logTransInfo, I18NKeys.SignInErrorFailedTitle.GetLocalizationString(), I18NKeys.RequestTimeoutMessage.GetLocalizationString(), this._signInWebView.RefreshWebView, "OnSigninCodeError");
                        break;
                    }
                case ESignInoutErrorCode.ECODE_EXTENSION_MISMATCH:
                    {
                        this._signInWebView.ShowErrorDialog(logTransInfo, I18NKeys.SignInUnsuccessfulTitle.GetLocalizationString(), I18NKeys.SignInAccountExtensionMismatchErrorMessage.GetLocalizationString(), this._signInWebView.RefreshWebView, "OnSigninCodeError");
                        break;
                    }
                case ESignInoutErrorCode.ECODE_ROOMACCOUNT_HAVENO_ADMIN_PERMISSIONS:
                    {
                        this._signInWebView.ShowErrorDialog(logTransInfo, I18NKeys.SignInErrorFailedTitle.GetLocalizationString(), I18NKeys.SignInErrorAccountNoPermissionMessage.GetLocalizationString(), this._signInWebView.RefreshWebView, "OnSigninCodeError");
                        break;
                    }
                case ESignInoutErrorCode.ECODE_MYROOM_IS_UNCONFIGURED:
                    {
                        this._signInWebView.ShowErrorDialog(logTransInfo, I18NKeys.SignInErrorFailedTitle.GetLocalizationString(), I18NKeys.SignInErrorAccountNotConfigureMessage.GetLocalizationString(), this._signInWebView.RefreshWebView, "OnSigninCodeError");
                        break;
                    }
                // Any code not listed above falls here with the unknown-error message.
                default:
                    {
                        this._signInWebView.ShowErrorDialog(logTransInfo, I18NKeys.SignInErrorFailedTitle.GetLocalizationString(), I18NKeys.SignInErrorUnknownMessage.GetLocalizationString(), this._signInWebView.RefreshWebView, "OnSigninCodeError");
                        break;
                    }
            }

            this.LogInfo($"End,ErrorCodeType={errorCode}", logTransInfo);
        }

        public override void LoginViaAuthCode(LogTransInfo logTransInfo, string authCode, string discovery, string token)
        {
            LogTransInfo logTransInfo2 = new LogTransInfo(logTransInfo);
            this.LogInfo("Start", logTransInfo2);
            // This method does not check any outcome. Success and failure reach the controller
            // through the handlers attached in SubscribeEvents.
            this._viewModel.loginViaAuthcode(authCode, discovery, token);
            this.LogInfo("End", logTransInfo2);
        }
    }
}

/*
 * Runs activation-code sign-in on top of BaseSigninController. The base class creates the view
 * model, calls SubscribeEvents and then LoadUrl, which reaches GetTargetUrl here to ask the view
 * model for a sign-in URL. The view model answers through events. A URL update goes to the web
 * view, and success records the signed-in state and publishes an event. Errors and existing-rooms
 * alerts hide the loading indicator and show localized dialogs. Auth codes that the base class
 * pulls from a redirect URI come back through LoginViaAuthCode. AlertConfirm is the shared
 * callback of the confirm dialogs and either cancels or continues sign-in.
 */
using Ixvalin;
using Ixvalin.ViewModels;
using RoomsHost.Common.Extensions;
using RoomsHost.Event;
using RoomsHost.I18N;
using RoomsHost.Tracking;
using static RoomsHost.Tracking.DataTracking;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.WebView;

namespace RoomsHost.ViewModels.SignIn;

public sealed class ActivationCodeSignInController(SignInWebView signInWebView, SigninControllerType type) : BaseSigninController<ActivationCodeViewModel>(signInWebView, type)
{

	#region Public Methods

	public override void GetTargetUrl()
	{
		// Nothing is returned here; the URL arrives later through OnActiveCodeUrlUpdate and
		// reaches OnActivationUrlUpdate.
		_viewModel.requestSigninUrl();
	}

	#endregion

	#region Override

	/// <summary>
	/// Must stay in step with UnsubscribeEvents, or a handler stays attached to the view model
	/// after the base class cleans up.
	/// </summary>
	protected override void SubscribeEvents()
	{
		_viewModel.OnActiveCodeUrlUpdate += OnActivationUrlUpdate;
		_viewModel.OnSigninError += OnActivationError;
		_viewModel.OnSigninSuccess += OnActivationSuccess;
		_viewModel.OnShowExistRoomsAlert += OnShowExistRoomsAlert;
	}

	protected override void UnsubscribeEvents()
	{
		_viewModel.OnActiveCodeUrlUpdate -= OnActivationUrlUpdate;
		_viewModel.OnSigninError -= OnActivationError;
		_viewModel.OnSigninSuccess -= OnActivationSuccess;
		_viewModel.OnShowExistRoomsAlert -= OnShowExistRoomsAlert;
	}

	#endregion

	#region Routed Event Handler, By Activation Code

	private void OnActivationUrlUpdate(string url)
	{
		var logTransInfo = new LogTransInfo();
		// The URL is passed through UrlDesensitization before it is logged.
		LogInfo($"Start,url={url.UrlDesensitization()}", logTransInfo);
		// SetTargetUri also stops the timeout timer started in LoadUrl, so a URL that arrives in
		// time keeps the network-error view from appearing.
		SetTargetUri(url);
		LogInfo("End", logTransInfo);
	}

	private void OnActivationSuccess()
	{
		var logTransInfo = new LogTransInfo();
		LogInfo("Start", logTransInfo);
		_signInWebView.HideLoading();
		// The signed-in state is recorded before the success event is published, so subscribers
		// see the new status.
		RoomHostStatus.SignedIn(SignInType.ActivationCode);
		RoomsEventManager.Publish(RoomsEventType.SigninViaActCodeSuccess, nameof(OnActivationSuccess));
		LogInfo("End", logTransInfo);
	}

	private void OnActivationError(ESignInoutErrorCode errorCode)
	{
		var logTransInfo = new LogTransInfo();
		LogInfo($"Start,ErrorCodeType={errorCode}", logTransInfo);
		_signInWebView.HideLoading();
		// Every dialog uses RefreshWebView as its retry callback. None only hides loading and
		// shows nothing.
		switch (errorCode)
		{
			case ESignInoutErrorCode.NetWorkNotReachable:
				_signInWebView.ShowErrorDialog(logTransInfo, I18NKeys.NoInternetConnection.GetLocalizationString(),
					I18NKeys.NoInternetConnectionMessage.GetLocalizationString(), _signInWebView.RefreshWebView,
					nameof(OnActivationError));
				break;
			// An in-progress sign-in reuses the request-timeout message under the generic failure
			// title.
			case ESignInoutErrorCode.SignInOutInProgress:
				_signInWebView.ShowErrorDialog(logTransInfo, I18NKeys.SignInErrorFailedTitle.GetLocalizationString(),
					I18NKeys.RequestTimeoutMessage.GetLocalizationString(), _signInWebView.RefreshWebView,
					nameof(OnActivationError));
				break;
			case ESignInoutErrorCode.None:
				break;
			default:
				_signInWebView.ShowErrorDialog(logTransInfo, I18NKeys.SignInErrorFailedTitle.GetLocalizationString(),
					I18NKeys.SignInErrorUnknownMessage.GetLocalizationString(), _signInWebView.RefreshWebView,
					nameof(OnActivationError));
				break;
		}

		LogInfo($"End,ErrorCodeType={errorCode}", logTransInfo);
	}

	private void OnShowExistRoomsAlert(EShowExistRoomsAlertType alertType)
	{
		var logTransInfo = new LogTransInfo();
		LogInfo($"Start,EShowExistRoomsAlertType={alertType}", logTransInfo);
		_signInWebView.HideLoading();
		// The three existing-system cases ask the user to cancel or continue, while a failed check
		// shows an error dialog. ActiveMeeting, None and unlisted values only hide loading.
		switch (alertType)
		{
			case EShowExistRoomsAlertType.ExistRoomsSystem:
				// ShowConfirmDialog takes the I18N keys themselves, while ShowErrorDialog takes
				// strings already localized.
				_signInWebView.ShowConfirmDialog(logTransInfo,
					I18NKeys.ExistRoomsAlertExistRoomsSystemTitle,
					I18NKeys.ExistRoomsAlertExistRoomsSystemContent,
					I18NKeys.ExistRoomsAlertButtonCancel,
					I18NKeys.ExistRoomsAlertButtonContinue,
					AlertConfirm, nameof(OnShowExistRoomsAlert));
				break;
			case EShowExistRoomsAlertType.ExistRoomsSystemInMeeting:
				_signInWebView.ShowConfirmDialog(logTransInfo,
					I18NKeys.ExistRoomsAlertExistRoomsSystemInMeetingTitle,
					I18NKeys.ExistRoomsAlertExistRoomsSystemInMeetingContent,
					I18NKeys.ExistRoomsAlertButtonCancel,
					I18NKeys.ExistRoomsAlertButtonContinue,
					AlertConfirm, nameof(OnShowExistRoomsAlert));
				break;
			case EShowExistRoomsAlertType.ExistOldWinRoomsSystem:
				_signInWebView.ShowConfirmDialog(logTransInfo,
					I18NKeys.ExistRoomsAlertExistOldWinRoomsSystemTitle,
					I18NKeys.ExistRoomsAlertExistOldWinRoomsSystemContent,
					I18NKeys.ExistRoomsAlertButtonCancel,
					I18NKeys.ExistRoomsAlertButtonContinue,
					AlertConfirm, nameof(OnShowExistRoomsAlert));
				break;
			case EShowExistRoomsAlertType.FailedToCheckExistRooms:
				_signInWebView.ShowErrorDialog(logTransInfo,
					I18NKeys.ExistRoomsAlertFailedToCheckExistRoomsActivationCodeTitle.GetLocalizationString(),
					I18NKeys.ExistRoomsAlertFailedToCheckExistRoomsActivationCodeContent.GetLocalizationString(),
					_signInWebView.RefreshWebView,
					nameof(OnShowExistRoomsAlert));
				break;
			case EShowExistRoomsAlertType.ActiveMeeting:
			case EShowExistRoomsAlertType.None:
			default:
				break;
		}

		LogInfo($"End,EShowExistRoomsAlertType={alertType}", logTransInfo);
	}

	private void AlertConfirm(bool isPrimary)
	{
		// isPrimary true is treated as Cancel and false as Continue.
		var action = isPrimary ? "Cancel" : "Continue";
		LogInfo($"Start,Action={action}", nameof(AlertConfirm));
		if (isPrimary)
		{
			_viewModel.cancelToSignIn();
			// Cancelling tells the view model to stop, then reloads the sign-in page.
			_signInWebView.RefreshWebView(true);
		}
		else
		{
			// Loading is shown again because the success, error or alert handlers that follow
			// continueToSignIn hide it.
			_signInWebView.ShowLoading();
			_viewModel.continueToSignIn();
		}
		LogInfo($"End,Action={action}", nameof(AlertConfirm));
	}
	public override void LoginViaAuthCode(LogTransInfo logTransInfo, string authCode, string discovery, string token)
	{
		// A child LogTransInfo is built from the caller's, so these log lines stay linked to the
		// validation that found the auth code.
		var transInfo = new LogTransInfo(logTransInfo);
		LogInfo("Start", transInfo);
		_viewModel.loginViaAuthcode(authCode, discovery, token);
		LogInfo("End", transInfo);
	}

	#endregion
}

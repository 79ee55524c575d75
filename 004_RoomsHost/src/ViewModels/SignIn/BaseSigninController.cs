/*
 * Shared lifecycle for the sign-in controllers. OnInit builds a timeout timer, creates the view
 * model of type T and lets the subclass subscribe to its events. It then initializes the view
 * model and calls LoadUrl, which starts the timer and asks the subclass for a target URL. When the
 * subclass hands that URL to SetTargetUri the timer stops; if the timer fires first, the web view
 * shows a network error. ValidateUri checks a redirect URI against the application's redirect
 * host, then passes its code, discovery and token values to the subclass's LoginViaAuthCode or
 * shows an error dialog. OnClean detaches and releases these objects.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Ixvalin;
using Ixvalin.ViewModels;
using RoomsHost.Common.Extensions;
using RoomsHost.Common.Services;
using RoomsHost.Event;
using RoomsHost.I18N;
using static RoomsHost.Service.ServiceCenter;
using RoomsHost.Tracking;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.Threading;
using RoomsHost.Views.WebView;

namespace RoomsHost.ViewModels.SignIn;

/// <summary>
/// The new() constraint is what lets OnInit create the view model through Activator.CreateInstance.
/// </summary>
public abstract class BaseSigninController<T> : ViewModelBase, ISigninController where T : class, IModel, IDisposable, new()
{
	#region Fields

	/// <summary>
	/// Created in OnInit, so LoadUrl and SetTargetUri depend on OnInit having run first.
	/// </summary>
	private DispatcherTimeoutHandleTimerHelper _dispatcherTimeoutHandleTimerHelper;
	protected SigninControllerType _signinControllerType;
	protected SignInWebView _signInWebView;
	/// <summary>
	/// Owned by this controller: created in OnInit, then cleaned, disposed and set to null in
	/// OnClean.
	/// </summary>
	protected T _viewModel;

	#endregion

	#region Constructor
	public BaseSigninController(SignInWebView signInWebView, SigninControllerType type)
	{
		_signInWebView = signInWebView;
		_signinControllerType = type;
	}

	#endregion

	#region Abstract
	public abstract void GetTargetUrl();
	public abstract void LoginViaAuthCode(LogTransInfo logTransInfo, string authCode, string discovery, string token);
	protected abstract void SubscribeEvents();
	protected abstract void UnsubscribeEvents();

	#endregion

	#region ----  ---------- ---------- Public Methods ---------- ---------- ----

	/// <summary>
	/// The timer starts before the URL request, so the timeout covers the whole wait for the
	/// subclass to call SetTargetUri.
	/// </summary>
	public void LoadUrl()
	{
		LogInfo("Start", "LoadUrl");
		_dispatcherTimeoutHandleTimerHelper.Start();
		GetTargetUrl();
		LogInfo("End", "LoadUrl");
	}

	public void ExecuteScriptOnNavigationStarting()
	{
		// The RCLogin||{} form keeps an existing RCLogin object. Both injected functions post
		// their bare argument, so the host receives a title and a page name in the same form.
		_signInWebView.ExecuteScriptAsync("var RCLogin = RCLogin||{};RCLogin.setRCTopTitleBarText = function setRCTopTitleBarText(title) {window.chrome.webview.postMessage(title)};");
		_signInWebView.ExecuteScriptAsync("var RCLogin = RCLogin||{};RCLogin.nativeNavigateTo = function nativeNavigateTo(targetPageName) {window.chrome.webview.postMessage(targetPageName)};");
	}

	public bool ValidateUri(LogTransInfo logTransInfo, Uri? uri)
	{
		var transInfo = new LogTransInfo(logTransInfo);
		LogInfo("Start," + uri?.ToString().UrlDesensitization(), transInfo);
		// Only the host is compared, and case is ignored; scheme, port and path of the incoming
		// URI are not checked.
		var redirectUri = CommonServiceCenter.ApplicationService.GetRedirectUri();
		LogInfo($"redirectUriString={redirectUri}", transInfo);
		var redirectUri2 = new Uri(redirectUri);
		if (uri == null || redirectUri2 == null)
		{
			LogInfo("Return,uri is null || redirectUri is null", transInfo);
			return false;
		}

		if (!uri.Host.Equals(redirectUri2.Host, StringComparison.OrdinalIgnoreCase))
		{
			LogInfo("Return,uri error", transInfo);
			return false;
		}

		// With code=a, discovery_uri=d and token_uri=t, all three decoded values go to login. With
		// code=a and no token_uri, login gets a and null for both others, dropping d. Without
		// code, the error path runs.
		IReadOnlyDictionary<string, string> readOnlyDictionary = uri.ParseQueryString();
		readOnlyDictionary.TryGetValue("code", out var value);
		readOnlyDictionary.TryGetValue("discovery_uri", out var value2);
		readOnlyDictionary.TryGetValue("token_uri", out var value3);
		value2 = HttpUtility.UrlDecode(value2);
		value3 = HttpUtility.UrlDecode(value3);
		bool flag = string.IsNullOrEmpty(value);
		bool flag2 = string.IsNullOrEmpty(value2);
		bool flag3 = string.IsNullOrEmpty(value3);
		if (!flag && !flag2 && !flag3)
		{
			ValidationAuthCodeSuccess(transInfo, value, value2, value3);
		}
		else if (!flag && (flag2 || flag3))
		{
			ValidationAuthCodeSuccess(transInfo, value, null, null);
		}
		else
		{
			ValidationError(transInfo, uri);
		}

		LogInfo("End", transInfo);
		// True means the host matched and the URI was handled, whether login started or an error
		// dialog was shown; false is returned only for a null URI or a foreign host.
		return true;
	}

	#endregion

	#region Overrides

	protected override void OnInit(LogTransInfo logTransInfo)
	{
		base.OnInit(logTransInfo);
		// The timer exists before LoadUrl starts it at the end of this method.
		_dispatcherTimeoutHandleTimerHelper = new DispatcherTimeoutHandleTimerHelper(KeyWord, 30);
		_dispatcherTimeoutHandleTimerHelper.TimeOutHandle += dispatcherTimeoutHandleTimerHelper_TimeOutHandle;
		_dispatcherTimeoutHandleTimerHelper.Init();
		_viewModel = Activator.CreateInstance<T>();

		// Handlers are attached before initialize and LoadUrl, so events raised while the view
		// model starts up reach the subclass.
		SubscribeEvents();
		_viewModel.initialize();
		LoadUrl();
	}

	protected override void OnClean(LogTransInfo logTransInfo)
	{
		// Teardown detaches the timer and view-model handlers before the view model is cleaned and
		// disposed.
		_dispatcherTimeoutHandleTimerHelper.TimeOutHandle -= dispatcherTimeoutHandleTimerHelper_TimeOutHandle;
		_dispatcherTimeoutHandleTimerHelper.Clean();
		UnsubscribeEvents();
		_viewModel.clean();
		_viewModel.Dispose();
		_viewModel = null;
		base.OnClean(logTransInfo);
	}

	#endregion

	#region  ---------- ---------- DispatcherTimerHandle  ---------- ---------- ----------

	private void dispatcherTimeoutHandleTimerHelper_TimeOutHandle(object? sender, EventArgs e)
	{
		var transInfo = new LogTransInfo();
		LogInfo("Start", transInfo);
		// Raised when no target URL arrived before the timer expired.
		_signInWebView.ShowNetworkError(transInfo);
		LogInfo("End", transInfo);
	}

	#endregion

	#region Private Methods

	protected void SetTargetUri(string url)
	{
		LogInfo("Start");
		// Stopping here is what keeps the timeout from firing once a URL is available.
		_dispatcherTimeoutHandleTimerHelper.Stop();
		_signInWebView.SetTargetUri(url);
		LogInfo(" End");
	}

	void ValidationAuthCodeSuccess(LogTransInfo logTransInfo, string authCode, string discovery, string token)
	{
		var transInfo = new LogTransInfo(logTransInfo);
		LogInfo($"Start,SigninControllerType={_signinControllerType}", transInfo);
		// Loading is shown before handing off. In the activation-code subclass the result handlers
		// hide it again.
		_signInWebView.ShowLoading();
		LoginViaAuthCode(transInfo, authCode, discovery, token);
		LogInfo("End", transInfo);
	}

	private void ValidationError(LogTransInfo logTransInfo, Uri uri)
	{
		var transInfo = new LogTransInfo(logTransInfo);
		LogInfo("Start", transInfo);
		var error = SignInUriParserHelper.ParseValidationError(uri);
		LogInfo($"ValidationError,Uri={uri?.ToString().UrlDesensitization()},EErrorCodeType={error}", transInfo);
		// The error type comes from SignInUriParserHelper. UnKnown inserts the brand name into its
		// message, and Local shares the generic unknown message with any other value.
		switch (error)
		{
			case ErrorType.UnKnown:
				_signInWebView.ShowErrorDialog(transInfo, I18NKeys.SignInErrorFailedTitle.GetLocalizationString(),
					I18NKeys.SignInErrorUnsupportedMessage.GetLocalizationString(DynamicBrandService.GetBrandName()),
					_signInWebView.RefreshWebView,
					nameof(ValidationError));
				break;
			case ErrorType.RcAccount:
				_signInWebView.ShowErrorDialog(transInfo, I18NKeys.SignInErrorFailedTitle.GetLocalizationString(),
					I18NKeys.SignInErrorRcAccountUnsupportedMessage.GetLocalizationString(),
					_signInWebView.RefreshWebView,
					nameof(ValidationError));
				break;
			case ErrorType.Local:
			default:
				_signInWebView.ShowErrorDialog(transInfo, I18NKeys.SignInErrorFailedTitle.GetLocalizationString(),
					I18NKeys.SignInErrorUnknownMessage.GetLocalizationString(),
					_signInWebView.RefreshWebView,
					nameof(ValidationError));
				break;
		}

		LogInfo("End", transInfo);
	}

	#endregion
}

using RoomsHost.I18N;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.WebView;

namespace RoomsHost.ViewModels.SignIn
{
    /// <summary>
    /// Picks the sign-in controller that matches the way the host signs in.
    /// </summary>
    public class SigninControllerFactory
    {
        public static ISigninController Build(SignInWebView signInWebView, SigninControllerType type)
        {
            Log.Instance.Info($"SigninControllerType={type}");
            // Any type other than Account, including values added later, gets the
            // activation-code controller.
            return type == SigninControllerType.Account ? (new SigninAccountController(signInWebView, type)) : (new ActivationCodeSignInController(signInWebView, type));
        }
    }
}

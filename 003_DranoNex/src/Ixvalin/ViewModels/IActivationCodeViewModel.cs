using System.ComponentModel;

namespace Ixvalin.ViewModels;
/// <summary>
/// ViewModel of sign in product code screen.
/// </summary>
public partial interface IActivationCodeViewModel : INotifyPropertyChanged, IModel
{
    /// <summary>
    /// url is the address shown for entering the activation code; it can change while this screen
    /// is open.
    /// </summary>
    public delegate void OnActiveCodeUrlUpdateDelegate(String url);
    public delegate void OnShowExistRoomsAlertDelegate(EShowExistRoomsAlertType alertType);
    /// <summary>
    /// Sign-in ends with either this event or OnSigninSuccess, usually after OnSigninProcess.
    /// </summary>
    public delegate void OnSigninErrorDelegate(ESignInoutErrorCode errorcode);
    public delegate void OnSigninProcessDelegate();
    public delegate void OnSigninSuccessDelegate();
    /// <summary>
    /// Notify that active code url updated.
    /// </summary>
    event OnActiveCodeUrlUpdateDelegate OnActiveCodeUrlUpdate;

    /// <summary>
    /// Notify sign in error.
    /// </summary>
    event OnSigninErrorDelegate OnSigninError;

    /// <summary>
    /// Notify sign in process triggered.
    /// </summary>
    event OnSigninProcessDelegate OnSigninProcess;

    /// <summary>
    /// Notify sign in success.
    /// </summary>
    event OnSigninSuccessDelegate OnSigninSuccess;

    event OnShowExistRoomsAlertDelegate OnShowExistRoomsAlert;

    /// <summary>
    /// Re-declared with new so the interface exposes its own PropertyChanged instead of the
    /// inherited one.
    /// </summary>
    new event PropertyChangedEventHandler PropertyChanged;

    void initialize();
    void clean();
    void setDelegate(IActivationCodeViewModelControllerDelegate? @delegate);
    /// <summary>
    /// The result arrives through OnActiveCodeUrlUpdate, not as a return value.
    /// </summary>
    void requestSigninUrl();
    /// <summary>
    /// Both uris are passed through as given, alongside the code.
    /// </summary>
    void loginViaAuthcode(String code, String externDiscoveryUri, String tokenUri);
    void continueToSignIn();
    void cancelToSignIn();
}

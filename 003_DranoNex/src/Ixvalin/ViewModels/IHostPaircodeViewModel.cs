using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Ixvalin.ViewModels;
/// <summary>
/// ViewModel of sign in host pair code screen.
/// </summary>
public partial interface IHostPaircodeViewModel : INotifyPropertyChanged, IModel
{
    /// <summary>
    /// Starts the pairing animation; it comes before OnPaired or OnHostSigninError.
    /// </summary>
    public delegate void OnControllerSignInDelegate();
    public delegate void OnHostSigninErrorDelegate(ESignInoutErrorCode code);
    public delegate void OnHostSigninProcessDelegate();
    public delegate void OnHostSigninSuccessDelegate();
    public delegate void OnNetworkRecoverDelegate();
    /// <summary>
    /// Pairs with OnNetworkRecover; a pair code shown in between may be stale.
    /// </summary>
    public delegate void OnNetworkUnaviableDelegate();
    /// <summary>
    /// code replaces any code shown earlier.
    /// </summary>
    public delegate void OnPairCodeUpdatedDelegate(String code);
    public delegate void OnPairedDelegate();
    public delegate void OnSelectRoomDelegate();
    public delegate void OnUnpairDelegate();
    /// <summary>
    /// Notify the UI to start animation while device pairing with local controller
    /// </summary>
    event OnControllerSignInDelegate OnControllerSignIn;

    /// <summary>
    /// Notify Host signin failed
    /// </summary>
    event OnHostSigninErrorDelegate OnHostSigninError;
    /// <summary>
    /// Notify Host signin is on process
    /// </summary>
    event OnHostSigninProcessDelegate OnHostSigninProcess;
    /// <summary>
    /// Notify Host signin success
    /// </summary>
    event OnHostSigninSuccessDelegate OnHostSigninSuccess;

    /// <summary>
    /// Notify that network recovered
    /// </summary>
    event OnNetworkRecoverDelegate OnNetworkRecover;

    /// <summary>
    /// Notify that network disconnected.
    /// </summary>
    event OnNetworkUnaviableDelegate OnNetworkUnaviable;

    /// <summary>
    /// Notify that pair code updated.
    /// </summary>
    event OnPairCodeUpdatedDelegate OnPairCodeUpdated;

    /// <summary>
    /// Notify that device paired with system controller.
    /// </summary>
    event OnPairedDelegate OnPaired;
    /// <summary>
    /// To select room from Controller, need close the paircode UI.
    /// </summary>
    event OnSelectRoomDelegate OnSelectRoom;
    /// <summary>
    /// Notify that device is unpared.
    /// </summary>
    event OnUnpairDelegate OnUnpair;
    /// <summary>
    /// Re-declared with new so the interface exposes its own PropertyChanged.
    /// </summary>
    new event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Pairs with clean; pairing events are raised only between the two.
    /// </summary>
    void initialize();
    void clean();
    void setDelegate(IHostPaircodeViewModelControllerDelegate? @delegate);
    /// <summary>
    /// Check device is paired with a local controller.
    /// </summary>
    /// <returns>true if paired.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    Boolean isPaired();

    /// <summary>
    /// The new code arrives through OnPairCodeUpdated, not as a return value.
    /// </summary>
    void requestPairCode();
}

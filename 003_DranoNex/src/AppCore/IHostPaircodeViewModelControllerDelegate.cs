/*
 * Callbacks for pairing, host sign-in and network changes, set through
 * IHostPaircodeViewModelController.setDelegate; the new code arrives as text and errors as
 * ESignInoutErrorCode.
 */
using System;
using System.Runtime;

namespace Ixvalin {
  public interface IHostPaircodeViewModelControllerDelegate
  {
    void onPaired();
    void onUnpair();
    void onPairCodeUpdated(String code);
    void onSelectRoom();
    void onControllerSignIn();
    void onHostSigninSuccess();
    void onHostSigninProcess();
    void onHostSigninError(ESignInoutErrorCode code);
    void onNetworkUnaviable();
    void onNetworkRecover();
  }
}

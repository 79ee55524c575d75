/*
 * Receives the sign-in URL and then either success or an ESignInoutErrorCode error.
 */
using System;
using System.Runtime;

namespace Ixvalin {
  public interface IRoomAdminViewModelControllerDelegate
  {
    void onAdminSignInUrlUpdate(String url);
    void onRoomadminSigninSuccess();
    void onRoomadminSigninError(ESignInoutErrorCode errorcode);
  }
}

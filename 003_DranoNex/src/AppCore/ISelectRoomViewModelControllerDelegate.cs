/*
 * Callbacks for room selection: the updated RoomInfo list, sign-in progress, success and error,
 * auth code and room list refresh errors, admin sign-out results, and an existing-rooms alert
 * typed by EShowExistRoomsAlertType. Every error callback carries an ESignInoutErrorCode.
 */
using System.Runtime;
using System.Collections.Generic;

namespace Ixvalin {
  public interface ISelectRoomViewModelControllerDelegate
  {
    void onRoomListUpdated(List<RoomInfo> items);
    void onSigninProcess();
    void onSigninSuccess();
    void onSigninError(ESignInoutErrorCode errorcode);
    void onRoomAuthcodeError(ESignInoutErrorCode errorcode);
    void onRefreshRoomListError(ESignInoutErrorCode errorcode);
    void onRoomAdminSignoutSuccess();
    void onRoomAdminSignoutError(ESignInoutErrorCode errorcode);
    void onShowExistRoomsAlert(EShowExistRoomsAlertType alertType);
  }
}

/*
 * Room selection and sign-in: lists rooms that match a pattern string, signs in by a numeric
 * extension id, signs the room admin out, and continues or cancels sign-in.
 */
using System;
using System.Runtime;

namespace Ixvalin {
  public interface ISelectRoomViewModelController
  {
    void initialize();
    void clean();
    void setDelegate(ISelectRoomViewModelControllerDelegate @delegate);
    void loadRoomList(String pattern);
    void loginViaRoomExtensionId(long extensionid);
    void roomAdminSignOut();
    void continueToSignIn();
    void cancelToSignIn();
  }
}

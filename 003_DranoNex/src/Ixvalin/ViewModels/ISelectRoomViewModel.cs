/*
 * Contract for the view model that lists rooms and signs a room in. Room lists, sign-in progress
 * and outcomes, admin sign-out results and existing-room alerts all come back through events. Each
 * error event carries an ESignInoutErrorCode. continueToSignIn and cancelToSignIn take no
 * arguments, so any state they act on must be held by the implementation.
 */
using System.ComponentModel;
namespace Ixvalin.ViewModels
{
    public interface ISelectRoomViewModel : IModel, INotifyPropertyChanged
    {
        event PropertyChangedEventHandler PropertyChanged;
        event OnRoomListUpdatedDelegate OnRoomListUpdated;
        event OnSigninProcessDelegate OnSigninProcess;
        event OnSigninSuccessDelegate OnSigninSuccess;
        event OnSigninErrorDelegate OnSigninError;
        event OnRoomAuthcodeErrorDelegate OnRoomAuthcodeError;
        event OnRefreshRoomListErrorDelegate OnRefreshRoomListError;
        event OnRoomAdminSignoutSuccessDelegate OnRoomAdminSignoutSuccess;
        event OnRoomAdminSignoutErrorDelegate OnRoomAdminSignoutError;
        event OnShowExistRoomsAlertDelegate OnShowExistRoomsAlert;
        void initialize();
        void clean();
        void setDelegate(ISelectRoomViewModelControllerDelegate @delegate);
        /// <summary>
        /// Takes a string pattern and returns nothing. The list of RoomInfo comes back through
        /// OnRoomListUpdated, and failures come back through OnRefreshRoomListError.
        /// </summary>
        void loadRoomList(string pattern);
        /// <summary>
        /// Identifies the room by a long extension id rather than by a RoomInfo. Progress and
        /// outcome are reported only through the sign-in events.
        /// </summary>
        void loginViaRoomExtensionId(long extensionid);
        void roomAdminSignOut();
        void continueToSignIn();
        void cancelToSignIn();
        delegate void OnRefreshRoomListErrorDelegate(ESignInoutErrorCode errorcode);
        delegate void OnRoomAdminSignoutErrorDelegate(ESignInoutErrorCode errorcode);
        delegate void OnRoomAdminSignoutSuccessDelegate();
        delegate void OnRoomAuthcodeErrorDelegate(ESignInoutErrorCode errorcode);
        delegate void OnRoomListUpdatedDelegate(System.Collections.Generic.List<RoomInfo> items);
        delegate void OnShowExistRoomsAlertDelegate(EShowExistRoomsAlertType alertType);
        delegate void OnSigninErrorDelegate(ESignInoutErrorCode errorcode);
        delegate void OnSigninProcessDelegate();
        delegate void OnSigninSuccessDelegate();
    }
}

/*
 * Contract for a room-admin sign-in view model. Every method returns void, so the sign-in URL and
 * the sign-in outcome reach callers only through the events declared here.
 */
using System.ComponentModel;
namespace Ixvalin.ViewModels
{
    public interface IRoomAdminViewModel : IModel, INotifyPropertyChanged
    {
        /// <summary>
        /// PropertyChanged is declared again here although INotifyPropertyChanged already has it;
        /// one public event on an implementing class satisfies both.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
        event OnAdminSignInUrlUpdateDelegate OnAdminSignInUrlUpdate;
        event OnRoomadminSigninSuccessDelegate OnRoomadminSigninSuccess;
        event OnRoomadminSigninErrorDelegate OnRoomadminSigninError;
        void initialize();
        void clean();
        void setDelegate(IRoomAdminViewModelControllerDelegate @delegate);
        void requestSigninUrl();
        void loginViaAuthcode(string code, string externDiscoveryUri, string tokenUri);
        /// <summary>
        /// These delegates are nested in the interface, so outside code names them through the
        /// interface type.
        /// </summary>
        delegate void OnAdminSignInUrlUpdateDelegate(string url);
        delegate void OnRoomadminSigninErrorDelegate(ESignInoutErrorCode errorcode);
        delegate void OnRoomadminSigninSuccessDelegate();
    }
}

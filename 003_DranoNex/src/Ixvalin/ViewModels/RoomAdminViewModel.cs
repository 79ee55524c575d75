/*
 * Adapts a room-admin sign-in controller held in m_source to PropertyChanged and three sign-in
 * events, forwarding each command to it. The constructors register a private bridge on the source
 * with setDelegate; the source's callbacks reach the bridge, which calls the view model's raise_
 * methods, which invoke the attached handlers. Event lists are guarded by Synchronized accessors
 * and read through a local copy when raised. Once Dispose clears m_source, commands are silently
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ixvalin.ViewModels
{
    public class RoomAdminViewModel : INotifyPropertyChanged, IRoomAdminViewModel, IDisposable
    {
        private RoomAdminViewModelDelegate m_delegate;
        /// <summary>
        /// Null if given null, if the factory returned null, or after Dispose; each command checks
        /// it before forwarding.
        /// </summary>
        private IRoomAdminViewModelController m_source;

        /// <summary>
        /// The bridge is always created, so events can be subscribed even when there is no source,
        /// though nothing will raise them then.
        /// </summary>
        public RoomAdminViewModel(IRoomAdminViewModelController source)
        {
            m_source = source;

            var @delegate = new RoomAdminViewModelDelegate(this);
            m_delegate = @delegate;
            var roomAdminViewModelController = m_source;
            if (roomAdminViewModelController != null)
            {
                roomAdminViewModelController.setDelegate(@delegate);
            }
        }
        /// <summary>
        /// Uses the view-model factory singleton to obtain the source, then registers the bridge
        /// just as the other constructor does.
        /// </summary>
        public RoomAdminViewModel()
        {
            m_source = CreateTargetInstance();
            var @delegate = new RoomAdminViewModelDelegate(this);
            m_delegate = @delegate;
            var roomAdminViewModelController = m_source;
            if (roomAdminViewModelController != null)
            {
                roomAdminViewModelController.setDelegate(@delegate);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseSource();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Runs the source's clean once and then drops it; a repeated Dispose sees null and returns
        /// without a second clean.
        /// </summary>
        private void ReleaseSource()
        {
            this.m_delegate = null;
            var source = m_source;
            if (source != null)
            {
                source.clean();

                m_source = null;
            }
        }

        /// <summary>
        /// Accessors lock on this instance, so adds and removes from several threads keep a
        /// consistent handler list.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_propertyChanged, value);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_propertyChanged, value);
            }
        }

        private PropertyChangedEventHandler m_propertyChanged;

        /// <summary>
        /// Forwards sender and e exactly as given, so the caller decides what sender the handlers
        /// see.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_PropertyChanged(
            object sender,
            PropertyChangedEventArgs e
        )
        {
            // Reading the field into a local once means a concurrent removal cannot null it
            // between the check and the invoke.
            var handler = m_propertyChanged;
            if (handler != null)
            {
                handler.Invoke(sender, e);
            }
        }
        /// <summary>
        /// Same synchronized pattern; handlers receive the url string as the bridge passed it.
        /// </summary>
        public virtual event IRoomAdminViewModel.OnAdminSignInUrlUpdateDelegate OnAdminSignInUrlUpdate
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onAdminSignInUrlUpdate = (IRoomAdminViewModel.OnAdminSignInUrlUpdateDelegate)Delegate.Combine(m_onAdminSignInUrlUpdate, value);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onAdminSignInUrlUpdate = (IRoomAdminViewModel.OnAdminSignInUrlUpdateDelegate)Delegate.Remove(m_onAdminSignInUrlUpdate, value);
            }
        }

        private IRoomAdminViewModel.OnAdminSignInUrlUpdateDelegate m_onAdminSignInUrlUpdate;

        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnAdminSignInUrlUpdate(
            string url
        )
        {
            var handler = m_onAdminSignInUrlUpdate;
            if (handler != null)
            {
                handler.Invoke(url);
            }
        }
        public virtual event IRoomAdminViewModel.OnRoomadminSigninSuccessDelegate OnRoomadminSigninSuccess
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onRoomadminSigninSuccess = (IRoomAdminViewModel.OnRoomadminSigninSuccessDelegate)Delegate.Combine(m_onRoomadminSigninSuccess, value);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onRoomadminSigninSuccess = (IRoomAdminViewModel.OnRoomadminSigninSuccessDelegate)Delegate.Remove(m_onRoomadminSigninSuccess, value);
            }
        }

        private IRoomAdminViewModel.OnRoomadminSigninSuccessDelegate m_onRoomadminSigninSuccess;

        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnRoomadminSigninSuccess(
        )
        {
            var handler = m_onRoomadminSigninSuccess;
            if (handler != null)
            {
                handler.Invoke();
            }
        }
        public virtual event IRoomAdminViewModel.OnRoomadminSigninErrorDelegate OnRoomadminSigninError
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onRoomadminSigninError = (IRoomAdminViewModel.OnRoomadminSigninErrorDelegate)Delegate.Combine(m_onRoomadminSigninError, value);
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onRoomadminSigninError = (IRoomAdminViewModel.OnRoomadminSigninErrorDelegate)Delegate.Remove(m_onRoomadminSigninError, value);
            }
        }

        private IRoomAdminViewModel.OnRoomadminSigninErrorDelegate m_onRoomadminSigninError;

        /// <summary>
        /// The error code from the source reaches handlers unchanged; no mapping happens here.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnRoomadminSigninError(
            ESignInoutErrorCode errorcode
        )
        {
            var handler = m_onRoomadminSigninError;
            if (handler != null)
            {
                handler.Invoke(errorcode);
            }
        }
        public virtual void initialize()
        {
            var source = m_source;
            if (source != null)
            {
                source.initialize();
            }
        }
        /// <summary>
        /// Forwards clean but keeps the source reference, unlike Dispose, so later commands still
        /// reach it.
        /// </summary>
        public virtual void clean()
        {
            var source = m_source;
            if (source != null)
            {
                source.clean();
            }
        }
        /// <summary>
        /// Forwards the given delegate to the source using the same call the constructors use to
        /// register the bridge.
        /// </summary>
        public virtual void setDelegate(
            IRoomAdminViewModelControllerDelegate @delegate
        )
        {
            var source = m_source;
            if (source != null)
            {
                source.setDelegate(@delegate);
            }
        }
        /// <summary>
        /// Returns nothing; with no source the request is dropped without any error or event.
        /// </summary>
        public virtual void requestSigninUrl()
        {
            var source = m_source;
            if (source != null)
            {
                source.requestSigninUrl();
            }
        }
        /// <summary>
        /// The ?? null expressions leave both URIs unchanged, so null values reach the source as
        /// null; code is never checked here.
        /// </summary>
        public virtual void loginViaAuthcode(
            string code,
            string externDiscoveryUri,
            string tokenUri
        )
        {
            var source = m_source;
            if (source != null)
            {
                source.loginViaAuthcode(code, externDiscoveryUri ?? null, tokenUri ?? null);
            }
        }
        /// <summary>
        /// Whatever the factory returns, including null, becomes m_source.
        /// </summary>
        private IRoomAdminViewModelController CreateTargetInstance()
        {
            var @value = IViewModelControllerFactory.getInstance().createRoomAdminViewModelController();
            return @value;
        }


        /// <summary>
        /// Bridge from source callbacks to the view model. Being nested, it can call the protected
        /// raise_ methods.
        /// </summary>
        private class RoomAdminViewModelDelegate : IRoomAdminViewModelControllerDelegate, IDisposable
        {
            private RoomAdminViewModel m_viewModel;

            public RoomAdminViewModelDelegate(
                RoomAdminViewModel viewModel
            )
            {
                m_viewModel = viewModel;
            }

            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    ReleaseViewModel();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// After this, the three callbacks below return without raising anything.
            /// </summary>
            private void ReleaseViewModel()
            {
                m_viewModel = null;
            }

            /// <summary>
            /// The url is handed on unchanged to the matching raise method.
            /// </summary>
            public virtual void onAdminSignInUrlUpdate(
                string url
            )
            {
                // Copying to a local keeps the null check and the call consistent if
                // ReleaseViewModel runs on another thread meanwhile.
                var viewModel = m_viewModel;
                if (viewModel != null)
                {
                    viewModel.raise_OnAdminSignInUrlUpdate(url);
                }
            }
            public virtual void onRoomadminSigninSuccess(
            )
            {
                var viewModel = m_viewModel;
                if (viewModel != null)
                {
                    viewModel.raise_OnRoomadminSigninSuccess();
                }
            }
            /// <summary>
            /// Passes errorcode straight through; a null view model means the error is dropped.
            /// </summary>
            public virtual void onRoomadminSigninError(
                ESignInoutErrorCode errorcode
            )
            {
                var viewModel = m_viewModel;
                if (viewModel != null)
                {
                    viewModel.raise_OnRoomadminSigninError(errorcode);
                }
            }
        }

    }
}

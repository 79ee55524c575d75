/*
 * Exposes an ISelectRoomViewModelController source as a view model with .NET events for room
 * listing, sign-in and room-admin sign-out. Commands such as loadRoomList and
 * loginViaRoomExtensionId go to the source and return nothing. Results come back as callbacks on
 * the nested delegate registered at construction, and each callback raises the matching event on
 * this view model. The source comes either from the caller or from the view model controller
 * factory. Dispose cleans and drops the source, after which every command does nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ixvalin.ViewModels {
    public class SelectRoomViewModel : INotifyPropertyChanged, ISelectRoomViewModel, IDisposable {
        /// <summary>
        /// The callback object registered with the source; it maps each controller callback to one
        /// raise_ method in this class.
        /// </summary>
        private SelectRoomViewModelDelegate m_delegate;
        private ISelectRoomViewModelController m_source;

        /// <summary>
        /// A null source is accepted: the delegate is built but never registered, so commands do
        /// nothing and no event is raised through the delegate.
        /// </summary>
        public SelectRoomViewModel(ISelectRoomViewModelController source) {
            m_source = source;
            SelectRoomViewModelDelegate selectRoomViewModelDelegate = new SelectRoomViewModelDelegate(this);
            m_delegate = selectRoomViewModelDelegate;
            var selectRoomViewModelController = m_source;
            if (selectRoomViewModelController != null) {
                selectRoomViewModelController.setDelegate(selectRoomViewModelDelegate);
            }
            // KeepAlive keeps the view model reachable until the constructor has registered its
            // delegate.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Gets the source from the view model controller factory singleton instead of from the
        /// caller; the rest matches the other constructor.
        /// </summary>
        public SelectRoomViewModel() {
            m_source = CreateTargetInstance();
            SelectRoomViewModelDelegate selectRoomViewModelDelegate = new SelectRoomViewModelDelegate(this);
            m_delegate = selectRoomViewModelDelegate;
            var selectRoomViewModelController = m_source;
            if (selectRoomViewModelController != null) {
                selectRoomViewModelController.setDelegate(selectRoomViewModelDelegate);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Calls clean on the source and then nulls it, so a second Dispose finds nothing to clean;
        /// m_delegate is only dropped, not disposed.
        /// </summary>
        private void ClearHandlers() {
            m_delegate = null;
            var source = m_source;
            if (source != null) {
                source.clean();
                m_source = null;
            }
        }

        /// <summary>
        /// Part of INotifyPropertyChanged; raise_PropertyChanged passes the sender and arguments to
        /// subscribers unchanged.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;
        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Each raise_ method in this class copies its event to a local before the null check,
            // so an unsubscribe that races with the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if ((handler != null)) {
                handler(sender, e);
            }
        }

        public virtual event ISelectRoomViewModel.OnRoomListUpdatedDelegate OnRoomListUpdated;
        [SpecialName]
        protected virtual void raise_OnRoomListUpdated(List<RoomInfo> items) {
            ISelectRoomViewModel.OnRoomListUpdatedDelegate handler = OnRoomListUpdated;
            if ((handler != null)) {
                handler(items);
            }
        }

        public virtual event ISelectRoomViewModel.OnSigninProcessDelegate OnSigninProcess;
        [SpecialName]
        protected virtual void raise_OnSigninProcess() {
            ISelectRoomViewModel.OnSigninProcessDelegate handler = OnSigninProcess;
            if ((handler != null)) {
                handler();
            }
        }

        public virtual event ISelectRoomViewModel.OnSigninSuccessDelegate OnSigninSuccess;
        [SpecialName]
        protected virtual void raise_OnSigninSuccess() {
            ISelectRoomViewModel.OnSigninSuccessDelegate handler = OnSigninSuccess;
            if ((handler != null)) {
                handler();
            }
        }

        /// <summary>
        /// Each error event carries the source's ESignInoutErrorCode unchanged; the view model does
        /// not map, filter or merge codes.
        /// </summary>
        public virtual event ISelectRoomViewModel.OnSigninErrorDelegate OnSigninError;
        [SpecialName]
        protected virtual void raise_OnSigninError(ESignInoutErrorCode errorcode) {
            ISelectRoomViewModel.OnSigninErrorDelegate handler = OnSigninError;
            if ((handler != null)) {
                handler(errorcode);
            }
        }

        public virtual event ISelectRoomViewModel.OnRoomAuthcodeErrorDelegate OnRoomAuthcodeError;
        [SpecialName]
        protected virtual void raise_OnRoomAuthcodeError(ESignInoutErrorCode errorcode) {
            ISelectRoomViewModel.OnRoomAuthcodeErrorDelegate handler = OnRoomAuthcodeError;
            if ((handler != null)) {
                handler(errorcode);
            }
        }

        public virtual event ISelectRoomViewModel.OnRefreshRoomListErrorDelegate OnRefreshRoomListError;
        [SpecialName]
        protected virtual void raise_OnRefreshRoomListError(ESignInoutErrorCode errorcode) {
            ISelectRoomViewModel.OnRefreshRoomListErrorDelegate handler = OnRefreshRoomListError;
            if ((handler != null)) {
                handler(errorcode);
            }
        }

        public virtual event ISelectRoomViewModel.OnRoomAdminSignoutSuccessDelegate OnRoomAdminSignoutSuccess;
        [SpecialName]
        protected virtual void raise_OnRoomAdminSignoutSuccess() {
            ISelectRoomViewModel.OnRoomAdminSignoutSuccessDelegate handler = OnRoomAdminSignoutSuccess;
            if ((handler != null)) {
                handler();
            }
        }

        public virtual event ISelectRoomViewModel.OnRoomAdminSignoutErrorDelegate OnRoomAdminSignoutError;
        [SpecialName]
        protected virtual void raise_OnRoomAdminSignoutError(ESignInoutErrorCode errorcode) {
            ISelectRoomViewModel.OnRoomAdminSignoutErrorDelegate handler = OnRoomAdminSignoutError;
            if ((handler != null)) {
                handler(errorcode);
            }
        }

        /// <summary>
        /// The alert type is passed through as received, and the view model keeps no record of
        /// which alert was last shown.
        /// </summary>
        public virtual event ISelectRoomViewModel.OnShowExistRoomsAlertDelegate OnShowExistRoomsAlert;
        [SpecialName]
        protected virtual void raise_OnShowExistRoomsAlert(EShowExistRoomsAlertType alertType) {
            ISelectRoomViewModel.OnShowExistRoomsAlertDelegate handler = OnShowExistRoomsAlert;
            if ((handler != null)) {
                handler(alertType);
            }
        }


        /// <summary>
        /// Passes initialize to the source; because the delegate was registered in the constructor,
        /// callbacks triggered during initialize already reach the events.
        /// </summary>
        public virtual void initialize() {
            var source = m_source;
            if (source != null) {
                source.initialize();
            }
            GC.KeepAlive(this);
        }

        public virtual void clean() {
            var source = m_source;
            if (source != null) {
                source.clean();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Passes the caller's delegate to the source; m_delegate is not replaced, so whether the
        /// events here keep firing depends on how the source handles a second registration.
        /// </summary>
        public virtual void setDelegate(ISelectRoomViewModelControllerDelegate @delegate) {
            var source = m_source;
            if (source != null) {
                source.setDelegate(@delegate);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The pattern goes to the source unchanged, including null or empty values; the view model
        /// learns of any resulting list only through the delegate's onRoomListUpdated callback.
        /// </summary>
        public virtual void loadRoomList(string pattern) {
            var source = m_source;
            if (source != null) {
                source.loadRoomList(pattern);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The extension id is passed on as given, and this method does not check for zero or
        /// negative values; sign-in progress reaches the view model only through the delegate
        /// callbacks.
        /// </summary>
        public virtual void loginViaRoomExtensionId(long extensionid) {
            var source = m_source;
            if (source != null) {
                source.loginViaRoomExtensionId(extensionid);
            }
            GC.KeepAlive(this);
        }

        public virtual void roomAdminSignOut() {
            var source = m_source;
            if (source != null) {
                source.roomAdminSignOut();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Passed on without any state check here, so calling this, or cancelToSignIn, when no
        /// sign-in prompt is pending is left to the source to handle.
        /// </summary>
        public virtual void continueToSignIn() {
            var source = m_source;
            if (source != null) {
                source.continueToSignIn();
            }
            GC.KeepAlive(this);
        }

        public virtual void cancelToSignIn() {
            var source = m_source;
            if (source != null) {
                source.cancelToSignIn();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Called by the parameterless constructor before the delegate exists, so the source built
        /// by the factory is registered with the delegate only after this returns.
        /// </summary>
        private ISelectRoomViewModelController CreateTargetInstance() {
            ISelectRoomViewModelController result = IViewModelControllerFactory.getInstance().createSelectRoomViewModelController();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Each on* callback first reads m_viewModel, so callbacks that arrive after this
        /// delegate's Dispose are dropped without effect; otherwise it calls the matching protected
        /// raise_ method, which it can reach because this class is nested.
        /// </summary>
        private class SelectRoomViewModelDelegate : ISelectRoomViewModelControllerDelegate, IDisposable {
            private SelectRoomViewModel m_viewModel;

            public SelectRoomViewModelDelegate(SelectRoomViewModel viewModel) {
                m_viewModel = viewModel;
            }

            public virtual void onRoomListUpdated(List<RoomInfo> items) {
                var viewModel = m_viewModel;
                if (viewModel != null) {
                    viewModel.raise_OnRoomListUpdated(items);
                }
                // KeepAlive keeps the delegate reachable until the event handlers have returned,
                // even if nothing else still refers to it.
                GC.KeepAlive(this);
            }

            public virtual void onSigninProcess() {
                var viewModel = m_viewModel;
                if (viewModel != null) {
                    viewModel.raise_OnSigninProcess();
                }
                GC.KeepAlive(this);
            }

            public virtual void onSigninSuccess() {
                var viewModel = m_viewModel;
                if (viewModel != null) {
                    viewModel.raise_OnSigninSuccess();
                }
                GC.KeepAlive(this);
            }

            public virtual void onSigninError(ESignInoutErrorCode errorcode) {
                var viewModel = m_viewModel;
                if (viewModel != null) {
                    viewModel.raise_OnSigninError(errorcode);
                }
                GC.KeepAlive(this);
            }

            public virtual void onRoomAuthcodeError(ESignInoutErrorCode errorcode) {
                var viewModel = m_viewModel;
                if (viewModel != null) {
                    viewModel.raise_OnRoomAuthcodeError(errorcode);
                }
                GC.KeepAlive(this);
            }

            public virtual void onRefreshRoomListError(ESignInoutErrorCode errorcode) {
                var viewModel = m_viewModel;
                if (viewModel != null) {
                    viewModel.raise_OnRefreshRoomListError(errorcode);
                }
                GC.KeepAlive(this);
            }

            public virtual void onRoomAdminSignoutSuccess() {
                var viewModel = m_viewModel;
                if (viewModel != null) {
                    viewModel.raise_OnRoomAdminSignoutSuccess();
                }
                GC.KeepAlive(this);
            }

            public virtual void onRoomAdminSignoutError(ESignInoutErrorCode errorcode) {
                var viewModel = m_viewModel;
                if (viewModel != null) {
                    viewModel.raise_OnRoomAdminSignoutError(errorcode);
                }
                GC.KeepAlive(this);
            }

            public virtual void onShowExistRoomsAlert(EShowExistRoomsAlertType alertType) {
                var viewModel = m_viewModel;
                if (viewModel != null) {
                    viewModel.raise_OnShowExistRoomsAlert(alertType);
                }
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Only the managed back-reference to the view model is released; when disposing is
            /// false nothing happens.
            /// </summary>
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing) {
                    m_viewModel = null;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                GC.KeepAlive(this);
            }

        }

        /// <summary>
        /// Dispose(false) does nothing, so only the public Dispose path cleans and releases the
        /// source.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                ClearHandlers();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize comes after cleanup, so the object is exempt from finalization only
            // once ClearHandlers has run.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}

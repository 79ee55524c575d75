/*
 * Presents an activation-code sign-in controller as a view model. Commands go out to an
 * IActivationCodeViewModelController source, and the source's progress, success, error, URL and
 * room-alert callbacks come back as events. The constructor obtains or receives the source and
 * registers a private ActivationCodeViewModelDelegate with it. That delegate calls the protected
 * raise_ methods, which invoke the subscribed handlers. Each command reads m_source and does
 * nothing when it is null, and Dispose cleans and drops the source so that later commands are
 * no-ops.
 */
using Ixvalin;

namespace Ixvalin.ViewModels
{
    public class ActivationCodeViewModel : System.ComponentModel.INotifyPropertyChanged, IActivationCodeViewModel, System.IDisposable
    {
        /// <summary>
        /// Handler chain for INotifyPropertyChanged; invoked only through raise_PropertyChanged.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler m_PropertyChanged;
        /// <summary>
        /// Handler chains for the five sign-in events, each null until a handler is added.
        /// </summary>
        private Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninProcessDelegate m_OnSigninProcess;
        private Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninSuccessDelegate m_OnSigninSuccess;
        private Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninErrorDelegate m_OnSigninError;
        private Ixvalin.ViewModels.IActivationCodeViewModel.OnActiveCodeUrlUpdateDelegate m_OnActiveCodeUrlUpdate;
        private Ixvalin.ViewModels.IActivationCodeViewModel.OnShowExistRoomsAlertDelegate m_OnShowExistRoomsAlert;
        /// <summary>
        /// Callback object registered with the source; it relays notifications to the raise_
        /// methods.
        /// </summary>
        private ActivationCodeViewModelDelegate m_delegate;
        /// <summary>
        /// Wrapped controller; null if none was supplied or after Dispose.
        /// </summary>
        private Ixvalin.IActivationCodeViewModelController m_source;

        /// <summary>
        /// A null source is accepted: the delegate is still created but never registered, so no
        /// source calls back into this view model.
        /// </summary>
        public ActivationCodeViewModel(Ixvalin.IActivationCodeViewModelController source)
        {
            m_source = source;
            {
                // The delegate is built first so setDelegate receives an object already bound to
                // this view model.
                m_delegate = new ActivationCodeViewModelDelegate(this);
                Ixvalin.IActivationCodeViewModelController activationCodeViewModelController = m_source;
                if (activationCodeViewModelController != null)
                {
                    activationCodeViewModelController.setDelegate(m_delegate);
                }
                // KeepAlive holds the view model reachable until registration has finished.
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The source comes from the view-model controller factory singleton rather than from the
        /// caller.
        /// </summary>
        public ActivationCodeViewModel()
        {
            m_source = CreateTargetInstance();
            {
                m_delegate = new ActivationCodeViewModelDelegate(this);
                Ixvalin.IActivationCodeViewModelController activationCodeViewModelController = m_source;
                if (activationCodeViewModelController != null)
                {
                    activationCodeViewModelController.setDelegate(m_delegate);
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Reached only from Dispose(true). It drops the delegate, cleans the source, then clears
        /// m_source so that commands turn into no-ops. Repeating it finds nothing to clean.
        /// </summary>
        private void clean_lambda()
        {
            m_delegate = null;
            Ixvalin.IActivationCodeViewModelController source = m_source;
            if (source != null)
            {
                source.clean();
                m_source = null;
            }
        }

        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized takes a lock on this instance, serialising add and remove so a
            // concurrent Combine and Remove do not overwrite each other.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Combine with a null chain returns the new handler itself; Remove of the last
                // handler sets the field back to null.
                m_PropertyChanged = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(m_PropertyChanged, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_PropertyChanged = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(m_PropertyChanged, value);
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The sender is taken from the caller rather than fixed to this, so whoever raises the
        /// event decides what subscribers see as its source.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_PropertyChanged(System.Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The local copy keeps the null check and the invocation on the same chain if a
            // handler is removed concurrently.
            System.ComponentModel.PropertyChangedEventHandler handler = m_PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual event Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninProcessDelegate OnSigninProcess
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_OnSigninProcess = (Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninProcessDelegate)System.Delegate.Combine(m_OnSigninProcess, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_OnSigninProcess = (Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninProcessDelegate)System.Delegate.Remove(m_OnSigninProcess, value);
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Raised from the delegate's onSigninProcess callback; carries no arguments.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnSigninProcess()
        {
            Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninProcessDelegate handler = m_OnSigninProcess;
            if (handler != null)
            {
                handler();
            }
        }

        public virtual event Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninSuccessDelegate OnSigninSuccess
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_OnSigninSuccess = (Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninSuccessDelegate)System.Delegate.Combine(m_OnSigninSuccess, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_OnSigninSuccess = (Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninSuccessDelegate)System.Delegate.Remove(m_OnSigninSuccess, value);
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Raised from the delegate's onSigninSuccess callback; carries no arguments.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnSigninSuccess()
        {
            Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninSuccessDelegate handler = m_OnSigninSuccess;
            if (handler != null)
            {
                handler();
            }
        }

        public virtual event Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninErrorDelegate OnSigninError
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_OnSigninError = (Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninErrorDelegate)System.Delegate.Combine(m_OnSigninError, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_OnSigninError = (Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninErrorDelegate)System.Delegate.Remove(m_OnSigninError, value);
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The error code from the source is passed to subscribers unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnSigninError(Ixvalin.ESignInoutErrorCode errorcode)
        {
            Ixvalin.ViewModels.IActivationCodeViewModel.OnSigninErrorDelegate handler = m_OnSigninError;
            if (handler != null)
            {
                handler(errorcode);
            }
        }

        public virtual event Ixvalin.ViewModels.IActivationCodeViewModel.OnActiveCodeUrlUpdateDelegate OnActiveCodeUrlUpdate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_OnActiveCodeUrlUpdate = (Ixvalin.ViewModels.IActivationCodeViewModel.OnActiveCodeUrlUpdateDelegate)System.Delegate.Combine(m_OnActiveCodeUrlUpdate, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_OnActiveCodeUrlUpdate = (Ixvalin.ViewModels.IActivationCodeViewModel.OnActiveCodeUrlUpdateDelegate)System.Delegate.Remove(m_OnActiveCodeUrlUpdate, value);
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The url is passed on as received; null or empty values are not filtered here.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnActiveCodeUrlUpdate(System.String url)
        {
            Ixvalin.ViewModels.IActivationCodeViewModel.OnActiveCodeUrlUpdateDelegate handler = m_OnActiveCodeUrlUpdate;
            if (handler != null)
            {
                handler(url);
            }
        }

        public virtual event Ixvalin.ViewModels.IActivationCodeViewModel.OnShowExistRoomsAlertDelegate OnShowExistRoomsAlert
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_OnShowExistRoomsAlert = (Ixvalin.ViewModels.IActivationCodeViewModel.OnShowExistRoomsAlertDelegate)System.Delegate.Combine(m_OnShowExistRoomsAlert, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_OnShowExistRoomsAlert = (Ixvalin.ViewModels.IActivationCodeViewModel.OnShowExistRoomsAlertDelegate)System.Delegate.Remove(m_OnShowExistRoomsAlert, value);
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// alertType comes straight from the source's onShowExistRoomsAlert callback.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnShowExistRoomsAlert(Ixvalin.EShowExistRoomsAlertType alertType)
        {
            Ixvalin.ViewModels.IActivationCodeViewModel.OnShowExistRoomsAlertDelegate handler = m_OnShowExistRoomsAlert;
            if (handler != null)
            {
                handler(alertType);
            }
        }

        /// <summary>
        /// Forwarded to the source; without one, nothing is initialized.
        /// </summary>
        public virtual void initialize()
        {
            {
                Ixvalin.IActivationCodeViewModelController source = m_source;
                if (source != null)
                {
                    source.initialize();
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Forwards clean without clearing m_source, so, unlike Dispose, the view model keeps using
        /// the same source.
        /// </summary>
        public virtual void clean()
        {
            {
                Ixvalin.IActivationCodeViewModelController source = m_source;
                if (source != null)
                {
                    source.clean();
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Passes the caller's delegate straight to the source; m_delegate still refers to the
        /// object registered at construction.
        /// </summary>
        public virtual void setDelegate(Ixvalin.IActivationCodeViewModelControllerDelegate @delegate)
        {
            {
                Ixvalin.IActivationCodeViewModelController source = m_source;
                if (source != null)
                {
                    source.setDelegate(@delegate);
                }
                System.GC.KeepAlive(this);
            }
        }

        public virtual void requestSigninUrl()
        {
            {
                Ixvalin.IActivationCodeViewModelController source = m_source;
                if (source != null)
                {
                    source.requestSigninUrl();
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// All three strings are forwarded unchanged; with no source the call is silently dropped.
        /// </summary>
        public virtual void loginViaAuthcode(System.String code, System.String externDiscoveryUri, System.String tokenUri)
        {
            {
                Ixvalin.IActivationCodeViewModelController source = m_source;
                if (source != null)
                {
                    source.loginViaAuthcode(code, externDiscoveryUri, tokenUri);
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Continue and cancel both forward without arguments and become silent no-ops once there
        /// is no source.
        /// </summary>
        public virtual void continueToSignIn()
        {
            {
                Ixvalin.IActivationCodeViewModelController source = m_source;
                if (source != null)
                {
                    source.continueToSignIn();
                }
                System.GC.KeepAlive(this);
            }
        }

        public virtual void cancelToSignIn()
        {
            {
                Ixvalin.IActivationCodeViewModelController source = m_source;
                if (source != null)
                {
                    source.cancelToSignIn();
                }
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Creates the controller through the view-model controller factory singleton, not the
        /// controller factory used by the Controllers wrappers.
        /// </summary>
        private Ixvalin.IActivationCodeViewModelController CreateTargetInstance()
        {
            Ixvalin.IActivationCodeViewModelController result = Ixvalin.IViewModelControllerFactory.getInstance().createActivationCodeViewModelController();
            System.GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Releases the source only when disposing is true; with false the method returns at once.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
        {
            if (disposing)
            {
                clean_lambda();
            }
        }

        /// <summary>
        /// SuppressFinalize runs after teardown, so the object is marked finished only once
        /// clean_lambda has completed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Bridges source callbacks to this view model's events through the back-reference
        /// m_viewModel; as a nested class it may call the protected raise_ methods.
        /// </summary>
        private class ActivationCodeViewModelDelegate : Ixvalin.IActivationCodeViewModelControllerDelegate, System.IDisposable
        {
            private ViewModels.ActivationCodeViewModel m_viewModel;

            public ActivationCodeViewModelDelegate(ViewModels.ActivationCodeViewModel viewModel)
            {
                m_viewModel = viewModel;
            }

            public virtual void onSigninProcess()
            {
                {
                    // The local copy keeps the null check and the call on one reference even if
                    // Dispose clears the field meanwhile.
                    ViewModels.ActivationCodeViewModel viewModel = m_viewModel;
                    if (viewModel != null)
                    {
                        viewModel.raise_OnSigninProcess();
                    }
                    System.GC.KeepAlive(this);
                }
            }

            public virtual void onSigninSuccess()
            {
                {
                    ViewModels.ActivationCodeViewModel viewModel = m_viewModel;
                    if (viewModel != null)
                    {
                        viewModel.raise_OnSigninSuccess();
                    }
                    System.GC.KeepAlive(this);
                }
            }

            /// <summary>
            /// The error code is forwarded as received; when the back-reference is gone the
            /// callback is dropped.
            /// </summary>
            public virtual void onSigninError(Ixvalin.ESignInoutErrorCode errorcode)
            {
                {
                    ViewModels.ActivationCodeViewModel viewModel = m_viewModel;
                    if (viewModel != null)
                    {
                        viewModel.raise_OnSigninError(errorcode);
                    }
                    System.GC.KeepAlive(this);
                }
            }

            public virtual void onActiveCodeUrlUpdate(System.String url)
            {
                {
                    ViewModels.ActivationCodeViewModel viewModel = m_viewModel;
                    if (viewModel != null)
                    {
                        viewModel.raise_OnActiveCodeUrlUpdate(url);
                    }
                    System.GC.KeepAlive(this);
                }
            }

            public virtual void onShowExistRoomsAlert(Ixvalin.EShowExistRoomsAlertType alertType)
            {
                {
                    ViewModels.ActivationCodeViewModel viewModel = m_viewModel;
                    if (viewModel != null)
                    {
                        viewModel.raise_OnShowExistRoomsAlert(alertType);
                    }
                    System.GC.KeepAlive(this);
                }
            }

            /// <summary>
            /// Clearing m_viewModel turns every later callback into a no-op, so the events stop
            /// firing even if the source keeps calling.
            /// </summary>
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
            {
                if (disposing)
                {
                    m_viewModel = null;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
                System.GC.KeepAlive(this);
            }

        }

    }
}

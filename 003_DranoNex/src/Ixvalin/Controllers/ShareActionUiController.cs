/*
 * Wraps an IShareActionUiController source so that callers can drive the share guide through a
 * disposable object. Each constructor takes or builds the source, creates a nested delegate that
 * points back at this wrapper, and registers that delegate with the source. Every public method
 * passes its call to the source when one is held and does nothing otherwise. Dispose runs
 * ClearHandlers, which cleans the source once and then drops it, so every later call does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers {
    public class ShareActionUiController : IShareActionUiController, IDisposable {
        /// <summary>
        /// The delegate registered with the source at construction; this field keeps a reference to
        /// it until ClearHandlers sets it to null.
        /// </summary>
        private ShareActionUiControllerDelegate m_delegate;
        private global::Ixvalin.IShareActionUiController m_source;

        /// <summary>
        /// A null source is accepted: the delegate is still created but never registered, and every
        /// method below then does nothing.
        /// </summary>
        public ShareActionUiController(global::Ixvalin.IShareActionUiController source) {
            m_source = source;
            ShareActionUiControllerDelegate shareActionUiControllerDelegate = new ShareActionUiControllerDelegate(this);
            m_delegate = shareActionUiControllerDelegate;
            var shareActionUiController = m_source;
            if (shareActionUiController != null) {
                shareActionUiController.setDelegate(shareActionUiControllerDelegate);
            }
            // GC.KeepAlive keeps this wrapper reachable until the end of the constructor, so it
            // cannot be collected while the source is still being wired to it.
            GC.KeepAlive(this);
        }

        public ShareActionUiController() {
            // The source comes from the controller factory singleton, and a null result is handled
            // the same way as a null source argument.
            m_source = CreateTargetInstance();
            ShareActionUiControllerDelegate shareActionUiControllerDelegate = new ShareActionUiControllerDelegate(this);
            m_delegate = shareActionUiControllerDelegate;
            var shareActionUiController = m_source;
            if (shareActionUiController != null) {
                shareActionUiController.setDelegate(shareActionUiControllerDelegate);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Calls clean on the source at most once, because nulling m_source makes a second Dispose
        /// skip this block; m_delegate is only set to null and is not disposed.
        /// </summary>
        private void ClearHandlers() {
            m_delegate = null;
            var source = m_source;
            if (source != null) {
                source.clean();
                m_source = null;
            }
        }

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
        /// Passes the caller's delegate to the source as given; m_delegate is not updated, so what
        /// becomes of the delegate registered in the constructor depends on the source.
        /// </summary>
        public virtual void setDelegate(IShareActionUiControllerDelegate @delegate) {
            var source = m_source;
            if (source != null) {
                source.setDelegate(@delegate);
            }
            GC.KeepAlive(this);
        }

        public virtual void showShareGuide(EShareGuideTab tab) {
            var source = m_source;
            if (source != null) {
                source.showShareGuide(tab);
            }
            GC.KeepAlive(this);
        }

        public virtual void closeShareGuide() {
            var source = m_source;
            if (source != null) {
                source.closeShareGuide();
            }
            GC.KeepAlive(this);
        }

        private global::Ixvalin.IShareActionUiController CreateTargetInstance() {
            global::Ixvalin.IShareActionUiController result = IControllerFactory.getInstance().createShareActionUiController();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Has no callbacks of its own and only holds a back-reference to the wrapper, which
        /// Dispose clears.
        /// </summary>
        private class ShareActionUiControllerDelegate : IShareActionUiControllerDelegate, IDisposable {
            private ShareActionUiController m_controller;

            public ShareActionUiControllerDelegate(ShareActionUiController controller) {
                m_controller = controller;
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing) {
                    m_controller = null;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                GC.KeepAlive(this);
            }

        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                ClearHandlers();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}

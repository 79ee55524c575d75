using System;
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers {
    /// <summary>
    /// Same wrapping pattern as the room view model, but with no events. Its inner delegate handles
    /// no callbacks and only keeps a reference back to this object.
    /// </summary>
    public class ShareActionUiController : IShareActionUiController, IDisposable {
        private ShareActionUiControllerDelegate m_delegate;
        private global::Ixvalin.IShareActionUiController m_source;

        /// <summary>
        /// The given source may be null. In that case every method here returns without effect.
        /// </summary>
        public ShareActionUiController(global::Ixvalin.IShareActionUiController source) {
            m_source = source;
            ShareActionUiControllerDelegate __dg__ = new ShareActionUiControllerDelegate(this);
            m_delegate = __dg__;
            var __tg__ = m_source;
            if (__tg__ != null) {
                __tg__.setDelegate(__dg__);
            }
            GC.KeepAlive(this);
        }

        public ShareActionUiController() {
            m_source = CreateTargetInstance();
            ShareActionUiControllerDelegate __dg__ = new ShareActionUiControllerDelegate(this);
            m_delegate = __dg__;
            var __tg__ = m_source;
            if (__tg__ != null) {
                __tg__.setDelegate(__dg__);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Calls clean() on the source once and then drops it. A repeated Dispose finds m_source
        /// null and does nothing.
        /// </summary>
        private void ClearHandlers() {
            m_delegate = null;
            var __tg__ = m_source;
            if (__tg__ != null) {
                __tg__.clean();
                m_source = null;
            }
        }

        public virtual void initialize() {
            var __tg__ = m_source;
            if (__tg__ != null) {
                __tg__.initialize();
            }
            GC.KeepAlive(this);
        }

        public virtual void clean() {
            var __tg__ = m_source;
            if (__tg__ != null) {
                __tg__.clean();
            }
            GC.KeepAlive(this);
        }

        public virtual void setDelegate(IShareActionUiControllerDelegate @delegate) {
            var __tg__ = m_source;
            if (__tg__ != null) {
                __tg__.setDelegate(@delegate);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The tab is passed through unchecked. Any validation is left to the source.
        /// </summary>
        public virtual void showShareGuide(EShareGuideTab tab) {
            var __tg__ = m_source;
            if (__tg__ != null) {
                __tg__.showShareGuide(tab);
            }
            GC.KeepAlive(this);
        }

        public virtual void closeShareGuide() {
            var __tg__ = m_source;
            if (__tg__ != null) {
                __tg__.closeShareGuide();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Uses IControllerFactory, not the view-model factory used for room selection.
        /// </summary>
        private global::Ixvalin.IShareActionUiController CreateTargetInstance() {
            global::Ixvalin.IShareActionUiController ret_ = IControllerFactory.getInstance().createShareActionUiController();
            GC.KeepAlive(this);
            return ret_;
        }

        /// <summary>
        /// Declares no callback methods, so it only satisfies setDelegate and keeps a link back to
        /// the controller.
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

/*
 * Wraps an ITsFeedBackViewModel source for the UI, forwarding each interface call to it, such as
 * setting star and issue values, the feedback text and sending. A private sink registered on the
 * source relays its sharing-send result back as the OnSharingSend event. The source either comes
 * from the caller or, in the default constructor, from the static createInstance factory, and the
 * sink is added before either constructor returns. Dispose unregisters the sink, cleans the source
 * and drops it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using DranoNex;

namespace DranoNex.ViewModels
{
    public class TsFeedBackViewModel : INotifyPropertyChanged, ITsFeedBackViewModel, IDisposable {

        public TsFeedBackViewModel(DranoNex.ITsFeedBackViewModel source) 
        {
            SetViewModelSource(source);
        }

        /// <summary>
        /// Builds its own source through the factory, so an instance made this way can be used at
        /// once without calling SetViewModelSource.
        /// </summary>
        public TsFeedBackViewModel() {
            ITsFeedBackViewModel target = CreateTargetInstance();
            m_source = target;
            // The sink holds this view model so the source's callbacks can raise this object's
            // events.
            TsFeedBackViewModelSink delegateInstance = new TsFeedBackViewModelSink(this);
            TsFeedBackViewModelSink sink = delegateInstance;
            m_delegate = sink;
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Unregisters the sink before cleaning, then drops the source. Calling Dispose a second
        /// time does nothing because m_source is then null.
        /// </summary>
        private void removeDelegate() {
            if (m_source == null) {
                return;
            }
            m_source.removeSink(m_delegate);
            m_delegate = null;
            m_source.clean();
            m_source = null;
        }

        /// <summary>
        /// Init and init, like Clean and clean, forward the same call to the source.
        /// </summary>
        public virtual void Init() {
            m_source.init();
            GC.KeepAlive(this);
        }

        public virtual void Clean() {
            m_source.clean();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Calling this on an instance built with the default constructor removes the sink from the
        /// factory-made source, without cleaning it, and replaces that source.
        /// </summary>
        public virtual void SetViewModelSource(DranoNex.ITsFeedBackViewModel source) {
            if (m_source != null && m_delegate != null) {
                m_source.removeSink(m_delegate);
            }
            m_source = source;
            TsFeedBackViewModelSink delegateInstance = new TsFeedBackViewModelSink(this);
            TsFeedBackViewModelSink sink = delegateInstance;
            m_delegate = sink;
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }

        private class TsFeedBackViewModelSink : ITsFeedBackViewModelSink, IDisposable {
            private TsFeedBackViewModel m_viewModel;

            public TsFeedBackViewModelSink(TsFeedBackViewModel viewModel) {
                m_viewModel = viewModel;
            }

            private void removeSinkDelegates() {
                m_viewModel = null;
            }

            public virtual void onSharingSend(bool isSuccess) {
                // The null-conditional call means a callback arriving after the sink was disposed
                // does nothing instead of throwing.
                m_viewModel?.raise_OnSharingSend(isSuccess);
                GC.KeepAlive(this);
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
                if (disposing) {
                    m_viewModel = null;
                }
            }

            public void Dispose() {
                Dispose(true);
                GC.SuppressFinalize(this);
                GC.KeepAlive(this);
            }

        }

        /// <summary>
        /// Fired with the success flag each time the source reports a sharing send through the
        /// sink.
        /// </summary>
        public virtual event Action<bool> OnSharingSend;

        protected virtual void raise_OnSharingSend(bool isSuccess) {
            OnSharingSend?.Invoke(isSuccess);
        }

		public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void raise_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			var evt = PropertyChanged;
            if (evt != null) { evt(sender, e); }
        }

        public virtual void init() {
            m_source.init();
            GC.KeepAlive(this);
        }

        public virtual void clean() {
            m_source.clean();
            GC.KeepAlive(this);
        }

        public virtual void addSink(ITsFeedBackViewModelSink sink) {
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }

        public virtual void removeSink(ITsFeedBackViewModelSink sink) {
            m_source.removeSink(sink);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// None of these setters keeps a copy of the value here; each one passes it straight to the
        /// source.
        /// </summary>
        public virtual void setStarts(EStartsType type, string value) {
            m_source.setStarts(type, value);
            GC.KeepAlive(this);
        }

        public virtual void setIssues(EIssuesType type, string value) {
            m_source.setIssues(type, value);
            GC.KeepAlive(this);
        }

        public virtual void setFeedbackContext(string feedback) {
            m_source.setFeedbackContext(feedback);
            GC.KeepAlive(this);
        }

        public virtual void sendFeedback() {
            m_source.sendFeedback();
            GC.KeepAlive(this);
        }

        public virtual void sendGenearlFeedback() {
            m_source.sendGenearlFeedback();
            GC.KeepAlive(this);
        }

        public virtual void endWithHighStar(EStartsType type, string value) {
            m_source.endWithHighStar(type, value);
            GC.KeepAlive(this);
        }

        public virtual void endWithCancel() {
            m_source.endWithCancel();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Only the default constructor calls this. KeepAlive keeps this object reachable while the
        /// factory runs.
        /// </summary>
        private ITsFeedBackViewModel CreateTargetInstance() {
            ITsFeedBackViewModel result = DranoNex.ITsFeedBackViewModel.createInstance();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Disposing detaches and cleans the source whether the factory made it or a caller
        /// supplied it, so a source passed to the one-argument constructor is also cleaned by this
        /// object.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                removeDelegate();
            }
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        private TsFeedBackViewModelSink m_delegate;
        private ITsFeedBackViewModel m_source;
    }
}

/*
 * Wraps an IThumbnailViewModel source so UI code can bind to it. Each interface call is forwarded
 * to the source, and a private sink registered on the source turns the source's callbacks into
 * property updates and .NET events. For ThumbnailViewPort, Size or Position, the sink sets the
 * private setter, which raises PropertyChanged, and then fires the matching On... event. A
 * visibility change only fires OnIsVisibleUpdated. A source must be attached, through the
 * one-argument constructor or SetViewModelSource, before any forwarding member is called. Dispose
 * detaches the sink, cleans the source and leaves the object without a source.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using DranoNex;

namespace DranoNex.ViewModels
{
    public class ThumbnailViewModel : INotifyPropertyChanged, IThumbnailViewModel, IDisposable {

        public ThumbnailViewModel(DranoNex.IThumbnailViewModel source) 
        {
            SetViewModelSource(source);
        }

        /// <summary>
        /// Leaves m_source null, so SetViewModelSource must be called before Init, the property
        /// getters or any other forwarding member, or they throw NullReferenceException.
        /// </summary>
        public ThumbnailViewModel() {
        }

        /// <summary>
        /// Detaches the sink before cleaning the source, so that no callback reaches this object
        /// while the source shuts down. It does nothing when no source is set, so a second call
        /// is a no-op.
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
        /// Init and Clean do the same as the lower-case init and clean further down; all four
        /// forward straight to the source. GC.KeepAlive keeps this wrapper reachable until the
        /// forwarded call has returned.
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
        /// Each call removes the sink from an earlier call from the previous source, then adds a
        /// new sink.
        /// </summary>
        public virtual void SetViewModelSource(DranoNex.IThumbnailViewModel source) {
            // Only the sink is removed from the old source; the old source is not cleaned, unlike
            // in Dispose. A null source is still stored, and then addSink throws
            // NullReferenceException.
            if (m_source != null && m_delegate != null) {
                m_source.removeSink(m_delegate);
            }
            m_source = source;
            // A fresh sink is made on each call, so the new source never shares a sink object with
            // an earlier source.
            ThumbnailViewModelSink delegateInstance = new ThumbnailViewModelSink(this);
            ThumbnailViewModelSink sink = delegateInstance;
            m_delegate = sink;
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Receives callbacks from the source and passes them to the owning view model, which the
        /// source reaches only through this back-reference.
        /// </summary>
        private class ThumbnailViewModelSink : IThumbnailViewModelSink, IDisposable {
            private ThumbnailViewModel m_viewModel;

            public ThumbnailViewModelSink(ThumbnailViewModel viewModel) {
                m_viewModel = viewModel;
            }

            private void removeSinkDelegates() {
                m_viewModel = null;
            }

            public virtual void onThumbnailViewPortUpdated(IViewPortViewModel thumbnailViewPort) {
                // The value is stored first, which raises PropertyChanged for ThumbnailViewPort,
                // so bound views are updated before OnThumbnailViewPort subscribers run.
                m_viewModel.ThumbnailViewPort = thumbnailViewPort;
                m_viewModel.raise_OnThumbnailViewPort(thumbnailViewPort);
                GC.KeepAlive(this);
            }

            public virtual void onSizeUpdated(EIconSize size) {
                m_viewModel.Size = size;
                m_viewModel.raise_OnSize(size);
                GC.KeepAlive(this);
            }

            public virtual void onPositionUpdated(EIconPosition position) {
                m_viewModel.Position = position;
                m_viewModel.raise_OnPosition(position);
                GC.KeepAlive(this);
            }

            public virtual void onIsVisibleUpdated([MarshalAs(UnmanagedType.U1)] bool isVisible) {
                // No property backs visibility in this class, so only the event fires; callers
                // read the current value through getIsVisible.
                m_viewModel.raise_OnIsVisibleUpdated(isVisible);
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

		public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void raise_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			var evt = PropertyChanged;
            if (evt != null) { evt(sender, e); }
        }

        /// <summary>
        /// The getter asks the source through getThumbnailViewPort on every read and caches the
        /// answer, so a read matches the source even when no callback has arrived. Within this
        /// class, the private setter is only assigned from the sink.
        /// </summary>
        public virtual IViewPortViewModel ThumbnailViewPort {
            get {
                IViewPortViewModel thumbnailViewPort = getThumbnailViewPort();
                m_thumbnailViewPort = thumbnailViewPort;
                return thumbnailViewPort;
            }
            private set {
                m_thumbnailViewPort = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("ThumbnailViewPort"));
            }
        }

        public virtual event IThumbnailViewModel.OnThumbnailViewPortDelegate OnThumbnailViewPort;

        protected virtual void raise_OnThumbnailViewPort(IViewPortViewModel thumbnailViewPort) {
			var evt = OnThumbnailViewPort;
            if (evt != null) { evt(thumbnailViewPort); }
        }

        public virtual EIconSize Size {
            get {
                EIconSize size = getSize();
                m_size = size;
                return size;
            }
            private set {
                m_size = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("Size"));
            }
        }

        public virtual event IThumbnailViewModel.OnSizeDelegate OnSize;

        protected virtual void raise_OnSize(EIconSize size) {
			var evt = OnSize;
            if (evt != null) { evt(size); }
        }

        /// <summary>
        /// Position follows the same pattern as Size: it is read through getPosition, and the
        /// setter is only assigned from onPositionUpdated.
        /// </summary>
        public virtual EIconPosition Position {
            get {
                EIconPosition position = getPosition();
                m_position = position;
                return position;
            }
            private set {
                m_position = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("Position"));
            }
        }

        public virtual event IThumbnailViewModel.OnPositionDelegate OnPosition;

        protected virtual void raise_OnPosition(EIconPosition position) {
			var evt = OnPosition;
            if (evt != null) { evt(position); }
        }

        public virtual event IThumbnailViewModel.OnIsVisibleUpdatedDelegate OnIsVisibleUpdated;

        protected virtual void raise_OnIsVisibleUpdated([MarshalAs(UnmanagedType.U1)] bool isVisible) {
			var evt = OnIsVisibleUpdated;
            if (evt != null) { evt(isVisible); }
        }

        public virtual void init() {
            m_source.init();
            GC.KeepAlive(this);
        }

        public virtual void clean() {
            m_source.clean();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Registers an extra sink directly on the source. Such sinks are not tracked here, and
        /// Dispose only removes m_delegate.
        /// </summary>
        public virtual void addSink(IThumbnailViewModelSink sink) {
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }

        public virtual void removeSink(IThumbnailViewModelSink sink) {
            m_source.removeSink(sink);
            GC.KeepAlive(this);
        }

        public virtual IViewPortViewModel getThumbnailViewPort() {
            IViewPortViewModel result = m_source.getThumbnailViewPort();
            GC.KeepAlive(this);
            return result;
        }

        public virtual EIconSize getSize() {
            EIconSize result = m_source.getSize();
            GC.KeepAlive(this);
            return result;
        }

        public virtual EIconPosition getPosition() {
            EIconPosition result = m_source.getPosition();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// With U1, the bool is marshalled as a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool getIsVisible() {
            var result = m_source.getIsVisible();
            GC.KeepAlive(this);
            return result;
        }

        public virtual void setActiveCellSize(double width, double height) {
            m_source.setActiveCellSize(width, height);
            GC.KeepAlive(this);
        }

        public virtual void setDisplayId(string displayId) {
            m_source.setDisplayId(displayId);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The class declares no finalizer, so the source is only detached and cleaned when Dispose
        /// is called.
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

        /// <summary>
        /// These fields hold the last values read by the getters or pushed by the sink.
        /// </summary>
        private IViewPortViewModel m_thumbnailViewPort;
        private EIconSize m_size;
        private EIconPosition m_position;
        private ThumbnailViewModelSink m_delegate;
        private IThumbnailViewModel m_source;
    }
}

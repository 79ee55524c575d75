/*
 * Wraps an IAnnotationsController source so that its callbacks surface as .NET events. The wrapper
 * registers a private sink on the source. When the source calls onAnnotationsReload,
 * onAnnotationsNewdata, onAnnotationsInvalidate or onAnnotationsChange on that sink, the sink
 * calls the matching raise_ method, which invokes the handlers attached to the corresponding
 * event. The interface methods and Init/Clean pass straight through to that same source. The
 * source comes from createInstance in the parameterless constructor or from SetViewModelSource.
 * Dispose detaches the sink and cleans the source, after which every forwarding method would
 * dereference a null m_source.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using DranoNex;

namespace DranoNex.ViewModels
{
    public class AnnotationsController : INotifyPropertyChanged, IAnnotationsController, IDisposable
    {

        /// <summary>
        /// Callback object handed to the source. It holds a strong reference back to the wrapper
        /// and turns each sink callback into a call to the wrapper's protected raise_ method with
        /// the same arguments.
        /// </summary>
        private class AnnotationsSink : IAnnotationsControllerSink, IDisposable
        {
            private AnnotationsController m_viewModel;

            /// <summary>
            /// This only drops the back-reference. After it runs, any further callback on this sink
            /// throws NullReferenceException because m_viewModel is null.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                    m_viewModel = null;
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                GC.KeepAlive(this);
            }


            public AnnotationsSink(AnnotationsController viewModel)
            {
                m_viewModel = viewModel;
            }
            public virtual void onAnnotationsReload()
            {
                m_viewModel.raise_OnAnnotationsReload();
                GC.KeepAlive(this);
            }
            public virtual void onAnnotationsNewdata()
            {
                m_viewModel.raise_OnAnnotationsNewdata();
                GC.KeepAlive(this);
            }
            /// <summary>
            /// Tag and animationInterval reach OnAnnotationsInvalidate handlers unchanged; nothing
            /// is filtered or converted here.
            /// </summary>
            public virtual void onAnnotationsInvalidate(long tag, float animationInterval)
            {
                m_viewModel.raise_OnAnnotationsInvalidate(tag, animationInterval);
                GC.KeepAlive(this);
            }
            public virtual void onAnnotationsChange()
            {
                m_viewModel.raise_OnAnnotationsChange();
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// The source must not be null, because SetViewModelSource calls addSink on it right after
        /// storing it.
        /// </summary>
        public AnnotationsController(IAnnotationsController source)
        {
            SetViewModelSource(source);
        }
        /// <summary>
        /// Does the same steps as SetViewModelSource, minus the removal of an earlier sink, because
        /// m_source is still null at this point.
        /// </summary>
        public AnnotationsController()
        {
            var source = global::DranoNex.IAnnotationsController.createInstance();
            GC.KeepAlive(this);
            m_source = source;
            var sink = new AnnotationsSink(this);
            m_delegate = sink;
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// With disposing false nothing is released; only the Dispose() path reaches ReleaseSource.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                ReleaseSource();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The order matters. The sink is removed before clean so that no callback reaches a
        /// wrapper that is being torn down, and m_source is nulled last. Calling it a second time
        /// does nothing.
        /// </summary>
        private void ReleaseSource()
        {
            if (m_source == null)
                return;
            m_source.removeSink(m_delegate);
            // m_delegate is cleared together with m_source, so SetViewModelSource finds no stale
            // sink to remove after a release.
            m_delegate = null;
            m_source.clean();
            m_source = null;
        }

        /// <summary>
        /// Init and init both forward to m_source.init, and Clean and clean both forward to
        /// m_source.clean. Unlike Dispose, Clean leaves the sink registered and m_source set, so
        /// the wrapper stays usable afterwards.
        /// </summary>
        public virtual void Init()
        {
            m_source.init();
            // GC.KeepAlive(this) keeps this wrapper reachable until the call above has returned,
            // so it cannot be collected while the source is still working on its behalf.
            GC.KeepAlive(this);
        }

        public virtual void Clean()
        {
            m_source.clean();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Removes this wrapper's sink from any previous source before registering a new sink on
        /// the given source, so ReleaseSource only needs to detach the latest sink.
        /// </summary>
        public virtual void SetViewModelSource(IAnnotationsController source)
        {
            // Both fields are tested because removeSink is given m_delegate. On the first call
            // from the source-taking constructor, both are null and nothing is removed.
            if (m_source != null && m_delegate != null)
                m_source.removeSink(m_delegate);
            m_source = source;
            var sink = new AnnotationsSink(this);
            m_delegate = sink;
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }
        private AnnotationsSink m_delegate;
        private IAnnotationsController m_source;
        private PropertyChangedEventHandler m_propertyChanged;
        /// <summary>
        /// The Synchronized add and remove lock on this instance. Delegate.Combine and
        /// Delegate.Remove build a new invocation list each time, so a raise already in progress
        /// keeps the list it read.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_propertyChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_propertyChanged, value);
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler;
            // The field is copied to a local before the null check. A handler removed on another
            // thread between the check and the call therefore cannot turn the invocation into a
            // call on null.
            handler = m_propertyChanged;
            if (handler != null)
                handler(sender, e);
        }
        private IAnnotationsController.OnAnnotationsReloadDelegate m_onAnnotationsReload;
        public virtual event IAnnotationsController.OnAnnotationsReloadDelegate OnAnnotationsReload
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onAnnotationsReload = (IAnnotationsController.OnAnnotationsReloadDelegate)Delegate.Combine(m_onAnnotationsReload, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onAnnotationsReload = (IAnnotationsController.OnAnnotationsReloadDelegate)Delegate.Remove(m_onAnnotationsReload, value);
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnAnnotationsReload()
        {
            IAnnotationsController.OnAnnotationsReloadDelegate handler;
            handler = m_onAnnotationsReload;
            if (handler != null)
                handler();
        }
        private IAnnotationsController.OnAnnotationsNewdataDelegate m_onAnnotationsNewdata;
        public virtual event IAnnotationsController.OnAnnotationsNewdataDelegate OnAnnotationsNewdata
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onAnnotationsNewdata = (IAnnotationsController.OnAnnotationsNewdataDelegate)Delegate.Combine(m_onAnnotationsNewdata, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onAnnotationsNewdata = (IAnnotationsController.OnAnnotationsNewdataDelegate)Delegate.Remove(m_onAnnotationsNewdata, value);
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnAnnotationsNewdata()
        {
            IAnnotationsController.OnAnnotationsNewdataDelegate handler;
            handler = m_onAnnotationsNewdata;
            if (handler != null)
                handler();
        }
        private IAnnotationsController.OnAnnotationsInvalidateDelegate m_onAnnotationsInvalidate;
        public virtual event IAnnotationsController.OnAnnotationsInvalidateDelegate OnAnnotationsInvalidate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onAnnotationsInvalidate = (IAnnotationsController.OnAnnotationsInvalidateDelegate)Delegate.Combine(m_onAnnotationsInvalidate, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onAnnotationsInvalidate = (IAnnotationsController.OnAnnotationsInvalidateDelegate)Delegate.Remove(m_onAnnotationsInvalidate, value);
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnAnnotationsInvalidate(long tag, float animationInterval)
        {
            IAnnotationsController.OnAnnotationsInvalidateDelegate handler;
            handler = m_onAnnotationsInvalidate;
            if (handler != null)
                handler(tag, animationInterval);
        }
        private IAnnotationsController.OnAnnotationsChangeDelegate m_onAnnotationsChange;
        public virtual event IAnnotationsController.OnAnnotationsChangeDelegate OnAnnotationsChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onAnnotationsChange = (IAnnotationsController.OnAnnotationsChangeDelegate)Delegate.Combine(m_onAnnotationsChange, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onAnnotationsChange = (IAnnotationsController.OnAnnotationsChangeDelegate)Delegate.Remove(m_onAnnotationsChange, value);
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnAnnotationsChange()
        {
            IAnnotationsController.OnAnnotationsChangeDelegate handler;
            handler = m_onAnnotationsChange;
            if (handler != null)
                handler();
        }
        public virtual void init()
        {
            m_source.init();
            GC.KeepAlive(this);
        }

        public virtual void clean()
        {
            m_source.clean();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Sinks added here go straight to the source and the wrapper does not track them.
        /// ReleaseSource detaches only m_delegate, so callers must remove their own sinks.
        /// </summary>
        public virtual void addSink(IAnnotationsControllerSink sink)
        {
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }

        public virtual void removeSink(IAnnotationsControllerSink sink)
        {
            m_source.removeSink(sink);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The wrapper caches nothing; each call asks the source again and returns its result as
        /// is.
        /// </summary>
        public virtual IAnnotationsViewModel getAnnotationsModel()
        {
            var result = m_source.getAnnotationsModel();
            
            GC.KeepAlive(this);
            return (result);
        }

        /// <summary>
        /// The wrapper passes tags through without copying or checking it, so null or empty lists
        /// are handled, or not, by the source.
        /// </summary>
        public virtual void removeAnnotationData(List<long> tags)
        {
            m_source.removeAnnotationData(tags);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Builds a new source the same way as the parameterless constructor, but it neither stores
        /// it nor attaches a sink.
        /// </summary>
        private IAnnotationsController CreateTargetInstance()
        {
            
            var result = global::DranoNex.IAnnotationsController.createInstance();
            GC.KeepAlive(this);
            return (result);
        }

    }
}

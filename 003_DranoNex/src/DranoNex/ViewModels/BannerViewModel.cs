/*
 * Adapts an IBannerViewModel source into .NET events for banner UI events. A private UiEventSink
 * registered on the source receives onRoomsUiEvent and onCustomUiEvent. It re-raises them as
 * OnRoomsUiEvent and OnCustomUiEvent with the same event value and isHidden flag. Queries and
 * commands such as getCurrentEvents, setBannerTime and resetBannerTime go directly to the source.
 * That source must therefore have been set, by the parameterless constructor or by
 * SetViewModelSource, and not yet released by Dispose.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using DranoNex;

namespace DranoNex.ViewModels
{
    public class BannerViewModel : INotifyPropertyChanged, IBannerViewModel, IDisposable
    {

        /// <summary>
        /// Holds a strong reference to the wrapper, and each callback forwards both arguments to
        /// the wrapper's matching protected raise_ method.
        /// </summary>
        private class UiEventSink : IUiEventSink, IDisposable
        {
            private BannerViewModel m_viewModel;

            /// <summary>
            /// Nulls the back-reference, so a callback arriving afterwards throws
            /// NullReferenceException.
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


            public UiEventSink(BannerViewModel viewModel)
            {
                m_viewModel = viewModel;
            }
            public virtual void onRoomsUiEvent(RoomsUiEvent uiEvent, bool isHidden)
            {
                m_viewModel.raise_OnRoomsUiEvent(uiEvent, isHidden);
                GC.KeepAlive(this);
            }
            public virtual void onCustomUiEvent(CustomEventName uiEvent, bool isHidden)
            {
                m_viewModel.raise_OnCustomUiEvent(uiEvent, isHidden);
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// The source must be non-null; passing null fails at addSink inside SetViewModelSource.
        /// </summary>
        public BannerViewModel(IBannerViewModel source)
        {
            SetViewModelSource(source);
        }
        /// <summary>
        /// Same steps as SetViewModelSource without the removal, since no earlier source or sink
        /// exists yet.
        /// </summary>
        public BannerViewModel()
        {
            var source = global::DranoNex.IBannerViewModel.createInstance();
            GC.KeepAlive(this);
            m_source = source;
            var sink = new UiEventSink(this);
            m_delegate = sink;
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// With disposing false nothing is released.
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
        /// Removing the sink before clean stops callbacks from reaching the wrapper during cleanup.
        /// A second call does nothing because m_source is already null.
        /// </summary>
        private void ReleaseSource()
        {
            if (m_source == null)
                return;
            m_source.removeSink(m_delegate);
            // m_delegate is nulled together with m_source, which keeps the pair consistent for the
            // check in SetViewModelSource.
            m_delegate = null;
            m_source.clean();
            m_source = null;
        }

        public virtual void Init()
        {
            m_source.init();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Clean leaves the sink registered and m_source set, whereas Dispose detaches and forgets
        /// both.
        /// </summary>
        public virtual void Clean()
        {
            m_source.clean();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Replacing the source detaches the sink from the earlier source, so that source no
        /// longer raises this wrapper's events.
        /// </summary>
        public virtual void SetViewModelSource(IBannerViewModel source)
        {
            // Only m_source is tested. Every path that stores a non-null source also stores a sink
            // in m_delegate, and ReleaseSource nulls both, so a non-null source here always comes
            // with the sink that was added to it.
            if (m_source != null)
                m_source.removeSink(m_delegate);
            m_source = source;
            var sink = new UiEventSink(this);
            m_delegate = sink;
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }
        private UiEventSink m_delegate;
        private IBannerViewModel m_source;
        private PropertyChangedEventHandler m_propertyChanged;
        /// <summary>
        /// The add and remove accessors lock on this instance. Each call replaces the delegate with
        /// a newly combined list instead of changing the old one.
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
            handler = m_propertyChanged;
            if (handler != null)
                handler(sender, e);
        }
        private IBannerViewModel.OnRoomsUiEventDelegate m_onRoomsUiEvent;
        public virtual event IBannerViewModel.OnRoomsUiEventDelegate OnRoomsUiEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onRoomsUiEvent = (IBannerViewModel.OnRoomsUiEventDelegate)Delegate.Combine(m_onRoomsUiEvent, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onRoomsUiEvent = (IBannerViewModel.OnRoomsUiEventDelegate)Delegate.Remove(m_onRoomsUiEvent, value);
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnRoomsUiEvent(RoomsUiEvent uiEvent, bool isHidden)
        {
            IBannerViewModel.OnRoomsUiEventDelegate handler;
            // The local copy keeps a concurrent remove that sets the field to null from slipping
            // in between the check and the call.
            handler = m_onRoomsUiEvent;
            if (handler != null)
                handler(uiEvent, isHidden);
        }
        private IBannerViewModel.OnCustomUiEventDelegate m_onCustomUiEvent;
        public virtual event IBannerViewModel.OnCustomUiEventDelegate OnCustomUiEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onCustomUiEvent = (IBannerViewModel.OnCustomUiEventDelegate)Delegate.Combine(m_onCustomUiEvent, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onCustomUiEvent = (IBannerViewModel.OnCustomUiEventDelegate)Delegate.Remove(m_onCustomUiEvent, value);
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnCustomUiEvent(CustomEventName uiEvent, bool isHidden)
        {
            IBannerViewModel.OnCustomUiEventDelegate handler;
            handler = m_onCustomUiEvent;
            if (handler != null)
                handler(uiEvent, isHidden);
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
        /// Sinks added this way are not tracked by the wrapper, and ReleaseSource does not remove
        /// them.
        /// </summary>
        public virtual void addSink(IUiEventSink eventSink)
        {
            m_source.addSink(eventSink);
            GC.KeepAlive(this);
        }

        public virtual void removeSink(IUiEventSink eventSink)
        {
            m_source.removeSink(eventSink);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the source's list for the given event type as is; the wrapper keeps no copy or
        /// cache.
        /// </summary>
        public virtual List<RoomsUiEvent> getCurrentEvents(UiEventType eventType)
        {
            var result = m_source.getCurrentEvents(eventType);
            
            GC.KeepAlive(this);
            return (result);
        }

        /// <summary>
        /// second is handed to the source unchanged; no range or sign check happens here.
        /// </summary>
        public virtual void setBannerTime(int second)
        {
            m_source.setBannerTime(second);
            GC.KeepAlive(this);
        }

        public virtual void resetBannerTime()
        {
            m_source.resetBannerTime();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Creates a source like the parameterless constructor does, but it attaches no sink and
        /// stores nothing.
        /// </summary>
        private IBannerViewModel CreateTargetInstance()
        {
            
            var result = global::DranoNex.IBannerViewModel.createInstance();
            GC.KeepAlive(this);
            return (result);
        }

    }
}

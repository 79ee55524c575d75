/*
 * Wraps a DranoNex.ITsShareScreenPageControlViewModel source and forwards each call to it, so
 * callers get a managed object with the same interface plus INotifyPropertyChanged and
 * IDisposable. When it is constructed, or when SetViewModelSource runs, a private sink bound to
 * this wrapper is registered with the source. Dispose removes that sink, then cleans the source
 * and drops it. Every forwarding method calls GC.KeepAlive(this) after the source call, so the
 * wrapper stays reachable until that call has returned. The PropertyChanged event is kept in a
 * private delegate field and raised through raise_PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DranoNex;



namespace DranoNex.ViewModels
{
    
    /// <summary>
    /// Init/init and Clean/clean form two pairs, and each pair forwards to the same source call, so
    /// either spelling has the same effect.
    /// </summary>
    public class TsShareScreenPageControlViewModel: INotifyPropertyChanged, ITsShareScreenPageControlViewModel, IDisposable
    {
        /// <summary>
        /// Backing delegate for PropertyChanged. It is null while no handler is subscribed, and
        /// raise_PropertyChanged checks for that.
        /// </summary>
        private PropertyChangedEventHandler m_propertyChanged;


        /// <summary>
        /// The sink currently registered with m_source. It is kept so that the exact same instance
        /// can be passed to removeSink later.
        /// </summary>
        private TsShareScreenPageControlViewModelSink m_delegate;

        /// <summary>
        /// The source that every method forwards to. FinalRelease sets it to null, so the wrapper
        /// must not be used for forwarding after Dispose.
        /// </summary>
        private DranoNex.ITsShareScreenPageControlViewModel m_source;

        ///<summary>Constructor of TsShareScreenPageControlViewModel</summary>
        public TsShareScreenPageControlViewModel(DranoNex.ITsShareScreenPageControlViewModel source)
        {
            // Registers a fresh sink on the given source. A null source throws a
            // NullReferenceException at the addSink call inside SetViewModelSource.
            SetViewModelSource(source);
        }

        ///<summary>Constructor of TsShareScreenPageControlViewModel</summary>
        public TsShareScreenPageControlViewModel()
        {
            // Creates the source itself instead of taking one from the caller. The sink setup
            // below repeats SetViewModelSource without the old-sink removal, since no sink exists
            // yet.
            DranoNex.ITsShareScreenPageControlViewModel src = DranoNex.ITsShareScreenPageControlViewModel.createInstance();
            GC.KeepAlive(this);
            
            m_source = src;
            
            TsShareScreenPageControlViewModelSink sink = new TsShareScreenPageControlViewModelSink(this);
            m_delegate = sink;
            
            m_source.addSink(sink);
            
            GC.KeepAlive(this);
        }

        //Release the sink and the native source.
        private void FinalRelease() 
        {
            // Makes a second Dispose do nothing, because the first call leaves m_source null.
            if (m_source == null)
            {
                return;
            }
            // The sink is removed before clean so the source does not call back into a wrapper
            // that is being torn down.
            m_source.removeSink(m_delegate);
            m_delegate = null;
            
            // The source is cleaned here even when it was handed in through the constructor or
            // SetViewModelSource.
            m_source.clean();
            m_source = null;
        }


        ///<summary>Decorate the child TsShareScreenPageControlViewModel Initialize method.</summary>
        public virtual void Init()
        {
            m_source.init();
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsShareScreenPageControlViewModel Clean method.</summary>
        public virtual void Clean()
        {
            m_source.clean();
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsShareScreenPageControlViewModel SetViewModelSource method.</summary>
        public virtual void SetViewModelSource(DranoNex.ITsShareScreenPageControlViewModel source)
        {
            // On the call from the constructor both fields are still null, so nothing is removed.
            // On later calls the old sink is detached from the old source before the switch, so
            // the old source no longer holds this wrapper's sink.
            if (m_source != null && m_delegate != null)
            {
                m_source.removeSink(m_delegate);
            }
            m_source = source;
            
            // A new sink is created for each source instead of reusing the previous one.
            TsShareScreenPageControlViewModelSink sink = new TsShareScreenPageControlViewModelSink(this);
            m_delegate = sink;
            
            m_source.addSink(sink);
            // Keeps this wrapper reachable until the source call has returned, so it cannot be
            // collected in the middle of the call. The same call follows every forwarding call
            // below.
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsShareScreenPageControlViewModel PropertyChanged event.</summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
            // cannot overwrite each other's Delegate.Combine or Delegate.Remove result.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_propertyChanged = (PropertyChangedEventHandler) Delegate.Combine(m_propertyChanged, value);
            GC.KeepAlive(this);
            }
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_propertyChanged = (PropertyChangedEventHandler) Delegate.Remove(m_propertyChanged, value);
            GC.KeepAlive(this);
            }
        }


        ///<summary>Decorate the child TsShareScreenPageControlViewModel PropertyChanged method.</summary>
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The handler is copied to a local first. If a handler is removed on another thread
            // between the null check and the call, the copy cannot turn null before it is invoked.
            PropertyChangedEventHandler evt = m_propertyChanged;
            if(evt != null)
            {
                evt(sender, e);
            }
        }

        ///<summary>Decorate the child TsShareScreenPageControlViewModel Initialize method.</summary>
        public virtual void init()
        {
            m_source.init();
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsShareScreenPageControlViewModel Clean method.</summary>
        public virtual void clean()
        {
            m_source.clean();
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsShareScreenPageControlViewModel AddSink method.</summary>
        public virtual void addSink(ITsShareScreenPageControlViewModelSink sink)
        {
            m_source.addSink(sink);
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsShareScreenPageControlViewModel RemoveSink method.</summary>
        public virtual void removeSink(ITsShareScreenPageControlViewModelSink sink)
        {
            m_source.removeSink(sink);
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsShareScreenPageControlViewModel setShareScreenTabPage method.</summary>
        public virtual void setShareScreenTabPage(DranoNex.EShareScreenTabPage guideType)
        {
            m_source.setShareScreenTabPage(guideType);
            
            GC.KeepAlive(this);
        }

        ///<summary>Decorate the child TsShareScreenPageControlViewModel cancelShare method.</summary>
        public virtual void cancelShare()
        {
            m_source.cancelShare();
            
            GC.KeepAlive(this);
        }


        ///<summary>Create a native instance.</summary>
        private DranoNex.ITsShareScreenPageControlViewModel CreateTargetInstance()
        {
            DranoNex.ITsShareScreenPageControlViewModel src = DranoNex.ITsShareScreenPageControlViewModel.createInstance();
            GC.KeepAlive(this);
            
            return src;
        }


        ///<summary>Release the sink and the native source when disposing.</summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Resources are released only when disposing is true. With false, nothing is touched.
            if(disposing)
            {
                FinalRelease();
            }
        }

        ///<summary>Release the sink and the native source.</summary>
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime that no finalizer work remains once the sink and the source have
            // been released.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        
        private class TsShareScreenPageControlViewModelSink: ITsShareScreenPageControlViewModelSink, IDisposable
        {
            private TsShareScreenPageControlViewModel m_viewModel;

            public TsShareScreenPageControlViewModelSink(TsShareScreenPageControlViewModel viewModel)
            {
                // Back-reference to the owning wrapper. Dispose clears it.
                m_viewModel = viewModel;
            }

            //Drop the view model reference.
            private void SinkFinalRelease() 
            {
                m_viewModel = null;
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if(disposing)
                {
                    m_viewModel = null;
                }
            }

            ///<summary>Drop the view model reference.</summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                GC.KeepAlive(this);
            }
        }
    }
}

/*
 * Wraps an IShareCameraPreviewViewModel source so managed code can drive a camera preview and
 * receive video state changes as a .NET event. Commands such as starting and stopping the preview,
 * and the registration of frame sinks, are forwarded unchanged to m_source. A private sink
 * registered on the source turns its onVideoStateUpdated callback into raise_OnVideoStateUpdated,
 * which invokes OnVideoStateUpdated. The source comes from the constructor argument or from the
 * interface's factory, and it can be swapped with SetViewModelSource. Dispose unregisters that
 * sink and cleans the source, leaving m_source null for any later call.
 */
using DranoNex;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DranoNex.ViewModels
{
    //
    // Summary:
    //     share camera preview view model
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
    public class ShareCameraPreviewViewModel: IShareCameraPreviewViewModel, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// PropertyChanged subscribers, combined and removed in the event accessors; null while
        /// there are none.
        /// </summary>
        private global::System.ComponentModel.PropertyChangedEventHandler m_propertyChanged;
        /// <summary>
        /// Subscribers to OnVideoStateUpdated. It is null until the first handler is added and
        /// again after the last one is removed.
        /// </summary>
        private global::DranoNex.IShareCameraPreviewViewModel.OnVideoStateUpdatedDelegate m_videoStateUpdated;
        /// <summary>
        /// The sink this wrapper added to m_source. It is kept so that the same instance can be
        /// passed to removeSink.
        /// </summary>
        private ShareCameraPreviewViewModelSink m_delegate;
        /// <summary>
        /// The wrapped source behind every forwarding call. It is null after ReleaseSource, and the
        /// forwarding methods do not test for that.
        /// </summary>
        private global::DranoNex.IShareCameraPreviewViewModel m_source;
        
        public ShareCameraPreviewViewModel(global::DranoNex.IShareCameraPreviewViewModel source)
        {
            // Both fields start null, so SetViewModelSource only creates and registers the first
            // sink.
            SetViewModelSource(source);
        }

        public ShareCameraPreviewViewModel()
        {
            // Same wiring as SetViewModelSource, with the source made by the interface's static
            // factory instead of being supplied.
            global::DranoNex.IShareCameraPreviewViewModel source = IShareCameraPreviewViewModel.createInstance();
            global::System.GC.KeepAlive(this);
            this.m_source = source;
            // The new sink points back at this wrapper, so the source's video state callbacks
            // arrive at OnVideoStateUpdated.
            ShareCameraPreviewViewModelSink sink = new ShareCameraPreviewViewModelSink(this);
            this.m_delegate = sink;
            // Registered after m_delegate is stored, so ReleaseSource later removes exactly this
            // instance.
            this.m_source.addSink(sink);
            global::System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// The sink is removed before clean() and before the fields are cleared, because removeSink
        /// needs the same object that addSink was given. A second call does nothing, since m_source
        /// is null by then.
        /// </summary>
        private void ReleaseSource()
        {
            if (this.m_source == null)
            {
                return;
            }
            this.m_source.removeSink(this.m_delegate);
            this.m_delegate = null;
            this.m_source.clean();
            this.m_source = null;
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void Init()
        {
            // Init and init are the same forward to the source.
            this.m_source.init();
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void Clean()
        {
            // Leaves the sink registered and m_source set, unlike ReleaseSource, so the wrapper
            // stays usable after this call.
            this.m_source.clean();
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void SetViewModelSource(global::DranoNex.IShareCameraPreviewViewModel source)
        {
            // m_source is null on the constructor's call and m_delegate is null after
            // ReleaseSource; either case skips removal. The old source is not cleaned.
            if (this.m_source != null && this.m_delegate != null)
            {
                this.m_source.removeSink(this.m_delegate);
            }
            // A null source is not rejected, and the addSink call below then throws
            // NullReferenceException.
            this.m_source = source;
            // A new sink is made on each swap. The old one is neither disposed nor cleared and
            // keeps its reference to this wrapper.
            ShareCameraPreviewViewModelSink sink = new ShareCameraPreviewViewModelSink(this);
            this.m_delegate = sink;
            this.m_source.addSink(sink);
            global::System.GC.KeepAlive(this);
        }
        
        public virtual event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on this instance, so concurrent subscribe calls cannot drop each
            // other's handlers.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Combine with a null list yields the handler alone; subscribing the same handler
                // twice makes it run twice.
                m_propertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Combine(m_propertyChanged, value);
                global::System.GC.KeepAlive(this);
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Remove takes out the last matching occurrence, returns null when the list
                // empties, and ignores a handler that is not present.
                m_propertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Remove(m_propertyChanged, value);
                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        protected virtual void raise_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The local copy keeps a concurrent unsubscribe from making the call hit a null field
            // between the test and the invocation.
            global::System.ComponentModel.PropertyChangedEventHandler handler = m_propertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        
        /// <summary>
        /// Fires with the isVideoOn flag that the sink receives from the source.
        /// </summary>
        public virtual event IShareCameraPreviewViewModel.OnVideoStateUpdatedDelegate OnVideoStateUpdated
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_videoStateUpdated = (IShareCameraPreviewViewModel.OnVideoStateUpdatedDelegate)global::System.Delegate.Combine(m_videoStateUpdated, value);
                global::System.GC.KeepAlive(this);
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_videoStateUpdated = (IShareCameraPreviewViewModel.OnVideoStateUpdatedDelegate)global::System.Delegate.Remove(m_videoStateUpdated, value);
                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        protected virtual void raise_OnVideoStateUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isVideoOn)
        {
            // Same copy-then-test step as raise_PropertyChanged. The U1 marshalling makes
            // isVideoOn a one-byte bool at any interop boundary.
            IShareCameraPreviewViewModel.OnVideoStateUpdatedDelegate handler = m_videoStateUpdated;
            if (handler != null)
            {
                // Handlers run on the thread that delivered the callback, in subscription order.
                handler(isVideoOn);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void init()
        {
            this.m_source.init();
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void clean()
        {
            this.m_source.clean();
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void addSink(IShareCameraPreviewViewModelSink sink)
        {
            // Outside sinks are registered directly on the source and not tracked here, so
            // ReleaseSource leaves them in place.
            this.m_source.addSink(sink);
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void addVideoFrameSink(IVideoFrameSink sink)
        {
            // Frame sinks are passed straight to the source; this wrapper neither stores them nor
            // relays frames itself.
            this.m_source.addVideoFrameSink(sink);
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void addVideoFrameNativeSink(IVideoFrameNativeSink sink)
        {
            // The same direct pass-through, for the native frame sink type.
            this.m_source.addVideoFrameNativeSink(sink);
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void removeSink(IShareCameraPreviewViewModelSink sink)
        {
            // Must receive the same instance that addSink was given; the wrapper's private sink
            // cannot be named from outside.
            this.m_source.removeSink(sink);
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void removeVideoFrameSink(IVideoFrameSink sink)
        {
            // Removal is left entirely to the source; no bookkeeping on this side needs updating.
            this.m_source.removeVideoFrameSink(sink);
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void removeVideoFrameNativeSink(IVideoFrameNativeSink sink)
        {
            this.m_source.removeVideoFrameNativeSink(sink);
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void startCameraPreview()
        {
            // Starts the preview on the source. Any frames go to the sinks added through the
            // addVideoFrame methods, not through this wrapper.
            this.m_source.startCameraPreview();
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void stopCameraPreview()
        {
            // Only forwards the stop; the registered frame sinks and the state sink stay attached.
            this.m_source.stopCameraPreview();
            global::System.GC.KeepAlive(this);
        }
        
        private global::DranoNex.IShareCameraPreviewViewModel CreateTargetInstance()
        {
            // Builds a source with the constructor's factory but attaches no sink, so its
            // callbacks would not reach OnVideoStateUpdated until it is given to
            // SetViewModelSource.
            global::DranoNex.IShareCameraPreviewViewModel result = IShareCameraPreviewViewModel.createInstance();
            global::System.GC.KeepAlive(this);
            return result;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Releases only when disposing is true; otherwise the source and the sink remain
            // registered.
            if ((disposing == true))
            {
                this.ReleaseSource();
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public void Dispose()
        {
            // ReleaseSource returns early once m_source is null, so repeated Dispose calls have no
            // further effect.
            Dispose(true);
            global::System.GC.SuppressFinalize(this);
            global::System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Forwards the source's video state callback to the owning wrapper's raise method. Only
        /// the wrapper creates and registers it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1649:Filenameshouldmatchfirstclassname", Justification = "<Pending>")]
        private class ShareCameraPreviewViewModelSink : IShareCameraPreviewViewModelSink, IDisposable
        {
            /// <summary>
            /// Back-reference to the owning wrapper, set once in the constructor and cleared by
            /// Dispose or ReleaseViewModel.
            /// </summary>
            private DranoNex.ViewModels.ShareCameraPreviewViewModel m_viewModel;
            
            public ShareCameraPreviewViewModelSink(DranoNex.ViewModels.ShareCameraPreviewViewModel viewModel)
            {
                this.m_viewModel = viewModel;
            }
            
            private void ReleaseViewModel()
            {
                this.m_viewModel = null;
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
            public virtual void onVideoStateUpdated([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isVideoOn)
            {
                // m_viewModel is not tested, so a callback after Dispose or ReleaseViewModel
                // throws NullReferenceException.
                this.m_viewModel.raise_OnVideoStateUpdated(isVideoOn);
                global::System.GC.KeepAlive(this);
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
            protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                if ((disposing == true))
                {
                    // Clears only the back-reference; unregistering from the source is the
                    // wrapper's job in ReleaseSource.
                    this.m_viewModel = null;
                }
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
            public void Dispose()
            {
                Dispose(true);
                global::System.GC.SuppressFinalize(this);
                global::System.GC.KeepAlive(this);
            }
        }
    }
}

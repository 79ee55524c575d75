/*
 * Wraps an IRoomWhatsNewViewModel source so managed code can call it and subscribe to ordinary
 * .NET events. Calls go one way: every query or command is forwarded unchanged to m_source.
 * Callbacks go the other way: a private sink registered on the source turns its three
 * notifications (slim display, full screen, full screen index) into raise_ calls that invoke this
 * wrapper's events. The source is either passed to the constructor or built by the interface's
 * static factory, and SetViewModelSource can swap it later. Dispose unregisters the sink and
 * cleans the source; after that m_source is null and the forwarding methods throw
 * NullReferenceException.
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
    //     manage whats new info display view model
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
    public class RoomWhatsNewViewModel: IRoomWhatsNewViewModel, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Multicast list of PropertyChanged subscribers. The event accessors grow it with
        /// Delegate.Combine and shrink it with Delegate.Remove, and it is null while nobody is
        /// subscribed.
        /// </summary>
        private global::System.ComponentModel.PropertyChangedEventHandler m_propertyChanged;
        /// <summary>
        /// Subscriber lists for the three events that the sink relays from the source. Each starts
        /// null, becomes non-null with the first handler and returns to null when the last handler
        /// is removed.
        /// </summary>
        private global::DranoNex.IRoomWhatsNewViewModel.OnWhatsNewSlimDisplayChangedDelegate m_whatsNewSlimDisplayChanged;
        private global::DranoNex.IRoomWhatsNewViewModel.OnWhatsNewFullScreenChangedDelegate m_whatsNewFullScreenChanged;
        private global::DranoNex.IRoomWhatsNewViewModel.OnWhatsNewFullScreenIndexChangedDelegate m_whatsNewFullScreenIndexChanged;
        /// <summary>
        /// The sink this wrapper registered on m_source. It is stored so that removeSink can later
        /// be given the same instance that addSink received, whether the source is swapped or
        /// released.
        /// </summary>
        private RoomWhatsNewViewModelSink m_delegate;
        /// <summary>
        /// The wrapped source that every forwarding method calls. ReleaseSource sets it to null,
        /// and none of the forwarding methods test it first.
        /// </summary>
        private global::DranoNex.IRoomWhatsNewViewModel m_source;
        
        public RoomWhatsNewViewModel(global::DranoNex.IRoomWhatsNewViewModel source)
        {
            // Both fields are still null here, so SetViewModelSource skips its removal step and
            // only creates and registers the first sink.
            SetViewModelSource(source);
        }
        
        public RoomWhatsNewViewModel()
        {
            // Performs the same wiring as SetViewModelSource, but the source comes from the
            // interface's static factory and there is no earlier sink to remove.
            global::DranoNex.IRoomWhatsNewViewModel source = IRoomWhatsNewViewModel.createInstance();
            // GC.KeepAlive keeps this instance reachable at least until this point, so it cannot
            // be collected while the source call before it is still running.
            global::System.GC.KeepAlive(this);
            this.m_source = source;
            // The sink keeps a back-reference to this wrapper, so a callback from the source ends
            // in one of this wrapper's raise_ methods.
            RoomWhatsNewViewModelSink sink = new RoomWhatsNewViewModelSink(this);
            this.m_delegate = sink;
            // Registration comes last, after m_delegate is set, so the stored sink is the one the
            // source holds and ReleaseSource can remove it.
            this.m_source.addSink(sink);
            global::System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Teardown order matters. The sink is removed while m_source is still set, and clean()
        /// runs after the sink is no longer registered. Only then are the fields cleared, so a
        /// second call finds m_source null and does nothing.
        /// </summary>
        private void ReleaseSource()
        {
            if (this.m_source == null)
            {
                return;
            }
            this.m_source.removeSink(this.m_delegate);
            // The sink is only dropped, not disposed, so it keeps its back-reference to this
            // wrapper.
            this.m_delegate = null;
            this.m_source.clean();
            this.m_source = null;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void Init()
        {
            // Init and the lowercase init both do this same forward; no state is kept on this
            // side.
            this.m_source.init();
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void Clean()
        {
            // Unlike ReleaseSource, Clean leaves the sink registered and m_source set, so nothing
            // on this side blocks later callbacks, and the forwarding methods still work
            // afterwards.
            this.m_source.clean();
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void SetViewModelSource(global::DranoNex.IRoomWhatsNewViewModel source)
        {
            // Both tests are needed. m_source is null on the first call from the constructor, and
            // m_delegate is null after ReleaseSource. The old source is only unregistered here,
            // not cleaned.
            if (this.m_source != null && this.m_delegate != null)
            {
                this.m_source.removeSink(this.m_delegate);
            }
            // A null source is not rejected; the addSink call below then throws
            // NullReferenceException, after m_source has already been overwritten.
            this.m_source = source;
            // A fresh sink is built on every call. The previous sink is neither disposed nor
            // released, so it still points at this wrapper.
            RoomWhatsNewViewModelSink sink = new RoomWhatsNewViewModelSink(this);
            this.m_delegate = sink;
            this.m_source.addSink(sink);
            global::System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Explicit accessors are used instead of a field-like event so that each add and remove
        /// can carry the Synchronized attribute.
        /// </summary>
        public virtual event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized takes a lock on this instance for the whole accessor. Two threads
            // subscribing at once therefore cannot lose a handler through an interleaved read,
            // combine and write.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine with a null current value returns the new handler itself.
                // Adding the same handler twice puts it in the list twice, and it then runs twice
                // for each raise.
                m_propertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Combine(m_propertyChanged, value);
                global::System.GC.KeepAlive(this);
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove takes out the last occurrence of the handler and returns null
                // once the list is empty. Removing a handler that was never added leaves the list
                // unchanged.
                m_propertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Remove(m_propertyChanged, value);
                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        protected virtual void raise_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The field is copied to a local before the null test. A handler removed on another
            // thread between the test and the call therefore cannot turn the call into a null
            // invocation. No lock is taken while the handlers run.
            global::System.ComponentModel.PropertyChangedEventHandler handler = m_propertyChanged;
            if (handler != null)
            {
                // Handlers run on whichever thread called this raise method, in the order they
                // were added.
                handler(sender, e);
            }
        }
        
        /// <summary>
        /// Fires when the sink receives onWhatsNewSlimDisplayChanged from the source, carrying the
        /// source's flag unchanged.
        /// </summary>
        public virtual event IRoomWhatsNewViewModel.OnWhatsNewSlimDisplayChangedDelegate OnWhatsNewSlimDisplayChanged
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_whatsNewSlimDisplayChanged = (IRoomWhatsNewViewModel.OnWhatsNewSlimDisplayChangedDelegate)global::System.Delegate.Combine(m_whatsNewSlimDisplayChanged, value);
                global::System.GC.KeepAlive(this);
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_whatsNewSlimDisplayChanged = (IRoomWhatsNewViewModel.OnWhatsNewSlimDisplayChangedDelegate)global::System.Delegate.Remove(m_whatsNewSlimDisplayChanged, value);
                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        protected virtual void raise_OnWhatsNewSlimDisplayChanged([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isDisplay)
        {
            // The sink calls this with the source's flag. MarshalAs U1 makes the bool a one-byte
            // value wherever it crosses an interop boundary. It uses the same copy-then-test step
            // as raise_PropertyChanged.
            IRoomWhatsNewViewModel.OnWhatsNewSlimDisplayChangedDelegate handler = m_whatsNewSlimDisplayChanged;
            if (handler != null)
            {
                handler(isDisplay);
            }
        }
        
        /// <summary>
        /// Fires with the isFull flag the sink receives from the source's
        /// onWhatsNewFullScreenChanged.
        /// </summary>
        public virtual event IRoomWhatsNewViewModel.OnWhatsNewFullScreenChangedDelegate OnWhatsNewFullScreenChanged
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_whatsNewFullScreenChanged = (IRoomWhatsNewViewModel.OnWhatsNewFullScreenChangedDelegate)global::System.Delegate.Combine(m_whatsNewFullScreenChanged, value);
                global::System.GC.KeepAlive(this);
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_whatsNewFullScreenChanged = (IRoomWhatsNewViewModel.OnWhatsNewFullScreenChangedDelegate)global::System.Delegate.Remove(m_whatsNewFullScreenChanged, value);
                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        protected virtual void raise_OnWhatsNewFullScreenChanged([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isFull)
        {
            IRoomWhatsNewViewModel.OnWhatsNewFullScreenChangedDelegate handler = m_whatsNewFullScreenChanged;
            if (handler != null)
            {
                handler(isFull);
            }
        }
        
        /// <summary>
        /// Fires with the index the sink receives. No range check is applied anywhere on the way
        /// through.
        /// </summary>
        public virtual event IRoomWhatsNewViewModel.OnWhatsNewFullScreenIndexChangedDelegate OnWhatsNewFullScreenIndexChanged
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_whatsNewFullScreenIndexChanged = (IRoomWhatsNewViewModel.OnWhatsNewFullScreenIndexChangedDelegate)global::System.Delegate.Combine(m_whatsNewFullScreenIndexChanged, value);
                global::System.GC.KeepAlive(this);
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_whatsNewFullScreenIndexChanged = (IRoomWhatsNewViewModel.OnWhatsNewFullScreenIndexChangedDelegate)global::System.Delegate.Remove(m_whatsNewFullScreenIndexChanged, value);
                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        protected virtual void raise_OnWhatsNewFullScreenIndexChanged(int index)
        {
            IRoomWhatsNewViewModel.OnWhatsNewFullScreenIndexChangedDelegate handler = m_whatsNewFullScreenIndexChanged;
            if (handler != null)
            {
                // The value reaches every subscriber unchanged; for example, index 2 from the
                // source arrives as 2.
                handler(index);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void addSink(IRoomWhatsNewViewModelSink sink)
        {
            // Sinks added here go straight onto the source and are not tracked by this wrapper.
            // ReleaseSource therefore does not remove them; only an explicit removeSink does.
            this.m_source.addSink(sink);
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void removeSink(IRoomWhatsNewViewModelSink sink)
        {
            // The sink must be the same instance given to addSink. The wrapper's own sink cannot
            // be passed here from outside, because its type is private.
            this.m_source.removeSink(sink);
            global::System.GC.KeepAlive(this);
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void init()
        {
            // Does the same as Init.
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
        public virtual string getWhatsNewSlimUrl()
        {
            // Returns whatever string the source gives, null included. Nothing is cached, so each
            // call asks the source again.
            string result = this.m_source.getWhatsNewSlimUrl();
            global::System.GC.KeepAlive(this);
            return result;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual string getWhatsNewFullUrl()
        {
            string result = this.m_source.getWhatsNewFullUrl();
            global::System.GC.KeepAlive(this);
            return result;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool isWhatsNewDisplay()
        {
            // The state is read from the source on every call. This wrapper keeps no copy of it
            // and does not update one from OnWhatsNewSlimDisplayChanged.
            bool result = this.m_source.isWhatsNewDisplay();
            global::System.GC.KeepAlive(this);
            return result;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool isWhatsNewFullScreen()
        {
            bool result = this.m_source.isWhatsNewFullScreen();
            global::System.GC.KeepAlive(this);
            return result;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual string getWhatsNewFullUrlWithIndex(int index)
        {
            // index is passed through without any check, so a negative or out-of-range value
            // reaches the source as it is.
            string result = this.m_source.getWhatsNewFullUrlWithIndex(index);
            global::System.GC.KeepAlive(this);
            return result;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual int getWhatsNewFullScreenIndex()
        {
            int result = this.m_source.getWhatsNewFullScreenIndex();
            global::System.GC.KeepAlive(this);
            return result;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public virtual void setWhatsNewPseudo([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool pseudo)
        {
            // Only forwards the flag; this wrapper keeps no copy of it.
            this.m_source.setWhatsNewPseudo(pseudo);
            global::System.GC.KeepAlive(this);
        }
        
        private global::DranoNex.IRoomWhatsNewViewModel CreateTargetInstance()
        {
            // Uses the same factory as the parameterless constructor but registers no sink. The
            // source's callbacks would not reach this wrapper's events until it is passed to
            // SetViewModelSource.
            global::DranoNex.IRoomWhatsNewViewModel result = IRoomWhatsNewViewModel.createInstance();
            global::System.GC.KeepAlive(this);
            return result;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Work is done only on the disposing path. With disposing false, the source and the
            // sink stay registered.
            if ((disposing == true))
            {
                this.ReleaseSource();
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
        public void Dispose()
        {
            // Dispose(true) runs ReleaseSource, which returns early once m_source is null, so a
            // second Dispose has no further effect.
            Dispose(true);
            // SuppressFinalize clears the runtime's finalization request for this object.
            global::System.GC.SuppressFinalize(this);
            global::System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Receives callbacks from the source and forwards each one to the matching raise_ method
        /// of the owning wrapper. Being private, it can only be created and registered by the
        /// wrapper itself.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1649:Filenameshouldmatchfirstclassname", Justification = "<Pending>")]
        private class RoomWhatsNewViewModelSink : IRoomWhatsNewViewModelSink, IDisposable
        {
            /// <summary>
            /// Back-reference to the owning wrapper. The constructor sets it once, and Dispose or
            /// ReleaseViewModel clears it.
            /// </summary>
            private DranoNex.ViewModels.RoomWhatsNewViewModel m_viewModel;
            
            public RoomWhatsNewViewModelSink(DranoNex.ViewModels.RoomWhatsNewViewModel viewModel)
            {
                this.m_viewModel = viewModel;
            }
            
            private void ReleaseViewModel()
            {
                this.m_viewModel = null;
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
            public virtual void onWhatsNewSlimDisplayChanged([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isDisplay)
            {
                // m_viewModel is not checked, so a callback that arrives after Dispose or
                // ReleaseViewModel throws NullReferenceException.
                this.m_viewModel.raise_OnWhatsNewSlimDisplayChanged(isDisplay);
                // Keeps the sink reachable until the forward has returned.
                global::System.GC.KeepAlive(this);
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
            public virtual void onWhatsNewFullScreenChanged([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool isFull)
            {
                this.m_viewModel.raise_OnWhatsNewFullScreenChanged(isFull);
                global::System.GC.KeepAlive(this);
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
            public virtual void onWhatsNewFullScreenIndexChanged(int index)
            {
                // The index is handed over unchanged; for example, 0 from the source reaches
                // subscribers as 0.
                this.m_viewModel.raise_OnWhatsNewFullScreenIndexChanged(index);
                global::System.GC.KeepAlive(this);
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1600:Elementsshouldbedocumented", Justification = "<Pending>")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1648:INheritDocconsistencyerror", Justification = "<Pending>")]
            protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                if ((disposing == true))
                {
                    // Only the back-reference is dropped here; the sink stays registered on the
                    // source unless the wrapper removes it.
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

/*
 * Wraps a DranoNex.ITsLocalShareControlPanelViewModel source. Its command methods forward to the
 * source, and a nested sink registered on the source turns two source callbacks into .NET events.
 * Unlike the invite-contact wrapper it keeps no property state, so the sink only relays a network
 * status flag and a notice with no data. The parameterless constructor creates its own source
 * through the static createInstance, while the other constructor adopts a given one. Dispose
 * detaches the sink and cleans the source.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Runtime.InteropServices.ComTypes;

namespace DranoNex.ViewModels
{
    // .Net wrapper for the ITsLocalShareControlPanelViewModel interface
    public class TsLocalShareControlPanelViewModel : INotifyPropertyChanged, ITsLocalShareControlPanelViewModel, IDisposable
    {
        /// <summary>
        /// Set by both constructors and cleared by ReleaseSource. Forwarding calls made after
        /// Dispose throw NullReferenceException.
        /// </summary>
        private DranoNex.ITsLocalShareControlPanelViewModel m_source;
        private TsLocalShareControlPanelViewModelSink m_delegate;

        public TsLocalShareControlPanelViewModel(DranoNex.ITsLocalShareControlPanelViewModel source)
        {
            // The given source must be non-null, since SetViewModelSource registers a sink on it.
            SetViewModelSource(source);
        }

        // TsLocalShareControlPanelViewModel.TsLocalShareControlPanelViewModel
        public TsLocalShareControlPanelViewModel()
        {
            // Creates a fresh source through the interface's static createInstance and then
            // attaches a sink the way SetViewModelSource does. The removal step is left out
            // because there is no earlier source.
            DranoNex.ITsLocalShareControlPanelViewModel source = DranoNex.ITsLocalShareControlPanelViewModel.createInstance();
            GC.KeepAlive(this);
            m_source = source;
            TsLocalShareControlPanelViewModelSink tsLocalShareControlPanelViewModelSink = new TsLocalShareControlPanelViewModelSink(this);
            m_delegate = tsLocalShareControlPanelViewModelSink;
            m_source.addSink(tsLocalShareControlPanelViewModelSink);

            GC.KeepAlive(this);
        }

        private void ReleaseSource()
        {
            if (m_source == null)
            {
                return;
            }
            // The sink is removed before clean, so the source no longer calls back into this
            // wrapper while it is being cleaned.
            m_source.removeSink(m_delegate);
            m_delegate = null;
            m_source.clean();
            m_source = null;
        }

        // TsLocalShareControlPanelViewModel.Init
        public virtual void Init()
        {
            m_source.init();

            GC.KeepAlive(this);
        }

        // TsLocalShareControlPanelViewModel.Clean
        public virtual void Clean()
        {
            m_source.clean();

            GC.KeepAlive(this);
        }

        // TsLocalShareControlPanelViewModel.SetViewModelSource
        public virtual void SetViewModelSource(DranoNex.ITsLocalShareControlPanelViewModel source)
        {
            // Detaches the sink from the previous source so its callbacks stop reaching this
            // wrapper. The old source is not cleaned.
            if (m_source != null && m_delegate != null)
            {
                m_source.removeSink(m_delegate);
            }
            m_source = source;
            TsLocalShareControlPanelViewModelSink tsLocalShareControlPanelViewModelSink = new TsLocalShareControlPanelViewModelSink(this);
            m_delegate = tsLocalShareControlPanelViewModelSink;
            m_source.addSink(tsLocalShareControlPanelViewModelSink);

            GC.KeepAlive(this);
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        // TsLocalShareControlPanelViewModel.OnNetworkConnectedStatusUpdated
        public virtual event ITsLocalShareControlPanelViewModel.OnNetworkConnectedStatusUpdatedDelegate OnNetworkConnectedStatusUpdated;
        /// <summary>
        /// Called only by the sink, with the status flag the source reported, marshalled as one
        /// byte.
        /// </summary>
        protected virtual void raise_OnNetworkConnectedStatusUpdated([param:MarshalAs(UnmanagedType.U1)] bool status)
        {
            ITsLocalShareControlPanelViewModel.OnNetworkConnectedStatusUpdatedDelegate handler = OnNetworkConnectedStatusUpdated;
            if (handler != null)
            {
                handler(status);
            }
        }

        // TsLocalShareControlPanelViewModel.OnShowStopScreenSharingError
        public virtual event ITsLocalShareControlPanelViewModel.OnShowStopScreenSharingErrorDelegate OnShowStopScreenSharingError;
        /// <summary>
        /// The event carries no data; handlers learn only that the source raised this notice.
        /// </summary>
        protected virtual void raise_OnShowStopScreenSharingError()
        {
            ITsLocalShareControlPanelViewModel.OnShowStopScreenSharingErrorDelegate handler = OnShowStopScreenSharingError;
            if (handler != null)
            {
                handler();
            }
        }

        // TsLocalShareControlPanelViewModel.init
        public virtual void init()
        {
            m_source.init();

            GC.KeepAlive(this);
        }

        // TsLocalShareControlPanelViewModel.clean
        public virtual void clean()
        {
            m_source.clean();

            GC.KeepAlive(this);
        }

        // TsLocalShareControlPanelViewModel.addSink
        public virtual void addSink(ITsLocalShareControlPanelViewModelSink sink)
        {
            m_source.addSink(sink);

            GC.KeepAlive(this);
        }

        // TsLocalShareControlPanelViewModel.removeSink
        public virtual void removeSink(ITsLocalShareControlPanelViewModelSink sink)
        {
            m_source.removeSink(sink);

            GC.KeepAlive(this);
        }

        // TsLocalShareControlPanelViewModel.convertToMeetingFromLocalShare
        public virtual void convertToMeetingFromLocalShare()
        {
            // Returns nothing, so any outcome can only come back through sink callbacks.
            m_source.convertToMeetingFromLocalShare();

            GC.KeepAlive(this);
        }

        // TsLocalShareControlPanelViewModel.stopShare
        public virtual void stopShare()
        {
            m_source.stopShare();

            GC.KeepAlive(this);
        }

        // TsLocalShareControlPanelViewModel.CreateTargetInstance
        private DranoNex.ITsLocalShareControlPanelViewModel CreateTargetInstance()
        {
            // Builds a new source without storing it in m_source or attaching a sink, so it raises
            // nothing on this wrapper unless it is passed to SetViewModelSource.
            DranoNex.ITsLocalShareControlPanelViewModel result = DranoNex.ITsLocalShareControlPanelViewModel.createInstance();

            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Only the disposing path releases the source; a call with false does nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseSource();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Relays the source's callbacks to the owning wrapper. No state is stored, so each
        /// callback is a single event raise.
        /// </summary>
        class TsLocalShareControlPanelViewModelSink : ITsLocalShareControlPanelViewModelSink, IDisposable
        {
            private TsLocalShareControlPanelViewModel m_viewModel;

            public TsLocalShareControlPanelViewModelSink(TsLocalShareControlPanelViewModel viewModel)
            {
                m_viewModel = viewModel;
            }

            private void ReleaseViewModel()
            {
                m_viewModel = null;
            }

            // TsLocalShareControlPanelViewModelSink.onNetworkConnectedStatusUpdated
            public virtual void onNetworkConnectedStatusUpdated([MarshalAs(UnmanagedType.U1)] bool status)
            {
                // Nothing is cached before the event fires, so the wrapper has no status value to
                // query afterwards.
                m_viewModel.raise_OnNetworkConnectedStatusUpdated(status);

                GC.KeepAlive(this);
            }

            // TsLocalShareControlPanelViewModelSink.onShowStopScreenSharingError
            public virtual void onShowStopScreenSharingError()
            {
                m_viewModel.raise_OnShowStopScreenSharingError();

                GC.KeepAlive(this);
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    // Clears only the back-reference; the callbacks above need it set to reach the
                    // wrapper.
                    ReleaseViewModel();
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
}

/*
 * Wraps an IRoomUpcomingInfoViewModel source so UI code can bind to a list of upcoming meetings
 * and follow its updates. Commands such as loadUpcomingInfo and joinScheduledMeetingById go to
 * m_source unchanged. When the source pushes a new list through the private sink, the sink stores
 * it through the private setter of UpcomingInfoList, which raises PropertyChanged, and then raises
 * OnUpcomingInfoList with the same list. Reading UpcomingInfoList always queries the source again.
 * Dispose detaches the sink and cleans the source.
 */
namespace DranoNex.ViewModels
{
    /// <summary>
    ///     This ViewModel is a wrapper to provide more user-friendly interfaces
    ///     for the corresponding Container System Objects.
    /// </summary>
    public class RoomUpcomingInfoViewModel : System.ComponentModel.INotifyPropertyChanged, IRoomUpcomingInfoViewModel, System.IDisposable
    {
        /// <summary>
        /// m_source is null at this point, so SetViewModelSource only attaches a new sink.
        /// </summary>
        public RoomUpcomingInfoViewModel(DranoNex.IRoomUpcomingInfoViewModel source)
        {
            SetViewModelSource(source);
        }
        
        public RoomUpcomingInfoViewModel()
        {
            // The source comes from the factory; Dispose later cleans it through ReleaseSource.
            m_source = DranoNex.IRoomUpcomingInfoViewModel.createInstance();
            System.GC.KeepAlive(this);
            var handler = new RoomUpcomingInfoViewModelSink(this);
            m_delegate = handler;
            m_source.addSink(handler);
            System.GC.KeepAlive(this);
        }
        
        private void ReleaseSource()
        {
            if (m_source == null)
            {
                return;
            }
            // The sink is detached before clean, so the source stops calling into this wrapper
            // before it is cleaned and dropped.
            m_source.removeSink(m_delegate);
            m_delegate = null;
            m_source.clean();
            m_source = null;
        }
        
        public virtual void Init()
        {
            m_source.init();
            System.GC.KeepAlive(this);
        }
        
        public virtual void Clean()
        {
            m_source.clean();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Assigning a new source unsubscribes the sink from an earlier one.
        /// </summary>
        public virtual void SetViewModelSource(DranoNex.IRoomUpcomingInfoViewModel source)
        {
            // Only this wrapper's sink is detached from the old source; that source is not cleaned
            // here.
            if (m_source != null && m_delegate != null)
            {
                m_source.removeSink(m_delegate);
            }
            m_source = source;
            var handler = new RoomUpcomingInfoViewModelSink(this);
            m_delegate = handler;
            m_source.addSink(handler);
            System.GC.KeepAlive(this);
        }
        
        public virtual event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        
        protected virtual void raise_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs? e)
        {
            PropertyChanged?.Invoke(sender, e);
        }
      
        /// <summary>
        ///     The listed upcoming infos.
        /// </summary>
        public virtual System.Collections.Generic.List<DranoNex.RoomUpcomingInfoSource> UpcomingInfoList
        {
            get
            {
                // Every read asks the source rather than returning the cached field. A list just
                // pushed by the sink is therefore replaced in m_upcomingInfoList by whatever the
                // source returns at read time.
                var list = getUpcomingInfoList();
                m_upcomingInfoList = list;
                return list;
            }
            private set
            {
                // The setter is private and set only by the sink. The name passed in the event
                // args matches the property, so bound UI rereads it, which goes back through the
                // getter to the source.
                m_upcomingInfoList = value;
                raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(UpcomingInfoList)));
            }
        }
                
        public virtual event IRoomUpcomingInfoViewModel.OnUpcomingInfoListDelegate? OnUpcomingInfoList;
        
        protected virtual void raise_OnUpcomingInfoList(System.Collections.Generic.List<DranoNex.RoomUpcomingInfoSource> upcomingInfoList)
        {
            // With no subscribers the null-conditional call does nothing.
            OnUpcomingInfoList?.Invoke(upcomingInfoList);
        }
        
        /// <summary>
        ///     Add a sink to be notified about this instance.
        /// </summary>
        /// <param name="sink">sink</param>
        public virtual void addSink(DranoNex.IRoomUpcomingInfoViewModelSink sink)
        {
            m_source.addSink(sink);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Remove a sink to not be notified about this instance.
        /// </summary>
        /// <param name="sink">sink</param>
        public virtual void removeSink(DranoNex.IRoomUpcomingInfoViewModelSink sink)
        {
            m_source.removeSink(sink);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Init before use, this function is needed.
        /// </summary>
        public virtual void init()
        {
            m_source.init();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Release after use, this function is needed.
        /// </summary>
        public virtual void clean()
        {
            m_source.clean();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Request to load upcoming meeting infos.
        /// </summary>
        public virtual void loadUpcomingInfo()
        {
            // Nothing comes back from this call; the list arrives later through
            // onUpcomingInfoListUpdated or by reading UpcomingInfoList.
            m_source.loadUpcomingInfo();
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        ///     Get the upcoming meeting infos list.
        /// </summary>
        /// <returns>the lists of RoomUpcomingInfoSource.</returns>
        public virtual System.Collections.Generic.List<DranoNex.RoomUpcomingInfoSource> getUpcomingInfoList()
        {
            // The result is kept in a local before KeepAlive so the wrapper stays reachable until
            // the source call has returned.
            var result = m_source.getUpcomingInfoList();
            System.GC.KeepAlive(this);
            return result;
        }
        
        /// <summary>
        ///     Request to start meeting by scheduled meeting id.
        /// </summary>
        /// <param name="meetingId">scheduled meeting id</param>
        public virtual void joinScheduledMeetingById(string meetingId)
        {
            // The meetingId string is passed to the source as given.
            m_source.joinScheduledMeetingById(meetingId);
            System.GC.KeepAlive(this);
        }

        private DranoNex.IRoomUpcomingInfoViewModel CreateTargetInstance()
        {
            var target = DranoNex.IRoomUpcomingInfoViewModel.createInstance();
            System.GC.KeepAlive(this);
            return target;
        }
        
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseSource();
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Holds the last list either read through the getter or pushed by the sink.
        /// </summary>
        private System.Collections.Generic.List<DranoNex.RoomUpcomingInfoSource>? m_upcomingInfoList;

        /// <summary>
        ///     Sink wrapper.
        /// </summary>
        private class RoomUpcomingInfoViewModelSink : DranoNex.IRoomUpcomingInfoViewModelSink , System.IDisposable
        {
            private DranoNex.ViewModels.RoomUpcomingInfoViewModel? m_viewModel;

            public RoomUpcomingInfoViewModelSink(DranoNex.ViewModels.RoomUpcomingInfoViewModel viewModel)
            {
                m_viewModel = viewModel;
            }

            private void ReleaseViewModel()
            {
                m_viewModel = null;
            }
            
            public virtual void onUpcomingInfoListUpdated(System.Collections.Generic.List<DranoNex.RoomUpcomingInfoSource> upcomingInfoList)
            {
                // The property is set first, so PropertyChanged handlers run before
                // OnUpcomingInfoList handlers. Both receive the same list object.
                m_viewModel.UpcomingInfoList = upcomingInfoList;
                m_viewModel.raise_OnUpcomingInfoList(upcomingInfoList);
                System.GC.KeepAlive(this);
            }
            
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // Clearing the back-reference breaks the sink's link to the wrapper.
                    m_viewModel = null;
                }
            }
            
            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The sink this wrapper registered with m_source; each SetViewModelSource call replaces
        /// it.
        /// </summary>
        private RoomUpcomingInfoViewModel.RoomUpcomingInfoViewModelSink? m_delegate;

        /// <summary>
        /// Target of every forwarded call; ReleaseSource sets it to null.
        /// </summary>
        private DranoNex.IRoomUpcomingInfoViewModel m_source;
    }
}

/*
 * Wraps a room-invite-by-company source object so callers can use it through
 * INotifyPropertyChanged and ordinary .NET events. The forwarding methods (init, clean, search,
 * invite, getIsAllowInvite, getSearchResultList, addSink and removeSink) go straight to the source
 * held in m_source. A private nested sink registered on that source turns each callback into a
 * stored value, a PropertyChanged notification and then a typed event. A source must be attached
 * by a constructor or SetViewModelSource before any forwarding call, and Dispose detaches the sink
 * and cleans the source.
 */
using System;
using System.Collections.Generic;

namespace DranoNex.ViewModels
{
    /// <summary>
    /// Implements the same interface as the object it wraps, so an instance can be passed where a
    /// source is expected while its forwarding methods hand the work to m_source.
    /// </summary>
    public class TsRoomInviteByCompanyViewModel : System.ComponentModel.INotifyPropertyChanged, ITsRoomInviteByCompanyViewModel, IDisposable
    {
        /// <summary>
        /// m_source is still null here, so SetViewModelSource skips its removal step and only
        /// registers a new sink. A null source throws NullReferenceException when addSink is called
        /// on it.
        /// </summary>
        public TsRoomInviteByCompanyViewModel(DranoNex.ITsRoomInviteByCompanyViewModel source)
        {
            SetViewModelSource(source);
        }

        /// <summary>
        /// Builds its own source through the interface's static createInstance factory and wires
        /// one sink the way SetViewModelSource does, without a removal step, since no earlier sink
        /// can exist yet.
        /// </summary>
        public TsRoomInviteByCompanyViewModel()
        {
            DranoNex.ITsRoomInviteByCompanyViewModel source = DranoNex.ITsRoomInviteByCompanyViewModel.createInstance();

            // GC.KeepAlive(this) keeps this wrapper reachable until the preceding call has
            // returned; the same pattern follows nearly every forwarding call below.
            System.GC.KeepAlive(this);

            m_source = source;

            TsRoomInviteByCompanyViewModelSink sink = new TsRoomInviteByCompanyViewModelSink(this);

            m_delegate = sink;
            // m_delegate is assigned before registration so that ReleaseSource and
            // SetViewModelSource can later remove exactly this sink instance from the source.
            m_source.addSink(sink);

            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Order matters: the sink is removed before clean, so no callback reaches a half-released
        /// wrapper. m_source is null afterwards, so any later call throws NullReferenceException,
        /// while a second Dispose does nothing.
        /// </summary>
        private void ReleaseSource()
        {
            if (m_source == null)
                return;
            m_source.removeSink(m_delegate);
            // The sink is dropped, not disposed, so its back reference to this wrapper remains
            // until it is collected.
            m_delegate = null;
            m_source.clean();
            m_source = null;
        }

        /// <summary>
        /// 初始化方法
        /// </summary>
        public virtual void Init()
        {
            // Init and init forward to the same source call, as do Clean and clean, so either
            // spelling has the same effect.
            m_source.init();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// 清理方法
        /// </summary>
        public virtual void Clean()
        {
            // Unlike Dispose, this leaves the sink registered and m_source set, so callbacks keep
            // arriving and later calls still reach the source.
            m_source.clean();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Any previous sink is removed from the previous source before both are overwritten, so
        /// the old source no longer raises events on this object.
        /// </summary>
        public virtual void SetViewModelSource(DranoNex.ITsRoomInviteByCompanyViewModel source)
        {
            // Both checks cover the first call made from the constructor, when neither field has
            // been set yet.
            if (m_source != null && m_delegate != null)
                m_source.removeSink(m_delegate);
            // Passing the same source again removes the old sink and then adds a new one, so that
            // source never holds two sinks from this wrapper.
            m_source = source;

            TsRoomInviteByCompanyViewModelSink sink = new TsRoomInviteByCompanyViewModelSink(this);

            m_delegate = sink;
            m_source.addSink(sink);

            System.GC.KeepAlive(this);
        }

        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized on an instance accessor locks on this object, so concurrent subscribe
            // and unsubscribe calls cannot overwrite each other's Combine or Remove result.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine returns a new invocation list instead of changing the old one,
                // which lets the raise methods read the field once without taking the lock.
                m_propertyChanged = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(this.m_propertyChanged, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_propertyChanged = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(this.m_propertyChanged, value);
                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reading the field into a local means the null check and the call see the same list,
            // even if a handler is removed on another thread in between.
            System.ComponentModel.PropertyChangedEventHandler handler = this.m_propertyChanged;
            if (handler != null)
                handler(sender, e);
        }

        public virtual bool IsAllowInvite
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                // The byte round trip leaves the value unchanged, for example true becomes 1 and 1
                // != 0 gives true. Each read asks the source again and overwrites m_isAllowInvite
                // with its answer.
                byte result = (byte)(this.getIsAllowInvite() ? 1 : 0);
                m_isAllowInvite = result != 0;
                return result != 0;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            private set
            {
                // Only the sink calls this setter. It stores the pushed value and raises
                // PropertyChanged, so a listener that then reads IsAllowInvite gets the source's
                // current answer, not this stored field.
                m_isAllowInvite = value;
                raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsAllowInvite"));
            }
        }

        public virtual event ITsRoomInviteByCompanyViewModel.OnIsAllowInviteDelegate OnIsAllowInvite
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onIsAllowInvite = (ITsRoomInviteByCompanyViewModel.OnIsAllowInviteDelegate)System.Delegate.Combine(this.m_onIsAllowInvite, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onIsAllowInvite = (ITsRoomInviteByCompanyViewModel.OnIsAllowInviteDelegate)System.Delegate.Remove(this.m_onIsAllowInvite, value);
                System.GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// SpecialName marks this as the event's raise method in metadata. It is protected virtual
        /// so a subclass can change how OnIsAllowInvite is raised.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnIsAllowInvite([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isAllowInvite)
        {
            ITsRoomInviteByCompanyViewModel.OnIsAllowInviteDelegate handler = this.m_onIsAllowInvite;
            if (handler != null)
                handler(isAllowInvite);
        }

        public virtual event ITsRoomInviteByCompanyViewModel.OnSearchResultReadyDelegate OnSearchResultReady
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onSearchResultReady = (ITsRoomInviteByCompanyViewModel.OnSearchResultReadyDelegate)System.Delegate.Combine(this.m_onSearchResultReady, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onSearchResultReady = (ITsRoomInviteByCompanyViewModel.OnSearchResultReadyDelegate)System.Delegate.Remove(this.m_onSearchResultReady, value);
                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnSearchResultReady(int count)
        {
            // The count from the source callback is passed on unchanged; the items themselves have
            // to be fetched separately through getSearchResultList.
            ITsRoomInviteByCompanyViewModel.OnSearchResultReadyDelegate handler = this.m_onSearchResultReady;
            if (handler != null)
                handler(count);
        }

        /// <summary>
        /// 添加回调接口对象
        /// </summary>
        public virtual void addSink(ITsRoomInviteByCompanyViewModelSink sink)
        {
            // The caller's sink is registered directly on the source, so it gets callbacks without
            // going through this wrapper's properties or events. Only removeSink with that same
            // object undoes it.
            m_source.addSink(sink);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// 删除回调接口对象
        /// </summary>
        public virtual void removeSink(ITsRoomInviteByCompanyViewModelSink sink)
        {
            m_source.removeSink(sink);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void init()
        {
            m_source.init();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// 清理
        /// </summary>
        public virtual void clean()
        {
            m_source.clean();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// 邀请功能
        /// </summary>
        /// <param name="personIds">联系人Id列表</param>
        public virtual void invite(List<long> personIds)
        {
            // The list goes to the source as given; this method neither validates nor filters it.
            m_source.invite(personIds);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// 搜索关键字
        /// </summary>
        /// <param name="keyword">关键字</param>
        public virtual void search(string keyword)
        {
            // Nothing comes back from this call; the only search data this wrapper receives is the
            // count passed to the sink's onSearchResultReady.
            m_source.search(keyword);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// 当前是否允许邀请
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getIsAllowInvite()
        {
            bool result = m_source.getIsAllowInvite();
            System.GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// 获取成功搜索到的联系人列表
        /// </summary>
        /// <param name="index">索引位置（从0开始）</param>
        /// <param name="length">长度</param>
        /// <returns>搜索到的联系人列表</returns>
        public virtual List<DranoNex.ITsInviteContactViewModel> getSearchResultList(int index, int length)
        {
            // index and length reach the source unchanged; this method does no range checking.
            List<DranoNex.ITsInviteContactViewModel> result = m_source.getSearchResultList(index, length);
            System.GC.KeepAlive(this);
            return result;
        }

        private DranoNex.ITsRoomInviteByCompanyViewModel CreateTargetInstance()
        {
            // Returns a new source from the factory with no sink attached, and leaves m_source
            // untouched.
            DranoNex.ITsRoomInviteByCompanyViewModel result = DranoNex.ITsRoomInviteByCompanyViewModel.createInstance();
            System.GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// With disposing false nothing happens, so the source is released only through an explicit
        /// Dispose call.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseSource();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Receives the source's callbacks and pushes them into the outer view model through
        /// m_viewModel. As a nested class it can call the outer private setter and protected raise
        /// methods.
        /// </summary>
        private class TsRoomInviteByCompanyViewModelSink : ITsRoomInviteByCompanyViewModelSink, IDisposable
        {
            public TsRoomInviteByCompanyViewModelSink(TsRoomInviteByCompanyViewModel viewModel)
            {
                m_viewModel = viewModel;
            }

            public virtual void onIsAllowInviteUpdated([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isAllowInvite)
            {
                // The property is set before the typed event, so PropertyChanged listeners run
                // first and OnIsAllowInvite handlers second, both with the same value.
                m_viewModel.IsAllowInvite = isAllowInvite;
                m_viewModel.raise_OnIsAllowInvite(isAllowInvite);
                System.GC.KeepAlive(this);
            }

            public virtual void onSearchResultReady(int count)
            {
                m_viewModel.raise_OnSearchResultReady(count);
                System.GC.KeepAlive(this);
            }

            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    // After this, any further callback throws NullReferenceException, because the
                    // methods above use m_viewModel without checking it.
                    m_viewModel = null;
                }
            }

            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);

                System.GC.KeepAlive(this);
            }

            private TsRoomInviteByCompanyViewModel m_viewModel;
        }

        #region Internal variables
        private System.ComponentModel.PropertyChangedEventHandler m_propertyChanged;

        private bool m_isAllowInvite;

        private ITsRoomInviteByCompanyViewModel.OnIsAllowInviteDelegate m_onIsAllowInvite;

        private ITsRoomInviteByCompanyViewModel.OnSearchResultReadyDelegate m_onSearchResultReady;

        private TsRoomInviteByCompanyViewModelSink m_delegate;

        private DranoNex.ITsRoomInviteByCompanyViewModel m_source;
        #endregion
    }
}

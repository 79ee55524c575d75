/*
 * Wraps a room-invite-by-email source so callers get INotifyPropertyChanged, .NET events and
 * pass-through methods for it. Forwarding methods go directly to m_source, including the subject
 * and content getters, the invite and render-ready flags, search, invite and the template request.
 * A private nested sink registered on the source turns most callbacks into a property update that
 * raises PropertyChanged and then a typed event; the render-failed and search-ready callbacks only
 * raise events. A source must be attached by a constructor or SetViewModelSource before any
 * forwarding call, and Dispose detaches the sink and cleans the source.
 */
using System;
using System.Collections.Generic;

namespace DranoNex.ViewModels
{
    /// <summary>
    /// Implements the same interface it wraps, so an instance can be handed to code that expects a
    /// source, while its forwarding methods pass the work on to m_source.
    /// </summary>
    public class TsRoomInviteByEmailViewModel : System.ComponentModel.INotifyPropertyChanged, ITsRoomInviteByEmailViewModel, IDisposable
    {
        /// <summary>
        /// m_source is still null here, so SetViewModelSource only registers a sink. A null source
        /// throws NullReferenceException when addSink is called on it.
        /// </summary>
        public TsRoomInviteByEmailViewModel(DranoNex.ITsRoomInviteByEmailViewModel source)
        {
            SetViewModelSource(source);
        }

        /// <summary>
        /// Creates its own source from the static factory and attaches one sink: the same wiring
        /// SetViewModelSource does, but with no removal step, since nothing was registered before.
        /// </summary>
        public TsRoomInviteByEmailViewModel()
        {
            DranoNex.ITsRoomInviteByEmailViewModel source = DranoNex.ITsRoomInviteByEmailViewModel.createInstance();

            // GC.KeepAlive(this) keeps this wrapper reachable until the preceding call has
            // returned; the pattern repeats after nearly every forwarding call below.
            System.GC.KeepAlive(this);

            m_source = source;

            TsRoomInviteByEmailViewModelSink sink = new TsRoomInviteByEmailViewModelSink(this);

            // The sink is stored before registration so that ReleaseSource and SetViewModelSource
            // can later remove that exact instance.
            m_delegate = sink;
            m_source.addSink(sink);

            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// The sink is removed before clean so no callback lands after release. After this,
        /// m_source is null and every pass-through call throws, while a second Dispose does
        /// nothing.
        /// </summary>
        private void ReleaseSource()
        {
            if (m_source == null)
                return;
            m_source.removeSink(m_delegate);
            // The sink is dropped rather than disposed, so its reference back to this wrapper
            // remains until it is collected.
            m_delegate = null;
            m_source.clean();
            m_source = null;
        }

        /// <summary>
        /// 初始化方法
        /// </summary>
        public virtual void Init()
        {
            // Init and init reach the same source method, as do Clean and clean, so either name
            // has the same effect.
            m_source.init();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// 清理方法
        /// </summary>
        public virtual void Clean()
        {
            // Unlike Dispose, this keeps the sink registered and m_source set, so callbacks still
            // arrive and later calls still reach the source.
            m_source.clean();
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Replacing the source unregisters the earlier sink, so a second call leaves one sink
        /// forwarding into this object.
        /// </summary>
        public virtual void SetViewModelSource(DranoNex.ITsRoomInviteByEmailViewModel source)
        {
            // Both checks cover the first call from the constructor, when neither field has been
            // assigned.
            if (m_source != null && m_delegate != null)
                m_source.removeSink(m_delegate);
            // Only removeSink is called on the old source. It is not cleaned, so whatever state it
            // holds stays as it was for any other holder.
            m_source = source;

            TsRoomInviteByEmailViewModelSink sink = new TsRoomInviteByEmailViewModelSink(this);

            m_delegate = sink;
            m_source.addSink(sink);

            System.GC.KeepAlive(this);
        }

        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized on an instance accessor locks on this object, so concurrent subscribe
            // and unsubscribe calls cannot lose each other's update to the delegate field.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine and Remove build a new invocation list each time, which lets
                // the raise methods read the field once without locking.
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
            // The local copy means the null check and the invocation see the same list, even if
            // another thread unsubscribes in between.
            System.ComponentModel.PropertyChangedEventHandler handler = this.m_propertyChanged;
            if (handler != null)
                handler(sender, e);
        }

        public virtual string Subject
        {
            get
            {
                // Each read calls the source through getSubject and overwrites m_subject. The
                // getter therefore returns what the source reports now, not the value last pushed
                // by onSubjectUpdated.
                string result = this.getSubject();
                m_subject = result;
                return result;
            }
            private set
            {
                // Only the sink calls this setter. It stores the pushed subject and raises
                // PropertyChanged named Subject, so a listener that then reads Subject goes back
                // to the source.
                m_subject = value;
                raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Subject"));
            }
        }

        public virtual event ITsRoomInviteByEmailViewModel.OnSubjectDelegate OnSubject
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onSubject = (ITsRoomInviteByEmailViewModel.OnSubjectDelegate)System.Delegate.Combine(this.m_onSubject, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onSubject = (ITsRoomInviteByEmailViewModel.OnSubjectDelegate)System.Delegate.Remove(this.m_onSubject, value);
                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnSubject(string subject)
        {
            // The subject string from the callback is passed through unchanged, null included.
            ITsRoomInviteByEmailViewModel.OnSubjectDelegate handler = this.m_onSubject;
            if (handler != null)
                handler(subject);
        }

        public virtual string Content
        {
            get
            {
                // Like Subject, each read goes through to the source, and the result is only
                // recorded in m_content.
                string result = this.getContent();
                m_content = result;
                return result;
            }
            private set
            {
                // Stores the content pushed by the sink and announces it under the name Content; a
                // listener re-reading the property queries the source.
                m_content = value;
                raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Content"));
            }
        }

        public virtual event ITsRoomInviteByEmailViewModel.OnContentDelegate OnContent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onContent = (ITsRoomInviteByEmailViewModel.OnContentDelegate)System.Delegate.Combine(this.m_onContent, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onContent = (ITsRoomInviteByEmailViewModel.OnContentDelegate)System.Delegate.Remove(this.m_onContent, value);
                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnContent(string content)
        {
            ITsRoomInviteByEmailViewModel.OnContentDelegate handler = this.m_onContent;
            if (handler != null)
                handler(content);
        }

        public virtual bool IsAllowInvite
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                // The byte round trip does not change the value, for example false becomes 0 and 0
                // != 0 gives false. Each read asks the source again.
                byte result = (byte)(this.getIsAllowInvite() ? 1 : 0);
                m_isAllowInvite = result != 0;
                return result != 0;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            private set
            {
                // Called from the sink's onIsAllowInviteUpdated. It stores the value and raises
                // PropertyChanged named IsAllowInvite before the typed event is raised.
                m_isAllowInvite = value;
                raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsAllowInvite"));
            }
        }

        public virtual event ITsRoomInviteByEmailViewModel.OnIsAllowInviteDelegate OnIsAllowInvite
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onIsAllowInvite = (ITsRoomInviteByEmailViewModel.OnIsAllowInviteDelegate)System.Delegate.Combine(this.m_onIsAllowInvite, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onIsAllowInvite = (ITsRoomInviteByEmailViewModel.OnIsAllowInviteDelegate)System.Delegate.Remove(this.m_onIsAllowInvite, value);
                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnIsAllowInvite([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isAllowInvite)
        {
            ITsRoomInviteByEmailViewModel.OnIsAllowInviteDelegate handler = this.m_onIsAllowInvite;
            if (handler != null)
                handler(isAllowInvite);
        }

        public virtual bool EmailInvitationRenderReady
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                // Uses the same read-through as IsAllowInvite: the source's answer is returned and
                // copied into m_emailInvitationRenderReady on every access.
                byte result = (byte)(this.getEmailInvitationRenderReady() ? 1 : 0);
                m_emailInvitationRenderReady = result != 0;
                return result != 0;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            private set
            {
                // Set only by the sink's onEmailInvitationRenderReadyUpdated, which raises
                // OnEmailInvitationRenderReady right after this PropertyChanged notification.
                m_emailInvitationRenderReady = value;
                raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("EmailInvitationRenderReady"));
            }
        }

        public virtual event ITsRoomInviteByEmailViewModel.OnEmailInvitationRenderReadyDelegate OnEmailInvitationRenderReady
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onEmailInvitationRenderReady = (ITsRoomInviteByEmailViewModel.OnEmailInvitationRenderReadyDelegate)System.Delegate.Combine(this.m_onEmailInvitationRenderReady, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onEmailInvitationRenderReady = (ITsRoomInviteByEmailViewModel.OnEmailInvitationRenderReadyDelegate)System.Delegate.Remove(this.m_onEmailInvitationRenderReady, value);
                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnEmailInvitationRenderReady([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool emailInvitationRenderReady)
        {
            ITsRoomInviteByEmailViewModel.OnEmailInvitationRenderReadyDelegate handler = this.m_onEmailInvitationRenderReady;
            if (handler != null)
                handler(emailInvitationRenderReady);
        }

        /// <summary>
        /// Unlike the other notifications, this one carries no value and has no matching property,
        /// so its handlers get no argument to act on.
        /// </summary>
        public virtual event ITsRoomInviteByEmailViewModel.OnGetEmailInvitationRenderFailedDelegate OnGetEmailInvitationRenderFailed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onGetEmailInvitationRenderFailed = (ITsRoomInviteByEmailViewModel.OnGetEmailInvitationRenderFailedDelegate)System.Delegate.Combine(this.m_onGetEmailInvitationRenderFailed, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onGetEmailInvitationRenderFailed = (ITsRoomInviteByEmailViewModel.OnGetEmailInvitationRenderFailedDelegate)System.Delegate.Remove(this.m_onGetEmailInvitationRenderFailed, value);
                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnGetEmailInvitationRenderFailed()
        {
            // The handler is invoked with no arguments; subscribers must call getters afterwards
            // if they need state.
            ITsRoomInviteByEmailViewModel.OnGetEmailInvitationRenderFailedDelegate handler = this.m_onGetEmailInvitationRenderFailed;
            if (handler != null)
                handler();
        }

        public virtual event ITsRoomInviteByEmailViewModel.OnSearchResultReadyDelegate OnSearchResultReady
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_onSearchResultReady = (ITsRoomInviteByEmailViewModel.OnSearchResultReadyDelegate)System.Delegate.Combine(this.m_onSearchResultReady, value);
                System.GC.KeepAlive(this);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_onSearchResultReady = (ITsRoomInviteByEmailViewModel.OnSearchResultReadyDelegate)System.Delegate.Remove(this.m_onSearchResultReady, value);
                System.GC.KeepAlive(this);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_OnSearchResultReady(int count)
        {
            // The count from the source callback is passed on unchanged; the contacts themselves
            // come from a separate getSearchResultList call.
            ITsRoomInviteByEmailViewModel.OnSearchResultReadyDelegate handler = this.m_onSearchResultReady;
            if (handler != null)
                handler(count);
        }

        /// <summary>
        /// 添加回调接口对象
        /// </summary>
        public virtual void addSink(ITsRoomInviteByEmailViewModelSink sink)
        {
            // The caller's sink goes straight onto the source, bypassing this wrapper's properties
            // and events. It is removed only by removeSink with the same object.
            m_source.addSink(sink);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// 删除回调接口对象
        /// </summary>
        public virtual void removeSink(ITsRoomInviteByEmailViewModelSink sink)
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
        /// 获取邮件标题
        /// </summary>
        public virtual string getSubject()
        {
            string result = m_source.getSubject();
            System.GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// 获取邮件内容
        /// </summary>
        public virtual string getContent()
        {
            string result = m_source.getContent();
            System.GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// 邀请功能
        /// </summary>
        /// <param name="emailList">邀请的邮件地址列表，不合法的邮件地址，会在回调中返回出来</param>
        public virtual void invite(List<string> emailList)
        {
            // The list object is handed to the source as given; this method neither checks nor
            // filters it.
            m_source.invite(emailList);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// 搜索关键字
        /// </summary>
        /// <param name="keyword">关键字</param>
        public virtual void search(string keyword)
        {
            // Nothing is returned here; the only search data this wrapper receives is the count
            // passed to the sink's onSearchResultReady.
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
        /// 会议邀请邮件渲染是否已完成
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool getEmailInvitationRenderReady()
        {
            bool result = m_source.getEmailInvitationRenderReady();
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
            // index and length go to the source unchanged; any range handling is the source's.
            List<DranoNex.ITsInviteContactViewModel> result = m_source.getSearchResultList(index, length);
            System.GC.KeepAlive(this);
            return result;
        }

        public virtual void getEmailTemplateAsync()
        {
            // Returns nothing and waits on nothing in this wrapper. Whatever the source produces
            // can reach listeners here only through the sink callbacks below or later getter
            // calls.
            m_source.getEmailTemplateAsync();
            System.GC.KeepAlive(this);
        }

        private DranoNex.ITsRoomInviteByEmailViewModel CreateTargetInstance()
        {
            // Returns a fresh source from the factory with no sink attached, and leaves m_source
            // as it is.
            DranoNex.ITsRoomInviteByEmailViewModel result = DranoNex.ITsRoomInviteByEmailViewModel.createInstance();
            System.GC.KeepAlive(this);
            return result;
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // With disposing false nothing is released, so the source is detached and cleaned only
            // through an explicit Dispose.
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
        /// Turns the source's callbacks into updates on the outer view model. As a nested class it
        /// can reach the outer private setters and protected raise methods.
        /// </summary>
        private class TsRoomInviteByEmailViewModelSink : ITsRoomInviteByEmailViewModelSink, IDisposable
        {
            public TsRoomInviteByEmailViewModelSink(TsRoomInviteByEmailViewModel viewModel)
            {
                m_viewModel = viewModel;
            }

            public virtual void onSubjectUpdated(string subject)
            {
                // The property is set first, so PropertyChanged for Subject fires before
                // OnSubject, and both carry the same string.
                m_viewModel.Subject = subject;
                m_viewModel.raise_OnSubject(subject);
                System.GC.KeepAlive(this);
            }

            public virtual void onContentUpdated(string content)
            {
                // Same order as for the subject: PropertyChanged for Content, then OnContent with
                // the same value.
                m_viewModel.Content = content;
                m_viewModel.raise_OnContent(content);
                System.GC.KeepAlive(this);
            }

            public virtual void onIsAllowInviteUpdated([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isAllowInvite)
            {
                // PropertyChanged for IsAllowInvite runs before OnIsAllowInvite handlers, both
                // with the pushed flag.
                m_viewModel.IsAllowInvite = isAllowInvite;
                m_viewModel.raise_OnIsAllowInvite(isAllowInvite);
                System.GC.KeepAlive(this);
            }

            public virtual void onEmailInvitationRenderReadyUpdated([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool emailInvitationRenderReady)
            {
                // The stored flag and PropertyChanged come first, then
                // OnEmailInvitationRenderReady with the same value.
                m_viewModel.EmailInvitationRenderReady = emailInvitationRenderReady;
                m_viewModel.raise_OnEmailInvitationRenderReady(emailInvitationRenderReady);
                System.GC.KeepAlive(this);
            }

            public virtual void onGetEmailInvitationRenderFailed()
            {
                // No property is touched here, so EmailInvitationRenderReady keeps reporting
                // whatever the source returns; only the failure event is raised.
                m_viewModel.raise_OnGetEmailInvitationRenderFailed();
                System.GC.KeepAlive(this);
            }

            public virtual void onSearchResultReady(int count)
            {
                // Only the event is raised; no property holds the count.
                m_viewModel.raise_OnSearchResultReady(count);
                System.GC.KeepAlive(this);
            }

            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    // After this, a further callback throws NullReferenceException, since the
                    // callback methods use m_viewModel without a check.
                    m_viewModel = null;
                }
            }

            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);

                System.GC.KeepAlive(this);
            }

            private TsRoomInviteByEmailViewModel m_viewModel;
        }

        #region Internal variables
        private System.ComponentModel.PropertyChangedEventHandler m_propertyChanged;

        /// <summary>
        /// m_subject and the other stored values below are written by both the getters and the
        /// private setters, while the getters return the source's answer rather than these fields.
        /// </summary>
        private string m_subject;

        private ITsRoomInviteByEmailViewModel.OnSubjectDelegate m_onSubject;

        private string m_content;

        private ITsRoomInviteByEmailViewModel.OnContentDelegate m_onContent;

        private bool m_isAllowInvite;

        private ITsRoomInviteByEmailViewModel.OnIsAllowInviteDelegate m_onIsAllowInvite;

        private bool m_emailInvitationRenderReady;

        private ITsRoomInviteByEmailViewModel.OnEmailInvitationRenderReadyDelegate m_onEmailInvitationRenderReady;

        private ITsRoomInviteByEmailViewModel.OnGetEmailInvitationRenderFailedDelegate m_onGetEmailInvitationRenderFailed;

        private ITsRoomInviteByEmailViewModel.OnSearchResultReadyDelegate m_onSearchResultReady;

        private TsRoomInviteByEmailViewModelSink m_delegate;

        private DranoNex.ITsRoomInviteByEmailViewModel m_source;
        #endregion
    }
}

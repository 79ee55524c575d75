/*
 * Wraps an IChatViewModel source and mirrors its chat state as bindable properties plus typed
 * events. The source calls the private sink's onChatMessageListUpdated, onChatTypeUpdated or
 * onShowChatOnUpdated. The sink first sets the matching property, which stores the value and
 * raises PropertyChanged with the property name. It then raises OnChatMessageList, OnChatType or
 * OnShowChatOn with the same value. Reading a property does not return the stored field. The
 * getter asks the source through the get methods and overwrites the field with the answer.
 * Commands such as bindDisplayInfo and loadChatInfo, and the lifecycle calls, pass straight to the
 * same source.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using DranoNex;

namespace DranoNex.ViewModels
{
    public class ChatViewModel : INotifyPropertyChanged, IChatViewModel, IDisposable
    {

        /// <summary>
        /// Pushes source updates into the wrapper. It can call the private property setters because
        /// a nested class has access to its outer class's private members.
        /// </summary>
        private class ChatViewModelSink : IChatViewModelSink, IDisposable
        {
            private ChatViewModel m_viewModel;

            protected virtual void Dispose(bool disposing)
            {
                // After this the back-reference is null, so any later update callback throws
                // NullReferenceException.
                if (disposing)
                    m_viewModel = null;
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                GC.KeepAlive(this);
            }


            public ChatViewModelSink(ChatViewModel viewModel)
            {
                m_viewModel = viewModel;
            }
            public virtual void onChatMessageListUpdated(List<HostChatMessage> chatMessageList)
            {
                // The property is set before the typed event is raised. PropertyChanged handlers
                // therefore run first and OnChatMessageList handlers second, both with the same
                // list instance.
                m_viewModel.ChatMessageList = chatMessageList;
                
                m_viewModel.raise_OnChatMessageList(chatMessageList);
                GC.KeepAlive(this);
            }
            public virtual void onChatTypeUpdated(ChatType chatType)
            {
                m_viewModel.ChatType = chatType;
                
                m_viewModel.raise_OnChatType(chatType);
                GC.KeepAlive(this);
            }
            public virtual void onShowChatOnUpdated(bool showChatOn)
            {
                m_viewModel.ShowChatOn = showChatOn;
                
                m_viewModel.raise_OnShowChatOn(showChatOn);
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// The source must not be null, because SetViewModelSource calls addSink on it.
        /// </summary>
        public ChatViewModel(IChatViewModel source)
        {
            SetViewModelSource(source);
        }
        /// <summary>
        /// Repeats the steps of SetViewModelSource, minus the removal, since m_source starts null
        /// and there is no earlier sink.
        /// </summary>
        public ChatViewModel()
        {
            var source = global::DranoNex.IChatViewModel.createInstance();
            GC.KeepAlive(this);
            m_source = source;
            var sink = new ChatViewModelSink(this);
            m_delegate = sink;
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }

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
        /// The sink is detached before clean so that no update callback runs against a wrapper that
        /// is being released. A second call does nothing.
        /// </summary>
        private void ReleaseSource()
        {
            if (m_source == null)
                return;
            m_source.removeSink(m_delegate);
            // Nulling m_delegate with m_source keeps the pair in step for the next
            // SetViewModelSource check.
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
        /// Clean leaves the sink registered, so the wrapper still receives updates afterwards,
        /// unlike after Dispose.
        /// </summary>
        public virtual void Clean()
        {
            m_source.clean();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Detaches the sink registered on a previous source, so the old source no longer pushes
        /// updates into this wrapper's properties.
        /// </summary>
        public virtual void SetViewModelSource(IChatViewModel source)
        {
            // Both are tested because removeSink receives m_delegate. When called from the
            // source-taking constructor, both are still null and the removal is skipped.
            if (m_source != null && m_delegate != null)
                m_source.removeSink(m_delegate);
            m_source = source;
            var sink = new ChatViewModelSink(this);
            m_delegate = sink;
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }
        private ChatViewModelSink m_delegate;
        private IChatViewModel m_source;
        private PropertyChangedEventHandler m_propertyChanged;
        /// <summary>
        /// Add and remove lock on this instance and swap in a newly combined delegate, so a raise
        /// in progress keeps the list it already read.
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
            // Copying to a local first keeps a concurrent handler removal from causing a call on
            // null between the check and the invocation.
            handler = m_propertyChanged;
            if (handler != null)
                handler(sender, e);
        }
        private List<HostChatMessage> m_chatMessageList;
        /// <summary>
        /// The getter always calls getChatMessageList, which asks the source, and then caches the
        /// result in m_chatMessageList. The returned value is whatever the source reports at read
        /// time, not necessarily the list the sink last pushed.
        /// </summary>
        public virtual List<HostChatMessage> ChatMessageList
        {
            get
            {
                
                var result = getChatMessageList();
                m_chatMessageList = result;
                
                
                return (result);
            }
            // Private so that only the sink changes it. There is no equality check, so pushing the
            // same value again still raises PropertyChanged.
            private set
            {
                m_chatMessageList = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("ChatMessageList"));
            }
        }
        private IChatViewModel.OnChatMessageListDelegate m_onChatMessageList;
        public virtual event IChatViewModel.OnChatMessageListDelegate OnChatMessageList
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onChatMessageList = (IChatViewModel.OnChatMessageListDelegate)Delegate.Combine(m_onChatMessageList, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onChatMessageList = (IChatViewModel.OnChatMessageListDelegate)Delegate.Remove(m_onChatMessageList, value);
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnChatMessageList(List<HostChatMessage> chatMessageList)
        {
            IChatViewModel.OnChatMessageListDelegate handler;
            handler = m_onChatMessageList;
            if (handler != null)
                handler(chatMessageList);
        }
        private ChatType m_chatType;
        public virtual ChatType ChatType
        {
            // Like ChatMessageList, each read queries the source through getChatType and
            // overwrites m_chatType with the answer.
            get
            {
                
                var result = getChatType();
                m_chatType = result;
                
                
                return (result);
            }
            private set
            {
                m_chatType = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("ChatType"));
            }
        }
        private IChatViewModel.OnChatTypeDelegate m_onChatType;
        public virtual event IChatViewModel.OnChatTypeDelegate OnChatType
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onChatType = (IChatViewModel.OnChatTypeDelegate)Delegate.Combine(m_onChatType, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onChatType = (IChatViewModel.OnChatTypeDelegate)Delegate.Remove(m_onChatType, value);
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnChatType(ChatType chatType)
        {
            IChatViewModel.OnChatTypeDelegate handler;
            handler = m_onChatType;
            if (handler != null)
                handler(chatType);
        }
        private bool m_showChatOn;
        public virtual bool ShowChatOn
        {
            get
            {
                // The bool takes a round trip through a byte. True becomes 1, and 1 != 0 gives
                // true; false becomes 0 and gives false. The returned value always equals what
                // getShowChatOn reported.
                var result = (byte)(getShowChatOn() ? 1 : 0);
                m_showChatOn = result != 0;
                
                return (result != 0);
            }
            private set
            {
                m_showChatOn = value;
                raise_PropertyChanged(this, new PropertyChangedEventArgs("ShowChatOn"));
            }
        }
        private IChatViewModel.OnShowChatOnDelegate m_onShowChatOn;
        public virtual event IChatViewModel.OnShowChatOnDelegate OnShowChatOn
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onShowChatOn = (IChatViewModel.OnShowChatOnDelegate)Delegate.Combine(m_onShowChatOn, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onShowChatOn = (IChatViewModel.OnShowChatOnDelegate)Delegate.Remove(m_onShowChatOn, value);
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_OnShowChatOn(bool showChatOn)
        {
            IChatViewModel.OnShowChatOnDelegate handler;
            handler = m_onShowChatOn;
            if (handler != null)
                handler(showChatOn);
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
        /// External sinks go straight to the source. The wrapper does not track them, and
        /// ReleaseSource removes only its own m_delegate.
        /// </summary>
        public virtual void addSink(IChatViewModelSink sink)
        {
            m_source.addSink(sink);
            GC.KeepAlive(this);
        }

        public virtual void removeSink(IChatViewModelSink sink)
        {
            m_source.removeSink(sink);
            GC.KeepAlive(this);
        }

        public virtual List<HostChatMessage> getChatMessageList()
        {
            // Returns the source's list itself; the wrapper makes no copy and does not update
            // m_chatMessageList here.
            var result = m_source.getChatMessageList();
            
            GC.KeepAlive(this);
            return (result);
        }

        public virtual ChatType getChatType()
        {
            var result = m_source.getChatType();
            
            GC.KeepAlive(this);
            return (result);
        }

        public virtual bool getShowChatOn()
        {
            // Same byte round trip as the ShowChatOn getter: true maps to 1, 1 != 0 returns true,
            // and false maps to 0 and returns false.
            var result = m_source.getShowChatOn() ? (byte)1 : (byte)0;
            
            GC.KeepAlive(this);
            return (result != 0);
        }

        /// <summary>
        /// id is forwarded as given, with no null or empty check in the wrapper.
        /// </summary>
        public virtual void bindDisplayInfo(string id)
        {
            m_source.bindDisplayInfo(id);
            GC.KeepAlive(this);
        }

        public virtual void loadChatInfo()
        {
            m_source.loadChatInfo();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Creates a source the same way as the parameterless constructor, but it stores nothing
        /// and attaches no sink.
        /// </summary>
        private IChatViewModel CreateTargetInstance()
        {
            
            var result = global::DranoNex.IChatViewModel.createInstance();
            GC.KeepAlive(this);
            return (result);
        }

    }
}

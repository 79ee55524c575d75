using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DranoNex
{
    /// <summary>
    /// Chat state is exposed three ways: as properties, as change events and as get methods.
    /// </summary>
    public partial interface IChatViewModel : INotifyPropertyChanged, ViewModels.IViewModel, IChatViewModelNative
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Gets a value of chat message list
        /// </summary>
        List<HostChatMessage> ChatMessageList { get; }

        /// <summary>
        /// The event hands the whole list to the handler, not the single message that changed.
        /// </summary>
        public delegate void OnChatMessageListDelegate(List<HostChatMessage> chatMessageList);

        /// <summary>
        /// Supports event changed when chat message list updated
        /// </summary>
        public event OnChatMessageListDelegate? OnChatMessageList;

        /// <summary>
        /// Gets a value of chat type
        /// </summary>
        ChatType ChatType { get; }

        public delegate void OnChatTypeDelegate(ChatType chatType);

        /// <summary>
        /// Supports event change when chat type updated
        /// </summary>
        public event OnChatTypeDelegate? OnChatType;

        /// <summary>
        /// ShowChatOn property.
        /// </summary>
        bool ShowChatOn { [return: MarshalAs(UnmanagedType.U1)] get; }

        /// <summary>
        /// ShowChatOn event one parameter delegate.
        /// </summary>
        /// <param name="showChatOn"></param>
        public delegate void OnShowChatOnDelegate([MarshalAs(UnmanagedType.U1)] bool showChatOn);

        /// <summary>
        /// OnShowChatOn event
        /// </summary>
        public event OnShowChatOnDelegate? OnShowChatOn;

        /// <summary>
        /// Initialize the chat view model
        /// </summary>
        public void init();

        /// <summary>
        /// Clean 
        /// </summary>
        public void clean();

        /// <summary>
        /// Sinks are passed as interface references, so removeSink needs the same instance that was
        /// added.
        /// </summary>
        public void addSink(IChatViewModelSink sink);

        public void removeSink(IChatViewModelSink sink);


        /// <summary>
        /// Gets the value of chat message list
        /// </summary>
        /// <returns></returns>
        public List<HostChatMessage> getChatMessageList();

        /// <summary>
        /// Gets the value of chat type
        /// </summary>
        /// <returns></returns>
        public ChatType getChatType();

        /// <summary>
        /// Gets the value of show chat on
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool getShowChatOn();

        /// <summary>
        /// bind display info for showChat function
        /// </summary>
        /// <param name="id">display id</param>
        public void bindDisplayInfo(string id);

        /// <summary>
        /// This takes no arguments and returns nothing, so any result reaches callers only through
        /// the events or sinks.
        /// </summary>
        public void loadChatInfo();
    };
}

/*
 * Shows the chat area for a DataContext that implements IChatViewModel, following the model's
 * chat-type, message-list and show-chat events and the meeting controller's participant updates.
 * ShowChatOn toggles visibility. While the area is shown, the chat type decides which single child
 * fills ChatViewContent: a ChatPanel for Everyone, or a ChatNotifications for Host. Message lists
 * are trimmed to the last 50 and copied into an observable collection exposed as
 * ChatMessageCollection. PrivateConverter maps private messages to Visible.
 */
using DranoNex;
using DranoNex.ViewModels;
using Ixvalin.Controllers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using RoomsHost.Utils.Logger;
using RoomsHost.Service;

namespace RoomsHost.UserControls.Chat
{
    /// <summary>
    /// ChatView.xaml 的交互逻辑
    /// </summary>
    public partial class ChatView : UserControl
    {

        /// <summary>
        /// Typed as IEnumerable; the ObservableCollection behind it is the one that
        /// ChatViewModel_OnChatList refills.
        /// </summary>
        public IEnumerable<HostChatMessage> ChatMessageCollection { get => _chatMessagesCollection; }

        private ObservableCollection<HostChatMessage> _chatMessagesCollection = new ObservableCollection<HostChatMessage>();

        private ChatType _chatType = ChatType.Host;

        private bool _showChatOn = false;

        public ChatView()
        {
            InitializeComponent();
            // Stays hidden until the view model reports ShowChatOn as true.
            this.Visibility = Visibility.Collapsed;

            this.DataContextChanged += ChatView_DataContextChanged;
        }

        /// <summary>
        /// When shown, returns early if the first child already matches _chatType. Otherwise it
        /// calls Clean on the outgoing child of the other type, clears, and adds a fresh child.
        /// When hidden it only collapses the view, so the existing child stays in place.
        /// </summary>
        private void UpdateVisibility()
        {
            if (_showChatOn)
            {
                this.Visibility = Visibility.Visible;
                switch (_chatType)
                {
                    case ChatType.Everyone:
                        if (ChatViewContent.Children.Count > 0 && ChatViewContent.Children[0] is ChatPanel)
                            return;

                        // 正确清理
                        if (ChatViewContent.Children.Count > 0)
                        {
                            if (ChatViewContent.Children[0] is ChatNotifications controlCheck)
                                controlCheck.Clean();
                        }
                        ChatViewContent.Children.Clear();
                        var control = new ChatPanel();
                        ChatViewContent.Children.Add(control);
                        break;
                    case ChatType.Host:
                        if (ChatViewContent.Children.Count > 0 && ChatViewContent.Children[0] is ChatNotifications)
                            return;

                        // 正确清理
                        if (ChatViewContent.Children.Count > 0)
                        {
                            if (ChatViewContent.Children[0] is ChatPanel controlCheck)
                                controlCheck.Clean();
                        }
                        ChatViewContent.Children.Clear();
                        var notifications = new ChatNotifications();
                        ChatViewContent.Children.Add(notifications);
                        break;
                    // Any other chat type leaves the current content as it is.
                    default:
                        break;
                }
            }
            else
            {
                if (this.Visibility == Visibility.Collapsed)
                    return;

                this.Visibility = Visibility.Collapsed;
            }
        }

        private void ChatView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Detaching from the old model and the controller before attaching to the new one
            // keeps each handler subscribed once across DataContext swaps.
            if (e.OldValue is IChatViewModel viewModelOld)
            {
                viewModelOld.OnChatType -= ChatViewModel_OnChatType;
                viewModelOld.OnChatMessageList -= ChatViewModel_OnChatList;
                viewModelOld.OnShowChatOn -= ChatViewModel_OnShowChatOn;
                ServiceCenter.RoomsBeldavoMeetingService.Controller.OnParticipantInfoUpdated -= OnParticipantInfoUpdated;
            }

            if (e.NewValue is IChatViewModel viewModelNew)
            {
                // ShowChatOn is applied before ChatType, so UpdateVisibility first runs with the
                // previous _chatType (Host on first attach). The type call then rebuilds the
                // content only if the type differs.
                ChatViewModel_OnShowChatOn(viewModelNew.ShowChatOn);
                ChatViewModel_OnChatType(viewModelNew.ChatType);
                ChatViewModel_OnChatList(viewModelNew.ChatMessageList);

                viewModelNew.OnChatType += ChatViewModel_OnChatType;
                viewModelNew.OnChatMessageList += ChatViewModel_OnChatList;
                viewModelNew.OnShowChatOn += ChatViewModel_OnShowChatOn;
                ServiceCenter.RoomsBeldavoMeetingService.Controller.OnParticipantInfoUpdated += OnParticipantInfoUpdated;
            }
        }

        /// <summary>
        /// Any participant update makes the current view model reload chat info; modelId and pId
        /// are only logged.
        /// </summary>
        private void OnParticipantInfoUpdated(long modelId,string pId)
        {
            Log.Instance.Info($"Start,modelId={modelId},pId={pId}");
            if (DataContext is IChatViewModel viewModel)
            {
                viewModel.loadChatInfo();
            }
            Log.Instance.Info("End");
        }

        private void ChatViewModel_OnShowChatOn(bool showChatOn)
        {
            Log.Instance.Info($"showChatOn:{showChatOn}");
            _showChatOn = showChatOn;
            UpdateVisibility();
        }

        private void ChatViewModel_OnChatList(List<HostChatMessage> chatList)
        {
            // A null list leaves the current messages as they are, while an empty list clears
            // them.
            if(chatList == null)
                return;

            Log.Instance.Info($"chatList.Count:{chatList.Count}");
            // Keeps the newest 50 by position: a list of 120 yields items 71 through 120 in their
            // original order.
            chatList = chatList.TakeLast(50).ToList();
            this._chatMessagesCollection.Clear();
            foreach (var item in chatList)
            {
                _chatMessagesCollection.Add(item);
            }
        }

        private void ChatViewModel_OnChatType(ChatType chatType)
        {
            Log.Instance.Info($"chatType:{chatType}");
            if (_chatType != chatType)
            {
                _chatType = chatType;
                UpdateVisibility();
            }

            _chatType = chatType;
        }


    }

    public class PrivateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not a ChatMessageType, including null, maps to Collapsed.
            if (value is ChatMessageType chatMessageType)
            {
                if (chatMessageType == ChatMessageType.Private)
                    return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns the input unchanged, with no conversion back from Visibility.
            return value;
        }
    }
}

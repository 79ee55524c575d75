using DranoNex;
using RoomsHost.I18N;
using RoomsHost.Utils;
using RoomsHost.ViewModels.Meeting;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace RoomsHost.UserControls.Chat
{
    /// <summary>
    /// The chat list shown for "Everyone" chat: every message the enclosing ChatView holds, newest
    /// at the bottom, private ones marked.
    /// </summary>
    public class ChatPanel : UserControl
    {
        private readonly StackPanel _messages = new StackPanel();
        private readonly ScrollViewer _scrollViewer = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        private INotifyCollectionChanged _source;

        public ChatPanel()
        {
            _scrollViewer.Content = _messages;
            Content = _scrollViewer;
            // Attach runs on Loaded because the enclosing ChatView is found by walking up the
            // tree, and that tree is only complete once the panel is loaded.
            Loaded += (s, e) => Attach();
        }

        /// <summary>
        /// Stops following the chat; the ChatView calls it before dropping this panel.
        /// </summary>
        public void Clean()
        {
            if (_source != null)
            {
                _source.CollectionChanged -= OnMessagesChanged;
                _source = null;
            }
            // The rows are dropped too, so a cleaned panel keeps no message elements.
            _messages.Children.Clear();
        }

        /// <summary>
        /// One message as its display model shows it: sender, time, a private mark, then the text.
        /// </summary>
        internal static TextBlock CreateMessageText(HostChatMessage message)
        {
            var model = new ChatMessageViewModel(message);
            var text = new TextBlock { TextWrapping = TextWrapping.Wrap, Foreground = Brushes.White, Margin = new Thickness(0, 4, 0, 4) };
            text.Inlines.Add(new Run(model.Sender) { FontWeight = FontWeights.Bold });
            text.Inlines.Add(new Run($"  {model.Time}") { Foreground = Brushes.LightGray });
            if (model.MessageType == ChatMessageType.Private)
            {
                text.Inlines.Add(new Run($" {I18NKeys.ChatMessagePrivatelyMark.GetLocalizationString()}"));
            }
            text.Inlines.Add(new LineBreak());
            text.Inlines.Add(new Run(model.MessageContent));
            return text;
        }

        private void Attach()
        {
            var chatView = this.GetVisualParent<ChatView>();
            // Loaded fires again each time the panel is put back in the tree; the _source check
            // stops a second subscription.
            if (chatView == null || _source != null)
            {
                return;
            }
            // A collection that raises no change events is still shown once, just not followed.
            _source = chatView.ChatMessageCollection as INotifyCollectionChanged;
            if (_source != null)
            {
                _source.CollectionChanged += OnMessagesChanged;
            }
            Show(chatView.ChatMessageCollection);
        }

        private void OnMessagesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The sender is the collection itself; every kind of change rebuilds the whole list.
            Show((IEnumerable<HostChatMessage>)sender);
        }

        private void Show(IEnumerable<HostChatMessage> messages)
        {
            _messages.Children.Clear();
            // ToList copies the messages first, so the loop walks the copy and not the live
            // collection.
            foreach (var message in messages.ToList())
            {
                _messages.Children.Add(CreateMessageText(message));
            }
            // Every rebuild scrolls to the newest message, even when the list had been scrolled
            // up.
            _scrollViewer.ScrollToEnd();
        }
    }
}

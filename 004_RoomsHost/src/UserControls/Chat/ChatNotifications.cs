using DranoNex;
using RoomsHost.Utils;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RoomsHost.UserControls.Chat
{
    /// <summary>
    /// The "Host" chat view: each new message of the enclosing ChatView pops up for a few seconds,
    /// at most three at a time.
    /// </summary>
    public class ChatNotifications : UserControl
    {
        private const int MaxShown = 3;
        private static readonly TimeSpan ShowTime = TimeSpan.FromSeconds(5);

        private readonly StackPanel _notifications = new StackPanel();
        private readonly HashSet<(string, long, string)> _seen = new HashSet<(string, long, string)>();
        private INotifyCollectionChanged _source;

        public ChatNotifications()
        {
            Content = _notifications;
            Loaded += (s, e) => Attach();
        }

        /// <summary>
        /// Stops following the chat and drops what is shown.
        /// </summary>
        public void Clean()
        {
            if (_source != null)
            {
                _source.CollectionChanged -= OnMessagesChanged;
                _source = null;
            }
            _notifications.Children.Clear();
        }

        private void Attach()
        {
            var chatView = this.GetVisualParent<ChatView>();
            if (chatView == null || _source != null)
            {
                return;
            }
            // Messages already there when the view opens count as read.
            foreach (var message in chatView.ChatMessageCollection)
            {
                _seen.Add(Key(message));
            }
            _source = chatView.ChatMessageCollection as INotifyCollectionChanged;
            if (_source != null)
            {
                _source.CollectionChanged += OnMessagesChanged;
            }
        }

        private void OnMessagesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Add)
            {
                return;
            }
            foreach (HostChatMessage message in e.NewItems)
            {
                if (_seen.Add(Key(message)))
                {
                    Notify(message);
                }
            }
        }

        // Each new list brings new message objects, so a message is known by sender, time and text.
        private static (string, long, string) Key(HostChatMessage message) => (message.sender, message.time, message.content);

        private void Notify(HostChatMessage message)
        {
            var text = ChatPanel.CreateMessageText(message);
            _notifications.Children.Add(text);
            if (_notifications.Children.Count > MaxShown)
            {
                _notifications.Children.RemoveAt(0);
            }
            var timer = new DispatcherTimer { Interval = ShowTime };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                _notifications.Children.Remove(text);
            };
            timer.Start();
        }
    }
}

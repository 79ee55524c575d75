using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using DranoNex;
using DranoNex.ViewModels;
using RoomsHost.UserControls;
using RoomsHost.Utils;
using RoomsHost.Utils.VirtualKeyboard;

namespace RoomsHost.Views.Toolbar.Invite
{
    public interface IInviteSearchContact : ITsInviteContactViewModel
    {
        void UnCheck();
    }

    /// <summary>
    /// Interaction logic for InviteSearch.xaml
    /// </summary>
    public partial class InviteSearch : UserControl, INotifyPropertyChanged
    {
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(ref T propertyValue, T newValue, [CallerMemberName] string propertyName = null)
        {
            propertyValue = newValue;
            OnPropertyChanged(propertyName);
        }

        private string _pattern = string.Empty;

        public string Pattern
        {
            get => _pattern;
            set
            {
                // Only a real change runs PatternChanged, so setting the same text again raises
                // PropertyChanged but starts no search and no address parsing.
                if (_pattern != value)
                {
                    OnPropertyChanged(ref _pattern, value);
                    PatternChanged(_pattern);
                }
                else
                {
                    OnPropertyChanged(ref _pattern, value);
                }
            }
        }

        /// <summary>
        /// The list always starts with one null entry that the template renders as the search box,
        /// so real contacts sit before it and the box stays last; an empty list means only that
        /// entry, and Count == 1 means no contacts chosen.
        /// </summary>
        public ObservableCollection<IInviteSearchContact> SelectedContacts { get; }
            = new ObservableCollection<IInviteSearchContact>() {null};

        private object _textBoxTag;

        public Func<string, IInviteSearchContact> GetContactByEmail;

        public Func<bool> VerifyAddCheck;

        public object TextBoxTag
        {
            get => _textBoxTag;
            private set
            {
                OnPropertyChanged(ref _textBoxTag, value);
            }
        }

        public static readonly DependencyProperty EnableEmailProperty =
            DependencyProperty.Register(nameof(EnableEmail), typeof(bool),
                typeof(InviteSearch), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty PlaceholderProperty =
            DependencyProperty.Register(nameof(Placeholder), typeof(string),
                typeof(InviteSearch), new FrameworkPropertyMetadata(string.Empty));

        public bool EnableEmail
        {
            get => (bool)GetValue(EnableEmailProperty);
            set => SetValue(EnableEmailProperty, value);
        }
        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }
        public event EventHandler<string> CurrentSearch;

        public event PropertyChangedEventHandler PropertyChanged;

        private readonly RateLimiter _rateLimiter = new RateLimiter(DispatcherPriority.ApplicationIdle);

        public InviteSearch()
        {
            InitializeComponent();
            TextBoxTag = null;
        }

        private void scrollViewer_TouchDown(object sender, TouchEventArgs e)
        {
            // Touching the bare scroll area, not a chip, focuses the box after the last chip and
            // opens the on-screen keyboard; touching anything else hides it.
            if (e.OriginalSource is ScrollViewer)
            {
                var template = SelectedContactsList?.Template;
                var obj = template.FindName("SelectedContactsWrapPanel", SelectedContactsList);
                if (obj == null)
                {
                    return;
                }
                if (obj is WrapPanel wrapPanel && wrapPanel.Children.Count > 0)
                {
                    var textBoxNoAutoKeyboard = wrapPanel.Children[^1].GetChild<TextBoxNoAutoKeyboard>();
                    if (textBoxNoAutoKeyboard == null)
                    {
                        return;
                    }
                    textBoxNoAutoKeyboard.Focus();
                    VirtualKeyboardHelper.ShowVirtualKeyboard("SelectedContactsList.TouchDownEmptyArea",
                        nameof(scrollViewer_TouchDown));
                }
            }
            else
            {
                if (VirtualKeyboardHelper.IsVirtualKeyboardShow)
                {
                    VirtualKeyboardHelper.HideVirtualKeyboard("SelectedContactsList.TouchDown",
                        nameof(scrollViewer_TouchDown));
                }
            }
        }

        public void UnCheck(long id)
        {
            // Removing a chip also clears any half-typed text.
            Pattern = string.Empty;
            var contact = SelectedContacts.FirstOrDefault(contact => contact?.getId() == id);
            if (contact != null)
            {
                SelectedContacts.Remove(contact);
            }

            if (SelectedContacts.Count == 1)
            {
                TextBoxTag = null;
            }
        }

        public void AddCheck(IInviteSearchContact inviteContactViewModel)
        {
            // The text is cleared before the verify callback runs, so a refused add still empties
            // the box.
            Pattern = string.Empty;
            var checkResult = true;
            if (VerifyAddCheck != null)
            {
                checkResult = VerifyAddCheck.Invoke();
            }
            if (!checkResult)
            {
                return;
            }

            // Contacts are matched by id, so adding one that is already chosen is ignored; the
            // null search-box entry never matches.
            if (SelectedContacts.Any(contact => contact?.getId() == inviteContactViewModel.getId()))
            {
                return;
            }

            // Inserting at Count - 1 keeps the null search-box entry last.
            SelectedContacts.Insert(SelectedContacts.Count - 1, inviteContactViewModel);
            if (SelectedContacts.Count > 1)
            {
                // A non-null tag marks that at least one chip is shown; UnCheck resets it once
                // only the search-box entry remains.
                TextBoxTag = "Tag";
            }
            if (SelectedContactsList?.Template.FindName("scrollViewer", SelectedContactsList) is ScrollViewer scrollViewer)
            {
                scrollViewer.ScrollToBottom();
            }
        }

        /// <summary>
        /// A contact made from a typed address that has no directory match; it has no photo, sinks
        /// or change events.
        /// </summary>
        private class InviteManualInputEmail : IInviteSearchContact
        {
            /// <summary>
            /// Held weakly so a chip kept elsewhere does not keep this control alive; if the
            /// control is gone, UnCheck does nothing.
            /// </summary>
            private readonly WeakReference<InviteSearch> _inviteSearch;
            private readonly string _emailAddress;
            private readonly long _id;

            public bool IsEmailFormatValid => VerifyEmailFormat(_emailAddress);
            public bool IsSelected { get => false; set { } }

            public InviteManualInputEmail(InviteSearch inviteSearch, string emailAddress)
            {
                _inviteSearch = new WeakReference<InviteSearch>(inviteSearch);
                _emailAddress = emailAddress;
                // A random non-negative id lets two chips with the same typed text be told apart
                // and removed one by one.
                _id = RandomNumberGenerator.GetInt32(0, int.MaxValue);
            }

            public void addSink(ITsInviteContactViewModelSink sink)
            {
            }

            public void clean()
            {
            }

            public string getDisplayName()
            {
                return _emailAddress;
            }

            public string getEmailAddresses()
            {
                return _emailAddress;
            }

            public long getHeadshotColor()
            {
                return 0;
            }

            public long getId()
            {
                return _id;
            }

            public string getInitialsAvatarName()
            {
                return string.Empty;
            }

            public bool getIsGuest()
            {
                return false;
            }

            public bool getIsRoomExtension()
            {
                return false;
            }

            public string getHeadshotUrl()
            {
                return string.Empty;
            }

            public string getSubtitle()
            {
                return string.Empty;
            }

            public void init()
            {
            }

            public void loadPhotoUriWithSize(int size)
            {
            }

            public void removeSink(ITsInviteContactViewModelSink sink)
            {
            }

            public void UnCheck()
            {
                if (_inviteSearch.TryGetTarget(out var inviteSearch))
                {
                    inviteSearch?.UnCheck(this.getId());
                }
            }

            public string EmailAddresses { get => _emailAddress; }
            public bool IsGuest => false;
            public bool IsRoomExtension => false;
            public string Subtitle => string.Empty;
            public long HeadshotColor => 0;
            public string InitialsAvatarName => string.Empty;
            public string HeadshotUrl => string.Empty;
            public string DisplayName => _emailAddress;

            public event ITsInviteContactViewModel.OnEmailAddressesDelegate OnEmailAddresses;
            public event ITsInviteContactViewModel.OnIsGuestDelegate OnIsGuest;
            public event ITsInviteContactViewModel.OnIsRoomExtensionDelegate OnIsRoomExtension;
            public event ITsInviteContactViewModel.OnSubtitleDelegate OnSubtitle;
            public event ITsInviteContactViewModel.OnHeadshotColorDelegate OnHeadshotColor;
            public event ITsInviteContactViewModel.OnInitialsAvatarNameDelegate OnInitialsAvatarName;
            public event ITsInviteContactViewModel.OnHeadshotUrlDelegate OnHeadshotUrl;
            public event ITsInviteContactViewModel.OnDisplayNameDelegate OnDisplayName;
            public event PropertyChangedEventHandler PropertyChanged;
            public event EventHandler<EventArgs> OnUnCheck;

            public void Clean()
            {
            }

            public void Init()
            {
            }

            private bool VerifyEmailFormat(string email)
            {
                // Allows 1 to 64 word characters, dots or hyphens before the @, one or more
                // labels, and a final part of 2 to 4 characters.
                var regex = new Regex(@"^[\w-\.]{1,64}@([\w-]{1,255}\.)+[\w-]{2,4}$");
                if (!regex.IsMatch(email))
                {
                    return false;
                }
                return true;
            }
            public bool IsInMeeting => false;

            public bool getIsInMeeting()
            {
                return false;
            }

            public event ITsInviteContactViewModel.OnIsInMeetingDelegate OnIsInMeeting;
        }


        private void PatternChanged(string pattern)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                // An emptied box still reports an empty search, through the same 100 ms debounce,
                // so results clear in order with the other searches.
                _rateLimiter.Debounce(100, () =>
                {
                    CurrentSearch?.Invoke(this, pattern ?? string.Empty);
                }, Dispatcher);
                return;
            }
            // Only the last typed character is checked: a trailing comma turns everything before
            // it into a contact, any other character starts a debounced search.
            switch (pattern[^1])
            {
                case ',' when EnableEmail:
                    {
                        var strEmail = pattern[..^1];
                        if (string.IsNullOrEmpty(strEmail))
                        {
                            // The reset is queued rather than done here because this runs inside
                            // the Pattern setter while the binding is still pushing the comma.
                            _ = Dispatcher.InvokeAsync(() => Pattern = string.Empty);
                            return;
                        }
                        // A known contact with that address is preferred; otherwise the typed text
                        // becomes a manual-input entry even if its format does not validate.
                        var contact = GetContactByEmail?.Invoke(strEmail);
                        if (contact == null)
                        {
                            AddCheck(new InviteManualInputEmail(this, strEmail));
                            return;
                        }
                        AddCheck(contact);
                        return;
                    }

                default:
                    _rateLimiter.Debounce(100, () =>
                    {
                        CurrentSearch?.Invoke(this, pattern ?? string.Empty);
                    }, Dispatcher);
                    break;
            }
        }

        private void SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Backspace on an empty box removes the most recent chip; the null search-box entry is
            // skipped.
            if (string.IsNullOrEmpty(Pattern) && e.Key == Key.Back)
            {
                if (SelectedContacts.Count == 0)
                {
                    return;
                }

                var selectedContacts = SelectedContacts.Where(contact => contact is not null);
                if (selectedContacts is not null && selectedContacts.Any())
                {
                    selectedContacts.Last()?.UnCheck();
                }
                
            }
            else if (!string.IsNullOrEmpty(Pattern) && e.Key == Key.Enter && EnableEmail)
            {
                var strEmail = Pattern;
                var contact = GetContactByEmail?.Invoke(strEmail);
                if (contact == null)
                {
                    AddCheck(new InviteManualInputEmail(this, strEmail));
                    return;
                }
                AddCheck(contact);
            }
        }
    }
}

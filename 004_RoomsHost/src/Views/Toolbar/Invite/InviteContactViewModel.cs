using RoomsHost.Event;
using DranoNex.ViewModels;
using System;
using System.ComponentModel;
using System.Windows;
using RoomsHost.Utils;
using RoomsHost.Utils.Logger;

using CommonTools = RoomsHost.Common.Helpers.Tools;

namespace RoomsHost.Views.Toolbar.Invite
{
    public class InviteContactViewModel : TsInviteContactViewModel, IInviteSearchContact
    {
        /// <summary>
        /// Held weakly so an entry does not keep its InviteSearch alive; if the target is gone,
        /// UnCheck still clears the local selection.
        /// </summary>
        private readonly WeakReference<InviteSearch> _inviteSearch;
        /// <summary>
        /// Handlers are attached through WeakEventManager, so a subscriber such as a linked entry
        /// is not kept alive by this entry's event source.
        /// </summary>
        public event EventHandler<EventArgs> OnUnCheck
        {
            add => WeakEventManager<RoomsEventSource<EventArgs>, EventArgs>.AddHandler(_unCheckEventSource, "CommonEvent", value);
            remove => WeakEventManager<RoomsEventSource<EventArgs>, EventArgs>.RemoveHandler(_unCheckEventSource, "CommonEvent", value);
        }

        private readonly RoomsEventSource<EventArgs> _unCheckEventSource = new RoomsEventSource<EventArgs>();

        /// <summary>
        /// Hides the base property and always reports the address as valid for entries of this
        /// type.
        /// </summary>
        public new bool IsEmailFormatValid { get => true; }

        private bool _isSelected;
        public bool IsSelected 
        { 
            get => _isSelected;
            set => OnPropertyChanged(ref _isSelected, value);
        }

        private string? _initialsAvatarName;

        public new string? InitialsAvatarName
        {
            get => _initialsAvatarName;
        }

        /// <summary>
        /// A linked entry, when given, is subscribed to here so unchecking it also clears this
        /// entry's selection.
        /// </summary>
        public InviteContactViewModel(InviteSearch inviteSearch, DranoNex.ITsInviteContactViewModel source, bool isSelected, IInviteSearchContact? linkInviteContact = null) : base (source)
        {
            _inviteSearch = new WeakReference<InviteSearch>(inviteSearch);
            _isSelected = isSelected;
            if (linkInviteContact != null)
            {
                linkInviteContact.OnUnCheck += LinkInviteContact_OnUnCheck;
            }
            init();

            // Initials that are not plain English letters and digits are logged and replaced by an
            // empty string, so the hiding InitialsAvatarName never exposes them.
            if (!Utils.StringHelper.IsEnglishLettersAndNumbers(base.InitialsAvatarName))
            {
                Log.Instance.Error($"HashCode:{GetHashCode()},InitialsAvatarName,DisplayName={DisplayName},InitialsAvatarName={base.InitialsAvatarName},UnSupported");
                _initialsAvatarName = string.Empty;
            }
            else
            {
                _initialsAvatarName = base.InitialsAvatarName;
            }
        }

        /// <summary>
        /// Order matters: the search drops the id first, then the selection clears, then linked
        /// entries are notified.
        /// </summary>
        public void UnCheck()
        {
            if (_inviteSearch.TryGetTarget(out var inviteSearch))
            {
                inviteSearch?.UnCheck(getId());
            }
            IsSelected = false;
            _unCheckEventSource.Publish(EventArgs.Empty);
        }

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
        {
            base.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the new value equals the old one.
        /// </summary>
        protected void OnPropertyChanged<T>(ref T propertyValue, T newValue, [System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
        {
            propertyValue = newValue;
            OnPropertyChanged(propertyName);
        }

        private void LinkInviteContact_OnUnCheck(object sender, EventArgs e)
        {
            IsSelected = false;
        }
    }
}

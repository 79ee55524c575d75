using DranoNex.ViewModels;
using System;
using System.ComponentModel;

namespace RoomsHost.Views.Toolbar.Invite
{
    /// <summary>
    /// A contact found by search in the invite panel. IsEmailFormatValid checks the typed address
    /// before the contact can be invited.
    /// </summary>
    public interface IInviteSearchContact : ITsInviteContactViewModel, INotifyPropertyChanged, IViewModel
    {
        bool IsEmailFormatValid { get; }

        bool IsSelected { get; set; }

        /// <summary>
        /// Raised after UnCheck so that containers can remove the contact.
        /// </summary>
        event EventHandler<EventArgs> OnUnCheck;

        void UnCheck();
    }
}

/*
 * Describes an invite tab with two buttons, each with a text key, visibility and enabled flags and
 * a click handler, and with registration against an invite panel.
 */
using RoomsHost.I18N;

namespace RoomsHost.Views.Toolbar.Invite
{
    internal interface IInviteTabItem
    {
        public I18NKeys FirstButtonTextKey { get; }

        public bool IsShowFirstButton { get; }

        public bool EnableFirstButton { get; }

        public void FirstButtonClick();

        public I18NKeys SecondButtonTextKey { get; }

        public bool IsShowSecondButton { get; }

        public bool EnableSecondButton { get; }

        public void SecondButtonClick();

        public void RegisterDialog(InvitePanel invitePanel);
    }
}

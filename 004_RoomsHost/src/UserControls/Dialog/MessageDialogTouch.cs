using System;
using System.Windows;

namespace RoomsHost.UserControls.Dialog
{
    /// <summary>
    /// The message dialog for touch rooms: the same dialog with finger-sized buttons.
    /// </summary>
    public class MessageDialogTouch : MessageDialog
    {
        private const double TouchButtonHeight = 56;
        private const double TouchButtonWidth = 160;

        public MessageDialogTouch(DialogConfig dialogConfig, Action<bool>? callBack) : base(dialogConfig, callBack)
        {
            // The buttons are resized after the base constructor has built them; both constructors
            // do the same.
            SizeButtonsForTouch();
        }

        public MessageDialogTouch(DialogConfig dialogConfig) : base(dialogConfig)
        {
            SizeButtonsForTouch();
        }

        private void SizeButtonsForTouch()
        {
            foreach (var button in new[] { PrimaryButton, SecondaryButton })
            {
                // These are minimum sizes, so a longer label can still make a button grow.
                button.MinHeight = TouchButtonHeight;
                button.MinWidth = TouchButtonWidth;
                // Only the left margin is set, giving each button an 8-unit gap on its left.
                button.Margin = new Thickness(8, 0, 0, 0);
            }
        }
    }
}

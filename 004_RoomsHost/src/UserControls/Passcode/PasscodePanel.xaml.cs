/*
 * Code-behind for a passcode panel built on a password box, which reports the user's choice
 * through DialogResult. Continue or the Enter key raises true, and Cancel raises false. ShowError
 * clears the entry, shows the error message and refocuses the box, and the next key press hides
 * the message again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RoomsHost.UserControls.Floating;
using RoomsHost.Utils.VirtualKeyboard;

namespace RoomsHost.UserControls.Passcode;

public partial class PasscodePanel : FloatingContent, IPasscodePanel
{
    /// <summary>
    /// ShowError sets this and HideError clears it, so the first key press after an error can hide
    /// the message.
    /// </summary>
    private bool hasError;
    public PasscodePanel()
    {
        InitializeComponent();
        passwordBox.KeyDown += PasswordBox_KeyDown;
    }

    public string Password => passwordBox.Password;

    public event EventHandler<Common.Models.TransEntity<bool>>? DialogResult;

    public void ShowError()
    {
        // The rejected passcode is cleared so the user types it again from scratch.
        passwordBox.Password = string.Empty;
        hasError = true;
        ErrorMsg.Visibility = Visibility.Visible;
        FocusPasswordBox();
    }

    public void FocusPasswordBox()
    {
        passwordBox.FocusPwdCiphertext();
        VirtualKeyboardHelper.ShowVirtualKeyboard("PasscodePanel.Loaded");
    }

    public void Reset()
    {
        passwordBox.ResetImageRadioButton();
        passwordBox.Password = string.Empty;
        ErrorMsg.Visibility=Visibility.Hidden;
    }

    private void PasswordBox_KeyDown(object sender, KeyEventArgs e)
    {
        // This runs on every key, before the Enter check, so the message disappears as soon as
        // typing resumes or Enter is pressed.
        if (hasError)
        {
            HideError();
        }

        if (e.Key == Key.Enter)
        {
            // Enter submits the same way as the Continue button. Passing null arguments is
            // harmless because Continue_Click never reads them.
            Continue_Click(this, null);
        }
    }

    public void HideError()
    {
        ErrorMsg.Visibility = Visibility.Hidden;
        hasError = false;
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
        // Each click creates a new LogTransInfo and sends it with the result, so the handler's log
        // lines can share it.
        var logInfo = new Utils.Logger.LogTransInfo();
        LogInfo("Start", logInfo);
        DialogResult?.Invoke(this, new Common.Models.TransEntity<bool>(logInfo, false));
        LogInfo("End", logInfo);
    }

    private void Continue_Click(object sender, RoutedEventArgs e)
    {
        var logInfo = new Utils.Logger.LogTransInfo();
        LogInfo("Start", logInfo);
        DialogResult?.Invoke(this, new Common.Models.TransEntity<bool>(logInfo, true));
        LogInfo("End", logInfo);
    }
}

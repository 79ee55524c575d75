/*
 * Touch version of the passcode panel, using a plain text box whose title, message, error and
 * button captions are bound to localized keys. Every text change calls UpdateUIState, which shows
 * a watermark and disables OK while the entry is empty. ShowError and Reset clear the text and
 * then call UpdateUIState directly. Enter or OK raises DialogResult with true, and Cancel raises
 * it with false. Clean detaches the two text box handlers that the constructor attached.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RoomsHost.Common.Helpers;
using RoomsHost.I18N;
using RoomsHost.UserControls.Floating;
using RoomsHost.Utils.Logger;
using RoomsHost.Utils.VirtualKeyboard;

namespace RoomsHost.UserControls.Passcode;

public partial class PasscodePanelTouch : FloatingContent, IPasscodePanel
{
    /// <summary>
    /// ShowError sets this and HideError clears it, so the first key press after an error hides the
    /// message.
    /// </summary>
    private bool hasError;

    public PasscodePanelTouch()
    {
        InitializeComponent();
        passwordBox.KeyDown += PasswordBox_KeyDown;
        passwordBox.TextChanged += PasswordBox_TextChanged;
        // These are the default captions, and callers may call SetI18NValues again to replace
        // them.
        SetI18NValues(I18NKeys.TouchPasscodeTitle, I18NKeys.PasscodePanelMessage, I18NKeys.PasscodePanelErrorMessage,
            I18NKeys.ButtonCancel, I18NKeys.ButtonOK);
    }

    private void PasswordBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        UpdateUIState();
    }

    public void Clean()
    {
        passwordBox.KeyDown -= PasswordBox_KeyDown;
        passwordBox.TextChanged -= PasswordBox_TextChanged;
    }
    private void UpdateUIState()
    {
        // A null or empty entry, for example just after Reset, leaves the OK button disabled and
        // shows the watermark in its place.
        if (string.IsNullOrEmpty(Password))
        {
            WaterMark.Visibility = Visibility.Visible;
            OK.IsEnabled = false;
        }
        else
        {
            WaterMark.Visibility = Visibility.Collapsed;
            OK.IsEnabled = true;
        }
    }

    public void SetI18NValues(I18NKeys title, I18NKeys? message, I18NKeys error, I18NKeys buttonCancel, I18NKeys buttonOk)
    {
        LogInfo($"Start,title={title},message={message?.ToString() ?? "Null"},error={error},buttonCancel={buttonCancel},buttonOk={buttonOk}");
        title.BindingExpression(TextBlockTitle, x => x.Text);
        // A null message hides the message block with Hidden rather than Collapsed, so its layout
        // space is kept.
        if (message is null)
        {
            TextBlockMessage.Visibility = Visibility.Hidden;
        }
        else
        {
            TextBlockMessage.Visibility = Visibility.Visible;
            message.Value.BindingExpression(TextBlockMessage, x => x.Text);
        }

        // The error text is bound here while ErrorMsg stays hidden, so ShowError and HideError
        // only need to change its visibility.
        error.BindingExpression(ErrorMsg, x => x.Text);
        buttonCancel.BindingExpression(Cancel, x => x.Content);
        buttonOk.BindingExpression(OK, x => x.Content);
        LogInfo("End");
    }
    public string Password => passwordBox.Text;

    public event EventHandler<Common.Models.TransEntity<bool>>? DialogResult;

    public void ShowError()
    {
        passwordBox.Text = string.Empty;
        hasError = true;
        ErrorMsg.Visibility = Visibility.Visible;
        // The explicit call keeps OK and the watermark correct even when the text was already
        // empty and TextChanged did not fire.
        UpdateUIState();
        FocusPasswordBox();
    }

    public void FocusPasswordBox()
    {
        passwordBox.Focus();
        VirtualKeyboardHelper.ShowVirtualKeyboard("PasscodePanelTouch.Loaded");
    }

    public void Reset()
    {
        // This logs the base's KeyWord, or an empty string when it is null.
        Log.Instance.Info( KeyWord??"");
        passwordBox_eyes.IsChecked = false; // 重置passwordBox_eyes按钮的状态
        passwordBox.Text = string.Empty;
        HideError();
        // The state is refreshed after the text is cleared, so OK ends up disabled and the
        // watermark visible.
        UpdateUIState();
    }

    private void PasswordBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (hasError)
        {
            HideError();
        }

        if (e.Key == Key.Enter)
        {
            // Enter submits like the OK button. Passing null arguments is harmless because
            // OK_Click never reads them.
            OK_Click(this, null);
        }
    }

    public void HideError()
    {
        ErrorMsg.Visibility = Visibility.Hidden;
        hasError = false;
    }

    private void Cancel_Click(object? sender, InputDeviceEventArgs e)
    {
        // Each click creates a new LogTransInfo and sends it with the result, so the handler can
        // log under the same entry.
        var logInfo = new LogTransInfo();
        LogInfo("Start", logInfo);
        DialogResult?.Invoke(this, new Common.Models.TransEntity<bool>(logInfo, false));
        LogInfo("End", logInfo);
    }

    private void OK_Click(object? sender, InputDeviceEventArgs e)
    {
        var logInfo = new LogTransInfo();
        LogInfo("Start", logInfo);
        DialogResult?.Invoke(this, new Common.Models.TransEntity<bool>(logInfo, true));
        LogInfo("End", logInfo);
    }
    public void ClearBackgroundGridBgColor()
    {
        // ClearValue removes the locally set Background, so the grid falls back to its style or
        // default background.
        backgroundGrid.ClearValue(Panel.BackgroundProperty);
    }
}

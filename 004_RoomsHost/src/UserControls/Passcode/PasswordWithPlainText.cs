using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace RoomsHost.UserControls.Passcode;

/// <summary>
/// Password entry with an eye button: a SecurePasswordBox whose real text shows while the eye is
/// checked and is masked again when it is unchecked; after each toggle the box has the keyboard
/// focus again, so typing and Enter reach it.
/// </summary>
public class PasswordWithPlainText : UserControl
{
    private readonly SecurePasswordBox _passwordBox = new SecurePasswordBox();
    private readonly ToggleButton _eye = new ToggleButton { Content = "👁", Width = 32, HorizontalAlignment = HorizontalAlignment.Right };

    public PasswordWithPlainText()
    {
        var root = new Grid();
        root.Children.Add(_passwordBox);
        root.Children.Add(_eye);
        Content = root;

        _eye.Checked += (s, e) => { _passwordBox.IsShowRealText = true; FocusPwdCiphertext(); };
        _eye.Unchecked += (s, e) => { _passwordBox.IsShowRealText = false; FocusPwdCiphertext(); };
    }

    public string Password
    {
        get => _passwordBox.Text;
        set => _passwordBox.Text = value;
    }

    /// <summary>
    /// Focuses the password box.
    /// </summary>
    public void FocusPwdCiphertext()
    {
        _passwordBox.Focus();
    }

    /// <summary>
    /// Back to masked text.
    /// </summary>
    public void ResetImageRadioButton()
    {
        _eye.IsChecked = false;
    }
}

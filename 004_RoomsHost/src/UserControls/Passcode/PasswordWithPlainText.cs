using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace RoomsHost.UserControls.Passcode;

/// <summary>
/// Password entry with an eye button: checked shows the password as plain text, unchecked hides
/// it again. Both boxes hold the same text.
/// </summary>
public class PasswordWithPlainText : UserControl
{
    private readonly PasswordBox _ciphertext = new PasswordBox();
    private readonly TextBox _plainText = new TextBox { Visibility = Visibility.Collapsed };
    private readonly ToggleButton _eye = new ToggleButton { Content = "👁", Width = 32, HorizontalAlignment = HorizontalAlignment.Right };
    private bool _syncing;

    public PasswordWithPlainText()
    {
        var root = new Grid();
        root.Children.Add(_ciphertext);
        root.Children.Add(_plainText);
        root.Children.Add(_eye);
        Content = root;

        _ciphertext.PasswordChanged += (s, e) => Sync(() => _plainText.Text = _ciphertext.Password);
        _plainText.TextChanged += (s, e) => Sync(() => _ciphertext.Password = _plainText.Text);
        _eye.Checked += (s, e) => ShowPlainText(true);
        _eye.Unchecked += (s, e) => ShowPlainText(false);
    }

    public string Password
    {
        get => _ciphertext.Password;
        set
        {
            _ciphertext.Password = value;
            _plainText.Text = value;
        }
    }

    /// <summary>
    /// Focuses the hidden-text box.
    /// </summary>
    public void FocusPwdCiphertext()
    {
        _ciphertext.Focus();
    }

    /// <summary>
    /// Back to hidden text.
    /// </summary>
    public void ResetImageRadioButton()
    {
        _eye.IsChecked = false;
    }

    private void ShowPlainText(bool plain)
    {
        _plainText.Visibility = plain ? Visibility.Visible : Visibility.Collapsed;
        _ciphertext.Visibility = plain ? Visibility.Collapsed : Visibility.Visible;
        if (plain)
        {
            _plainText.Focus();
            _plainText.CaretIndex = _plainText.Text.Length;
        }
        else
        {
            _ciphertext.Focus();
        }
    }

    private void Sync(System.Action copy)
    {
        if (_syncing)
        {
            return;
        }
        _syncing = true;
        copy();
        _syncing = false;
    }
}

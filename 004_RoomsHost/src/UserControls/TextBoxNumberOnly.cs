/*
 * A TextBox that drops typed input containing anything but the digits 0 to 9. It starts at "0" and
 * resets to "0" whenever its text becomes empty; otherwise the text is trimmed on each change.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace RoomsHost.UserControls
{
    public class TextBoxNumberOnly : TextBox
    {
        public TextBoxNumberOnly()
        {
            Text = "0";
            TextChanged+=TextBoxNumberOnly_TextChanged;
        }

        private void TextBoxNumberOnly_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(Text))
            {
                Text = "0";
                return;
            }
            // Setting Text raises TextChanged again, but the trimmed text is unchanged on that
            // pass, so the handler stops.
            Text = Text.Trim();
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            // A composition with any non-digit, such as "-" or "1.5", is rejected as a whole.
            e.Handled = regex.IsMatch(e.Text);
            base.OnPreviewTextInput(e);
        }
    }
}

/*
 * A radio button that unchecks itself when clicked while already checked, by reading IsChecked
 * before the base click runs.
 */
namespace RoomsHost.UserControls
{
    public class UncheckedableRadioButton : RadioButtonEx
    {
        protected override void OnClick()
        {
            var ischecked = this.IsChecked;
            base.OnClick();
            if (ischecked == true)
            {
                this.IsChecked = false;
            }
        }
    }
}

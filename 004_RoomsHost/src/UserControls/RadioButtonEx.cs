using System.Windows.Controls;

namespace RoomsHost.UserControls
{
    /// <summary>
    /// Radio button base of <see cref="UncheckedableRadioButton"/>. No view uses either, so none of
    /// ToggleButtonEx's input-device events is needed here.
    /// </summary>
    public class RadioButtonEx : RadioButton
    {
    }
}

/*
 * Forwards the button's input-device click in this radio-button item template to the bound object:
 * an IButtonItem DataContext gets OnClick, and any other DataContext is only logged. The template
 * holds no state, so the behaviour lives in that object.
 */
using System.Windows.Controls;

using RoomsHost.Common.Helpers;

namespace RoomsHost.Views.Toolbar.Items
{
    /// <summary>
    /// <see cref="TemplateItemIconTextRadioButton"/>.xaml อ฿≈า
    /// </summary>
    public partial class TemplateItemIconTextRadioButton : UserControl
    {
        /// <summary>
        /// <see cref="TemplateItemIconTextRadioButton"/>ตแ
        /// </summary>
        public TemplateItemIconTextRadioButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ปะีถ฿≈าติกฐ
        /// </summary>
        /// <param name="sender">ป</param>
        /// <param name="e">ฮฐ</param>
        private void Button_InputDeviceClick(object sender, InputDeviceEventArgs e)
        {
            if (DataContext is IButtonItem data)
            {
                data.OnClick();
            }
            else
            {
                // A null DataContext also ends up here, because a type pattern never matches null.
                RoomsHost.Utils.Logger.Log.Instance.Info("Error,DataContext Type Error");
            }
        }
    }
}

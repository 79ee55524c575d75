/*
 * Forwards the button's input-device click in this toolbar item template to the bound object: an
 * IButtonItem DataContext gets OnClick, and anything else is only logged. What the item does
 * depends entirely on that object.
 */
using System.Windows.Controls;

using RoomsHost.Common.Helpers;

namespace RoomsHost.Views.Toolbar.Items
{
    /// <summary>
    /// <see cref="TemplateItemIconText"/>.xaml อ฿≈า
    /// </summary>
    public partial class TemplateItemIconText : UserControl
    {
        /// <summary>
        /// <see cref="TemplateItemIconText"/>ตแ
        /// </summary>
        public TemplateItemIconText()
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
